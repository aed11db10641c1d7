/*
 * Shows one of two defeat dialogs, picked by FailType, and optionally two different random tip
 * panels taken from the prefab's numbered children. Open creates the UI and hooks the continue and
 * statistics buttons. Both buttons act only when the current battle is of type
 * BTTYPE_REALTIMEPVPQIECUO: statistics posts an event to open the battle statistics UI, and
 * continue closes the dialog and asks the server to return to the main city. Close destroys the UI
 * and clears the reference, so Open can build it again.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    public class ArenaFailDialog
    {
        public enum FailType
        {
            Fail,
            OverTime,
        }

        UIModulesState mState;
        UI2DBase mUI2DBase;

        /// <summary>
        /// Static, so it outlives the dialog; Open sets it to false whenever tips are enabled.
        /// </summary>
        public static bool bOpenWuJiangRongQiWhenReturnToDaTing = false;

        string mName = "";
        string mContinueUIName = "XianShi_5_20/JieMian/Close";
        string mShuJuTongJi = "XianShi_5_20/JieMian/ShuJuTongJi";
        string mTipsPrefix = "XianShi_5_20/JieMian/";

        #region IModules
        public ArenaFailDialog()
        {

        }

        public void Init()
        {
            mUI2DBase = null;
            mState = UIModulesState.init;
        }


        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        #endregion

        /// <summary>
        /// 打开失败对话框
        /// </summary>
        /// <param name="type">失败类型</param>
        /// <param name="enableTips">是否显示提示</param>
        public void Open(FailType type,bool enableTips)
        {
            // A repeated Open while already open is ignored.
            if (UIModulesState.open == mState)
            {
                return;
            }

            // Each FailType maps to its own prefab name, which Create2DUI loads below.
            if (type == FailType.Fail)
            {
                mName = "PVEZhanDouShiBai_TuanMie";
            }
            else if (type == FailType.OverTime)
            {
                mName = "PVEZhanDouShiBai_ChaoShi";
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mName,
                UI2DBase.DepthLevel.Level_1000,
                UI2DBase.IntractiveWhitSceneType.Default);
            // The handlers are added with += onto the listeners of the UI that this Open has just
            // created.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mContinueUIName).gameObject).onClick
                += this.OnClickOK;

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mShuJuTongJi).gameObject).onClick
                += this.OnClickDataTongJi;
           
            if (enableTips)
            {
                bOpenWuJiangRongQiWhenReturnToDaTing = false;
                // 随机处理
                List<int> randRecord = new List<int>();
                // Tip candidates are the child names 1, 2 and 3, plus 5 for a main player above
                // level 20.
                randRecord.Add(1);
                randRecord.Add(2);
                randRecord.Add(3);

                // 符合解锁条件的增加因子
                if (PlayState.mainPlayer != null)
                {
                    if (PlayState.mainPlayer.Attribute.mLevel > 20)
                    {
                        randRecord.Add(5);
                    }
                }

                // With integer arguments, Random.Range excludes the upper bound, so every list
                // index can come out. Removing the first pick by value makes the second pick a
                // different tip. Example: from {1,2,3,5}, a first pick of 3 leaves {1,2,5} for the
                // second.
                int randIndex = randRecord[Random.Range(0, randRecord.Count)];
                randRecord.Remove(randIndex);
                int randIndexSecond = randRecord[Random.Range(0, randRecord.Count)];
                // The first tip goes left at x -195 and the second goes right at x 195, both at y
                // -52.
                mUI2DBase.GameObject.transform.Find(mTipsPrefix+randIndex).gameObject.transform.localPosition = 
                    new Vector3(-195, -52, 0);
                mUI2DBase.GameObject.transform.Find(mTipsPrefix + randIndex).gameObject.SetActive(true);

                mUI2DBase.GameObject.transform.Find(mTipsPrefix + randIndexSecond).gameObject.transform.localPosition =
                    new Vector3(195, -52, 0);
                mUI2DBase.GameObject.transform.Find(mTipsPrefix + randIndexSecond).gameObject.SetActive(true);
            }

            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {               
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                // The reference is cleared after destroy, and Init clears it as well.
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        public void OnClickDataTongJi(GameObject go)
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            if( playState.BattleController.GetType() == BattleType.BTTYPE_REALTIMEPVPQIECUO )
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_REALTIMEPVPQIECUOBATTLESTATICS_UI);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        public void OnClickOK(GameObject obj)
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            // Continue does nothing outside the BTTYPE_REALTIMEPVPQIECUO battle type.
            if (playState != null && playState.BattleController.GetType() == BattleType.BTTYPE_REALTIMEPVPQIECUO)
            {
                // 退出快速突破
                Close();
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity,
                    null, ENetSession.ENS_C2S);
            }
        }

        void OpenWuJiangRongQiAfterExit(GameObject obj)
        {
            
        }
    }
}
