/*
 * Builds one row of the Xia Gu battle result board for a single player. The constructor
 * instantiates the row prefab and fills in the avatar, name, kill/death/assist counts, star and
 * background from the player's entry. It then turns on honor badges through HonorDisplay, re-lays
 * out the badge table and finally parents the row under the given UITable. The instance stays in
 * objBattlefieldMarkInfo until DestroySelf destroys it, so the owner must call DestroySelf for
 * each row it created.
 */
using UnityEngine;
namespace PridaTec
{
    internal class XiaGuXianFengMarkInfo
    {
        #region 成员变量
        /// <summary>
        /// The first entry is the prefab name passed to the loader; the rest are child paths looked
        /// up with FindChild under the instantiated row, and the HonorTable/... entries are badge
        /// nodes nested inside the HonorTable child.
        /// </summary>
        private string mBattlefieldMarkInfo = "BattlefieldMarkInfo";
        private string mTouXiang = "TouXiang";
        private string mName = "Name";
        private string mKill = "Kill";
        private string mDeath = "Death";
        private string mAssist = "Assist";
        private string mFlag = "Flag";
        private string mStar = "Star";
        private string mMineDiban = "MineDiban";
        private string mNormalDiban = "NormalDiban";
        private string mHonorTable = "HonorTable";
        private string mMVP = "HonorTable/MVP";
        private string mKillman = "HonorTable/Kill";
        private string mFlagman = "HonorTable/Flagman";
        private string mLessdeath = "HonorTable/Lessdeath";
        private string mTank = "HonorTable/Tank";
        private string mHelphit = "HonorTable/Helphit";
        /// <summary>
        /// The row instance owned by this object; set in the constructor and nulled by DestroySelf.
        /// </summary>
        private GameObject objBattlefieldMarkInfo;
        private UITable tableHonorTable;
        #endregion
        #region 成员函数
        /// <summary>
        /// msg is this row's player; honormsg is the whole result and is used only to check which
        /// honor lists contain msg.playerid.
        /// </summary>
        public XiaGuXianFengMarkInfo(UITable parent, NetProto.MSgXiaGuResultPlayerInfo msg,NetProto.MsgXiaGuResult honormsg)
        {
            if (objBattlefieldMarkInfo == null)
            {
                objBattlefieldMarkInfo = GameObject.Instantiate((GameObject)ResourceControl.ResourceManager.LoadPrefabCareLocal(mBattlefieldMarkInfo));
            }
            // For the local player, the avatar comes from the first general in the local Xia Gu
            // battle formation rather than from msg.wjIndex, and the name comes from the local
            // attributes. Other players use the config looked up by msg.wjIndex and the name sent
            // in msg.
            if (msg.playerid == PlayState.mainPlayer.Id)
            {
                WuJiangInfo tempWJinfos = new WuJiangInfo((uint)PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU));
                CommonUtils.SetIcon(objBattlefieldMarkInfo.gameObject.transform.FindChild(mTouXiang).GetComponent<UISprite>(), tempWJinfos.WuJiangCfg.uBigHeadAtalsName, tempWJinfos.WuJiangCfg.uBigHeadSpriteName);
                objBattlefieldMarkInfo.gameObject.transform.FindChild(mName).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mName;
            }
            else
            {
                WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)msg.wjIndex);
                Debug.LogWarning(" player res is :    " + msg.wjIndex);
                CommonUtils.SetIcon(objBattlefieldMarkInfo.gameObject.transform.FindChild(mTouXiang).GetComponent<UISprite>(), cfg.uBigHeadAtalsName, cfg.uBigHeadSpriteName);
                objBattlefieldMarkInfo.gameObject.transform.FindChild(mName).GetComponent<UILabel>().text = msg.playername;
            }
            tableHonorTable = objBattlefieldMarkInfo.gameObject.transform.FindChild(mHonorTable).GetComponent<UITable>();
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mKill).GetComponent<UILabel>().text = msg.killcount.ToString();
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mDeath).GetComponent<UILabel>().text = msg.deadcount.ToString();
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mAssist).GetComponent<UILabel>().text = msg.hithelpercount.ToString();
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mFlag).gameObject.SetActive(false);
            // The star node is hidden for a star value of zero or less, but its label is still
            // written, so wjstar 0 leaves a hidden label reading 0.
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mStar).gameObject.SetActive(msg.wjstar > 0);
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mStar).GetComponent<UILabel>().text = msg.wjstar.ToString();
            // The own-row highlight is reset first and switched on only when the id matches the
            // local player's mGuid.
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mMineDiban).gameObject.SetActive(false);
            if (msg.playerid == PlayState.mainPlayer.Attribute.mGuid)
            {
                objBattlefieldMarkInfo.gameObject.transform.FindChild(mMineDiban).gameObject.SetActive(true);
            }
            // Rows for the local player's Xia Gu formation team get one background sprite; every
            // other team gets the second.
            if (msg.teamid == PlayState.mainPlayer.mCompleteMember.EmBattles[(int)NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU].mTeamID)
            {
                CommonUtils.SetIcon(objBattlefieldMarkInfo.gameObject.transform.FindChild(mNormalDiban).GetComponent<UISprite>(), "ZDTJ_di3");
            }
            else
            {
                CommonUtils.SetIcon(objBattlefieldMarkInfo.gameObject.transform.FindChild(mNormalDiban).GetComponent<UISprite>(), "ZDTJ_di5");
            }
            // Badges are turned on before Reposition so the table lays out the newly active
            // children. The row is attached to parent last, once it is fully filled.
            HonorDisplay(honormsg, msg.playerid);
            tableHonorTable.Reposition();
            CommonUtils.AddChild(parent.gameObject, objBattlefieldMarkInfo);
        }

        /// <summary>
        /// Scans each of the six honor lists and activates the matching badge when targetID
        /// appears. A player in several lists gets several badges: being in MaxKDAPlayer and
        /// MaxKiller shows both MVP and Kill. Nothing is deactivated here, and a repeated id only
        /// sets the same badge active again.
        /// </summary>
        void HonorDisplay(NetProto.MsgXiaGuResult msg, int targetID)
        {
            foreach (var item in msg.MaxBeDamagePlayer)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mTank).gameObject.SetActive(true);
                }
            }

            foreach (var item in msg.MaxKDAPlayer)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mMVP).gameObject.SetActive(true);
                }
            }

            foreach (var item in msg.MaxKiller)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mKillman).gameObject.SetActive(true);
                }
            }

            foreach (var item in msg.MinDeadPlayer)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mLessdeath).gameObject.SetActive(true);
                }
            }

            foreach (var item in msg.MaxHitHelper)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mHelphit).gameObject.SetActive(true);
                }
            }


            foreach (var item in msg.MaxQiZiPlayer)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mFlagman).gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Destroys the instantiated row and drops the reference; the parent table is not
        /// repositioned here.
        /// </summary>
        public void DestroySelf()
        {
            GameObject.Destroy(objBattlefieldMarkInfo);
            objBattlefieldMarkInfo = null;
        }
        #endregion
    }
}
