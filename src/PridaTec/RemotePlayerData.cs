/*
 * Builds fake lobby players from GameData/RemotePlayer.txt. Each one gets a random GUID that is
 * unique within the process. The lobby can spawn them as robot units at random positions. The
 * manager records which drawn numbers are in use, and UnRandomRemotePlayer removes entries from
 * that record.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 竞技场远程玩家信息
    /// </summary>
    public class RemotePlayerData
    {
        /// <summary>
        /// Static, so it is shared by every instance in the process. Each constructed row adds one
        /// value, and the code here never removes any.
        /// </summary>
        static List<int> mAllGUID = new List<int>();        // 所有已使用的GUID

        public int mID;
        public int mGUID;
        public string mName;
        public int mLevel;
        public int mResID;
        public string mUnionName;
        public int mVIPLevel;
        public int mDuanWei;
        public int mFightValue;

        public int[] mWJResID = new int[5];
        public int[] mWJStar = new int[5];

        /// <summary>
        /// Columns after "#": id, name, level, resId, union, VIP level, DuanWei, fight value, then
        /// five interleaved pairs of hero resId and star.
        /// </summary>
        public RemotePlayerData(string[] item)
        {
            int count = 1;
            mID = Convert.ToInt32(item[count++]);
            mGUID = GetRandomGUID();
            mName = item[count++];
            mLevel = Convert.ToInt32(item[count++]);
            mResID = Convert.ToInt32(item[count++]);
            mUnionName = item[count++];
            // "0" is the marker for no union and becomes an empty string.
            if (mUnionName.Equals("0"))
            {
                mUnionName = "";
            }
            mVIPLevel = Convert.ToInt32(item[count++]);
            mDuanWei = Convert.ToInt32(item[count++]);
            mFightValue = Convert.ToInt32(item[count++]);

            // The pairs are interleaved, so the order is resId1, star1, resId2, star2, and so on.
            // A row needs all ten values.
            for (int i = 0; i < 5; i++)
            {
                mWJResID[i] = Convert.ToInt32(item[count++]);
                mWJStar[i] = Convert.ToInt32(item[count++]);
            }

            #region 多语言
            if (Application.isPlaying == true)
            {
                // 内含多语言
                if (item.Length - 2 > 0 && item[item.Length - 2] == "|...|")
                {
                    uint[] uTmp = new uint[1];
                    uTmp[0] = Convert.ToUInt32(item[item.Length - 1]);

                    if (uTmp[0] != 0)
                    {
                        mName = StrTable.getStr(uTmp[0], "RemotePlayer.txt");
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 重新生成随机GUID
        /// </summary>
        /// <returns></returns>
        int GetRandomGUID()
        {
            int iRes;
            // Keeps drawing until it gets a value not already in mAllGUID, then records it so that
            // later rows never reuse it.
            while (true)
            {
                iRes = UnityEngine.Random.Range(1852156, 1486953);
                if (false == mAllGUID.Contains(iRes))
                {
                    break;
                }
            }

            mAllGUID.Add(iRes);
            return iRes;
        }


    }

    /// <summary>
    /// 大厅远程玩家信息管理
    /// </summary>
    public class RemotePlayerDataMgr : Singleton<RemotePlayerDataMgr>
    {
        /// <summary>
        /// 所有远程玩家信息
        /// </summary>
        Dictionary<int, RemotePlayerData> mAllRemotePlayers = new Dictionary<int, RemotePlayerData>();
        /// <summary>
        /// 加载过的数据index
        /// </summary>
        public List<int> mHasUsed = new List<int>();

        /// <summary>
        /// Rows are keyed by mID, and a repeated ID replaces the earlier row.
        /// </summary>
        public RemotePlayerDataMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/RemotePlayer.txt");
            StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
            string line;

            while ((line = reader.ReadLine()) != null)
            {
                string[] items = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 0 && "#" == items[0])
                {
                    RemotePlayerData temp = new RemotePlayerData(items);
                    mAllRemotePlayers[temp.mID] = temp;
                }
            }

            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }


        /// <summary>
        /// 获得随机的数据
        /// </summary>
        /// <returns></returns>
        RemotePlayerData GetRandomRemotePlayerData()
        {
            // count limits the retries: after more than 10 draws that land on used numbers, it
            // gives up and returns null.
            int index = 0;
            int count = 0;
            while (true)
            {
                count++;
                // The integer Random.Range excludes its upper bound, so this draws from 1 to Count
                // - 1. That number is then used directly as a key of mAllRemotePlayers.
                index = UnityEngine.Random.Range(1, mAllRemotePlayers.Count);
                if (mHasUsed.Contains(index))
                {
                    if (count > 10)
                    {
                        return null;
                    }
                    continue;
                }

                break;
            }

            mHasUsed.Add(index);
            return mAllRemotePlayers[index];
        }

        /// <summary>
        /// Picks one of two areas with equal chance. The first allows ±10 on x and z, and the
        /// second allows ±5 on x and −32.132 to −22.132 on z.
        /// </summary>
        public Vector3 RandomRemotePlayerValidPos()
        {
            if (UnityEngine.Random.Range(0, 2) == 0)          // 输出平台的几个点
            {
                return new Vector3(UnityEngine.Random.Range(-10f, 10f), 999.8522f, UnityEngine.Random.Range(-10f, 10f));
            }
            else                            //下方的平台
            {
                return new Vector3(UnityEngine.Random.Range(-5f, 5f), 999.051f, UnityEngine.Random.Range(-32.132f, -22.132f));
            }
        }



        /// <summary>
        /// 添加远程玩家
        /// </summary>
        public void RandomRemotePlayer()
        {
            // Returns without spawning when no unused number could be drawn.
            RemotePlayerData temp = GetRandomRemotePlayerData();
            if (temp == null)
            {
                return;
            }
            DelayCreateUnit unitCmd = new DelayCreateUnit();
            unitCmd.id = temp.mGUID;
            unitCmd.type = UnitType.UT_RemotePlayer;
            unitCmd.resid = (uint)temp.mResID;
            unitCmd.Name = temp.mName;
            // Always places the robot in the lower area, the same range as the second branch of
            // RandomRemotePlayerValidPos.
            Vector3 vPos = new Vector3(UnityEngine.Random.Range(-5f, 5f), 999.051f, UnityEngine.Random.Range(-32.132f, -22.132f));
            unitCmd.x = vPos.x;
            unitCmd.y = vPos.y;
            unitCmd.z = vPos.z;
            unitCmd.yaw = UnityEngine.Random.Range(0, 360.0f);
            unitCmd.mRobot = true;
            // Registered under its GUID before the unit is created, so UnRandomRemotePlayer can
            // later find the row from that GUID.
            DaTingController.allRobotPlayers[temp.mGUID] = temp;
            Singleton<UnitManager>.GetSingleton().CreateDelayUnit(unitCmd);
        }

        /// <summary>
        /// 不再使用
        /// </summary>
        /// <param name="guid"></param>
        public void UnRandomRemotePlayer(int guid)
        {
            RemotePlayerData temp;
            // Does nothing for an unknown GUID. The entry stays in
            // DaTingController.allRobotPlayers.
            if (DaTingController.allRobotPlayers.TryGetValue(guid, out temp))
            {
                mHasUsed.Remove(temp.mID);
            }
        }
    }
}
