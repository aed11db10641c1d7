/*
 * Holds the current server-synced Region and per-monster state from the server, keyed by the
 * server's monster index. EnterRegion clears that state, then creates, initialises and enters a
 * new region, and Update forwards ticks to it. ExistRegion unregisters the message handlers listed
 * in mRegisterMsgID, clears state and tears the region down. The Sync methods record each
 * monster's current HP and fighter GUID, which MonsterDead and GetMonsterFighterGUID read back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class RegionServerManager:Singleton<RegionServerManager>
    {
        public Region mRegion;

        //------------------------------------
        // 服务器传数值
        NetProto.MsgSyncMonsterInfo mMsgSyncMonsterInfo;
        /// <summary>
        /// Holds the current HP of every synced monster, not only dead ones; a value of 0 marks a
        /// monster as dead.
        /// </summary>
        private Dictionary<int, int> mAllDeadMonsterServerID = new Dictionary<int, int>();
        public Dictionary<int, int> mMonsterFighterGuidList = new Dictionary<int, int>();
        public List<int> mRegisterMsgID = new List<int>();
        
        // 副本中除了怪物外不应该还有非法对象
        public Dictionary<int, RegionMonster> mCreateFromServerTemplateMonster = new Dictionary<int, RegionMonster>();

        //------------------------------------
        // 服务器交互数据
        public void EnterRegion(uint id ,uint difficultyLevelID)
        {
            mAllDeadMonsterServerID.Clear();
            mMonsterFighterGuidList.Clear();
            mRegion = new Region(id);

            mRegion.mSycServer = true;
            mRegion.init(difficultyLevelID);
            mRegion.enter();
        }

        public void ExistRegion()
        {
            // mMonsterFighterGuidList is not cleared here; EnterRegion clears it when the next
            // region starts.
            mCreateFromServerTemplateMonster.Clear();

            for (int i = 0; i < mRegisterMsgID.Count; ++i)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mRegisterMsgID[i]);
            }
            mRegisterMsgID.Clear();

            mAllDeadMonsterServerID.Clear();
            if (mRegion != null)
            {
                // Teardown runs exit, dispose, then unInit; nulling the field stops Update from
                // ticking the old region.
                mRegion.exit();
                mRegion.dispose();
                mRegion.unInit();
                mRegion = null;
            }
        }
        
        public void Update(float fDeltaTime)
        {
            if (mRegion != null)
            {
                mRegion.update(fDeltaTime);
            }
        }

        public void SyncMonsterInfo(NetProto.MsgSyncMonsterInfo info)
        {
            mMsgSyncMonsterInfo = info;
            // A null message still replaces the stored message but leaves every entry unchanged.
            if (mMsgSyncMonsterInfo != null)
            {
                for (int i = 0; i < mMsgSyncMonsterInfo.monster_info.Count; ++i)
                {
                    int monsterServerID = (int)mMsgSyncMonsterInfo.monster_info[i].monster_index;
                    // Indexer assignment both adds new monsters and overwrites known ones, so
                    // repeated syncs keep the latest HP and GUID.
                    mAllDeadMonsterServerID[monsterServerID] = (int)mMsgSyncMonsterInfo.monster_info[i].cur_hp;
                    mMonsterFighterGuidList[monsterServerID] = (int)(mMsgSyncMonsterInfo.monster_info[i].fighter_guid);
                }
            }
        }

        public void SyncMonsterInfo(NetProto.MsgReConnRegionInfo info)
        {
            // On reconnect, the same two maps are refilled from the monster state that the server
            // resends.
            for (int i = 0; i < info.monsters.region_monster_state.Count; ++i)
            {
                var fsInfo = info.monsters.region_monster_state[i];
                int monsterServerID = fsInfo.wj_index;
                mAllDeadMonsterServerID[monsterServerID] = fsInfo.curHp;
                mMonsterFighterGuidList[monsterServerID] = fsInfo.fighter_guid;
            }
        }

        public void SyncMonsterDead(int monsterServerID)
        {
            // Stores HP 0 and adds the monster if it was unknown, so MonsterDead returns true for
            // it from then on.
            mAllDeadMonsterServerID[monsterServerID] = 0;
        }
        
        public bool MonsterDead(int monsterServerID)
        {
            int monsterHP = 0;
            // An unknown monster counts as alive; only a stored HP of exactly 0 counts as dead.
            if ( mAllDeadMonsterServerID.TryGetValue(monsterServerID, out monsterHP))
            {
                return monsterHP == 0 ? true : false;
            }
            return false;
        }

        public int GetMonsterFighterGUID(int monsterServerID)
        {
            int fighterGUID =  -1;
            if( mMonsterFighterGuidList.TryGetValue(monsterServerID, out fighterGUID))
            {
                return fighterGUID;
            }
            return -2;	// 有时候怪物还id还没下来，就死了，有可能
        }

        public List<RegionMonster> CreateRegionMonsterSyncServer(List<int> sycServerID, List<int> copyFromSycServerID)
        {
            List<RegionMonster> canRet  = new List<RegionMonster>();
            // The lists are paired by index: copyFromSycServerID[i] picks a template, and
            // sycServerID[i] becomes the clone's server ID, so sycServerID must be at least as
            // long. Missing templates are skipped, so the result can be shorter and its positions
            // need not match the inputs. For example, inputs [5,6] with only template 6 registered
            // give one clone carrying sycServerID[1].
            for( int i=0; i< copyFromSycServerID.Count; ++i)
            {
                RegionMonster mosnter = null;
                if (mCreateFromServerTemplateMonster.TryGetValue(copyFromSycServerID[i], out mosnter))
                {
                    RegionMonster temp = mosnter.Clone();
                    temp.mSycServerID = sycServerID[i];
                    canRet.Add(temp);
                }
            }
            return canRet;
        }
    }
}
