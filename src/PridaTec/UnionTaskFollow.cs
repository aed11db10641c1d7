/*
 * Builds one clickable row for a union task from a CMsgUoionTask message, shows its progress
 * coloured by completion, and on click guides the player toward the task target. The config entry
 * is always looked up by the key id * 10 + roomtype. The row's GameObject name carries
 * "id|roomtype|targetDesc", and AutoFindPoint splits it back apart. The static fields are shared
 * by all rows. They record which task is being followed and the room type chosen for a pending
 * scene change. Those fields, together with the battle AI's first-attack list on OutDoorBattleUI's
 * wjs[0], are the state that clicking and completion switch on and off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    public class UnionTaskFollow
    {
        /// <summary>
        /// The row instance, which the constructor adds as a child of the given UITable.
        /// </summary>
        public GameObject taskItem;

        //[UI绑定名字]
        string mUIName = "UnionTaskFollow";
        string mTitle = "Title";
        string mContent = "Content";
        
        private UILabel mContentLabel;
        
        /// <summary>
        /// The currently followed task id, or -1 when nothing is followed; it is kept together with
        /// isUnionTaskFollow.
        /// </summary>
        public static bool isUnionTaskFollow = false;
        public static int UnionTaskFollowID = -1;
        public static SceneGoods UnionTaskFollowCaiJiGood = null;
        /// <summary>
        /// Set only when the player confirms a room change in AutoFindPoint; nRoomType holds the
        /// room type parsed from the clicked row.
        /// </summary>
        public static bool isChangeScene = false;
        public static int nRoomType = 0;

        public UnionTaskFollow(UITable parent, CMsgUoionTask msg, int index)
        {
            taskItem = GameObject.Instantiate(ResourceControl.ResourceManager.loadImmediateCareLocal(mUIName, typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as GameObject) as GameObject;
            // Config key example: id 3, roomtype 2 gives 32. A missing key makes the Dictionary
            // indexer throw KeyNotFoundException.
            string tipDesc = Singleton<UnionTaskContentCfgMgr>.GetSingleton().mUnionTaskContentCfgMgr[msg.id * 10 + msg.roomtype].mTargetDesc;

            // The '|' separators let AutoFindPoint recover id, room type and target text from the
            // clicked object alone.
            taskItem.name = msg.id + "|" + msg.roomtype + "|" + tipDesc;
            taskItem.gameObject.transform.FindChild(mTitle).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100857), index);
            mContentLabel = taskItem.gameObject.transform.FindChild(mContent).GetComponent<UILabel>();
            // The click handler receives taskItem itself, so its name and Content child are what
            // AutoFindPoint reads.
            UIEventListener.Get(taskItem).onClick += AutoFindPoint;

            //赋值
            SetTaskCompleteInfo(msg);
            CommonUtils.AddChild(parent.gameObject, taskItem);
        }

        /// <summary>
        /// Fills the content label for the message's progress; it can be called again with a newer
        /// message for the same row, and on completion it restores the battle AI and clears the
        /// follow state.
        /// </summary>
        public void SetTaskCompleteInfo(CMsgUoionTask msg)
        {
            string name = "";
            string countcolor = "";
            string needcolor = "";
            Dictionary<int, UnionTaskContentCfg> mUnionTaskContentCfg = Singleton<UnionTaskContentCfgMgr>.GetSingleton().mUnionTaskContentCfgMgr;

            // Only exact equality counts as complete: both colours turn green, otherwise the count
            // is red and the needed amount white. A count above the needed amount still shows as
            // incomplete.
            countcolor = msg.count == mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mNecessaryCount ? "[00FF00]" : "[FF0000]";
            needcolor = msg.count == mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mNecessaryCount ? "[00FF00]" : "[FFFFFF]";

            // Ids 1/2 and 5/6 format a goods name and ids 3/4 a monster name, each with its own
            // string template; any other id leaves the label text unchanged.
            if (msg.id == 1 || msg.id == 2)
            {
                name = CommonUtils.GoodsOrEquipColorText(mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mTargetID);

                mContentLabel.text = string.Format(StrTable.getStr(100858), name, countcolor, msg.count.ToString(), needcolor, mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mNecessaryCount);
            }
            else if (msg.id == 3 || msg.id == 4)
            {
                name = CommonUtils.MonsterColorText(mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mTargetID);

                mContentLabel.text = string.Format(StrTable.getStr(100859), name, countcolor, msg.count.ToString(), needcolor, mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mNecessaryCount);
            }
            else if (msg.id == 5 || msg.id == 6)
            {
                string goodname = "";

                goodname = CommonUtils.GoodsOrEquipColorText(mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mTargetID);
                mContentLabel.text = string.Format(StrTable.getStr(100860), goodname, countcolor, msg.count.ToString(), needcolor, mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mNecessaryCount);

                name = CommonUtils.MonsterColorText(mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mTargetDesc);
            }

            // The completion branch appends a suffix and releases the AI from this task, so a
            // completed row no longer steers auto-battle.
            if (msg.count == mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mNecessaryCount)
            {
                mContentLabel.text += StrTable.getStr(100861);

                // The target is looked up by the description text; a null result skips the
                // first-attack cleanup below.
                MonsterPropertyCfg ItemRes = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(mUnionTaskContentCfg[msg.id * 10 + msg.roomtype].mTargetDesc, false);

                // The lock-on is undone only if this monster is still in the first-attack list:
                // auto-battle goes back to the player's setting and the id is removed.
                if (ItemRes != null && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].mFirstAttack.Contains(ItemRes.ID))
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].mFirstAttack.Remove(ItemRes.ID);
                    isUnionTaskFollow = false;
                    UnionTaskFollowID = -1;
                }

                // Goods tasks 1/2 always end the follow on completion, since they use no
                // first-attack entry.
                if (msg.id == 1 || msg.id == 2)
                {
                    isUnionTaskFollow = false;
                    UnionTaskFollowID = -1;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                }
            }
        }

        public void AutoFindPoint(GameObject go)
        {
            // If the row text contains string 100658, the click offers a return to the main city
            // instead of following the task.
            if (go.gameObject.transform.FindChild(mContent).GetComponent<UILabel>().text.Contains(StrTable.getStr(100658)))
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100302), StrTable.getStr(100862), "",
                    StrTable.getStr(100096), StrTable.getStr(100176),
                    delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate(UI2DBase self)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().mPersistenLogicMember.isReturnToUnionTaskPanel = true;

                        // Destroys every scene goods model and gather object before clearing the
                        // list, then stops the main AI heartbeat and asks the server to return to
                        // the main city.
                        for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
                        {
                            if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel != null)
                            {
                                UnityEngine.Object.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel.mGameObject);
                            }
                            if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null)
                            {
                                UnityEngine.Object.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi);
                            }
                        }
                        Singleton<SceneGoodsManager>.GetSingleton().allGoods.Clear();

                        Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MAINAIHEART);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt1);

                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
                return;
            }

            string[] str = go.name.Split(new char[] { '|' });

            string GameName = "";
            int ttid = 0;
            int roomType = 0;
            MonsterPropertyCfg mItemRes = null;
            // Any name that does not split into exactly three parts leaves ttid and roomType at 0
            // and GameName empty.
            if (str.Length == 3)
            {
                ttid = Convert.ToInt32(str[0]);
                roomType = Convert.ToInt32(str[1]);
                GameName = str[2];
            }

            // A row for another room type cannot be followed here; confirming stores the target
            // room in the statics and runs the same teardown and main-city request as above.
            if (PlayState.CurRoomType != roomType)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100302), StrTable.getStr(100863), "",
                    StrTable.getStr(100096), StrTable.getStr(100176),
                    delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate(UI2DBase self)
                    {
                        isChangeScene = true;
                        nRoomType = roomType;

                        for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
                        {
                            if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel != null)
                            {
                                UnityEngine.Object.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel.mGameObject);
                            }
                            if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null)
                            {
                                UnityEngine.Object.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi);
                            }
                        }
                        Singleton<SceneGoodsManager>.GetSingleton().allGoods.Clear();

                        Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MAINAIHEART);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt1);

                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                        Singleton<MsgBox>.GetSingleton().Hide(self);

                    },
                    delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
                return;
            }

            //优先处理任务，关闭之前自动打怪状态
            if (isUnionTaskFollow)
            {
                Event BattleEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVI_TO_STOP);
                Singleton<EventManager>.GetSingleton().PostEvent(BattleEvent, Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].eventReceiver);
                isUnionTaskFollow = false;
                UnionTaskFollowID = -1;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].mFirstAttack.Clear();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
            }
            // From here the clicked task is marked as followed, even on the paths below that
            // return without a target.
            isUnionTaskFollow = true;
            UnionTaskFollowID = ttid;

            // Gather tasks 1/2 turn the battle AI off and post a pick event with the task type and
            // target name, then return; with an empty name nothing is posted.
            if (ttid == 1 || ttid == 2)
            {
                if (GameName != "")
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].GetAI().Enable = false;

                    //如果是采集物则找最近的并且自动开始采集
                    Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_POS_CAIJIWU);
                    evt2.AddParam("type", ttid);
                    evt2.AddParam("goods", GameName);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt2);

                    Event showMsgEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    showMsgEvent.AddParam("MSG", StrTable.getStr(100864));
                    Singleton<EventManager>.GetSingleton().PostEvent(showMsgEvent);
                }
                return;
            }
            else
            {
                if (GameName != "")
                {

                    //如果是怪物或者Boss

                    mItemRes = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(GameName,true);
                    List<Unit> unitlist = new List<Unit>();
                    // Collects the living units whose resource id matches the target monster; if
                    // there are none, a prompt is shown and the method returns with the follow
                    // flags still set.
                    foreach (var v in Singleton<UnitManager>.GetSingleton().GetAllUnits())
                    {
                        if (v.Value.ResId == mItemRes.ID && !v.Value.IsDie)
                            unitlist.Add(v.Value);
                    }

                    if (unitlist.Count == 0)
                    {
                        Event noTargetEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        noTargetEvent.AddParam("MSG", StrTable.getStr(100865));
                        Singleton<EventManager>.GetSingleton().PostEvent(noTargetEvent);
                        return;
                    }

                    // Turns the AI on and makes this monster the only first-attack id, so
                    // auto-battle goes for it ahead of other units.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].GetAI().Enable = true;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].mFirstAttack.Clear();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].mFirstAttack.Add(mItemRes.ID);
                    Event showMsgEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    showMsgEvent.AddParam("MSG", StrTable.getStr(100864));
                    Singleton<EventManager>.GetSingleton().PostEvent(showMsgEvent);
                }
            }

        }
    }
}
