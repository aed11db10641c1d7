/*
 * Shows and edits the rune setup of five formation slots and sends changed setups to the server.
 * FuWenConfigUI builds one FuWenConfigLeft_Item per job 1 to 5 and refreshes them all, and it
 * listens for EN_UPDATE_KENGWEIFUWEN events. Each event marks that slot as pending and redraws
 * only that slot. Pending slots are sent as MsgKenWeiFuWenAttr messages when the button is
 * clicked, when the formation toggle changes, or in Destory, and each send posts
 * EN_UPDATE_FUWEN_TONGBU. Both classes read PlayState.CurZhenRong, so every draw and every message
 * applies to the formation currently selected.
 */
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// One formation slot. Its root holds the unit portrait and the rune buttons, whose children
    /// are named "1", "2", and so on. The matching right-panel row shows the attribute bonus of
    /// each rune.
    /// </summary>
    public class FuWenConfigLeft_Item : SubBaseUI
    {
        public eFormationJob mJob;
        public Transform mRight;
        private string mPingZhi = "PingZhi";
        private string mIcon = "PingZhi/Icon";
        private string mNoPlayer = "PingZhi/NoPlayer";
        private string mZhenWei = "ZhenWei";
        public KengWeiInfo kwinfo;
        /// <summary>
        /// Rune ids of the current formation, taken at the end of the last Refresh. It is empty
        /// until the first Refresh, so that first draw plays no change animation.
        /// </summary>
        public List<int> kwinfoold = new List<int>();
        public FuWenConfigLeft_Item(BaseUI baseUI, GameObject root, Transform right, eFormationJob job)
            : base(baseUI, root)
        {
            mJob = job;
            mRight = right;
            kwinfo = PlayState.mainPlayer.GetKengWeiInfoByJob(mJob);
            // Runs once for each rune position in the current formation. Child i+1 shows its level
            // from FuWenData[i+1], so levels are stored by position (1-based) and not by slot.
            // Each position button is bound to XiuGai.
            for (int i = 0; i < kwinfo.mFuwen[PlayState.CurZhenRong].Count; i++)
            {
                mRoot.transform.FindChild((i + 1).ToString() + "/level").gameObject.GetComponent<UILabel>().text = string.Format("LV.{0}", PlayState.mainPlayer.mCompleteMember.FuWenData[i + 1].level);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, root.transform.FindChild((i + 1).ToString()).gameObject, 4, new UIEventListener.VoidDelegate[]
                    {
                       XiuGai
                    }, null, null, false);                
            }
        }

        public void XiuGai(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            // Both ids come from object names. The slot root is named by its job number and each
            // button by its position, so a name that is not numeric makes int.Parse throw.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiFwAttri>().Open(int.Parse(mRoot.name), int.Parse(obj.name), PlayState.CurZhenRong);
        }

        public override void Destory()
        {
            UnityEngine.Object.DestroyImmediate(mRoot);
            base.Destory();
        }

        public void Refresh()
        {
           // Maps the current formation to its EmBattles entry and reads the unit id placed at
           // this job. A value of 0 means no unit is placed.
           int uheadid = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(PlayState.CurZhenRong)].mEmWuJiang[(int)mJob];
            if (uheadid == 0)
            {
                // Empty slot: hides the portrait, shows the no-player marker, and sets a fixed
                // frame sprite and tint.
                mRoot.transform.FindChild(mIcon).gameObject.SetActive(false);
                mRoot.transform.FindChild(mNoPlayer).gameObject.SetActive(true);
                mRoot.transform.FindChild(mPingZhi).gameObject.GetComponent<UISprite>().spriteName = "TY_pinzhikuang06";
                mRoot.transform.FindChild("DiBan").gameObject.GetComponent<UITexture>().color = new Color(0, 0, 0, 255);
                mRoot.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>().color = new Color(0, 0, 0, 255);
            }
            else
            {
                mRoot.transform.FindChild(mIcon).gameObject.SetActive(true);
                mRoot.transform.FindChild(mNoPlayer).gameObject.SetActive(false);
                // Occupied slot: the portrait atlas, the sprite and the quality frame all come
                // from the unit's property config.
                WuJiangPropertyCfg WuJiangProperty = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)uheadid);
                CommonUtils.SetIcon(mRoot.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>(),
                   WuJiangProperty.uBigHeadAtalsName, WuJiangProperty.uBigHeadSpriteName);
                CommonUtils.SetIcon(mRoot.transform.FindChild(mPingZhi).gameObject.GetComponent<UISprite>(),
                   AnyItemUI.GetPinJieAltasName(WuJiangProperty.mPinZhi), AnyItemUI.GetPinJieSpriteName(WuJiangProperty.mPinZhi));
                mRoot.transform.FindChild("DiBan").gameObject.GetComponent<UITexture>().color = new Color(255, 255, 255, 255);
                mRoot.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>().color = new Color(255, 255, 255, 255);
            }
            // Fetched again here rather than using the constructor's copy, so edits made since
            // construction are drawn.
            kwinfo = PlayState.mainPlayer.GetKengWeiInfoByJob(mJob);
            for (int i = 0; i < kwinfo.mFuwen[PlayState.CurZhenRong].Count; i++)
            {
                mRoot.transform.FindChild((i + 1).ToString() + "/level").gameObject.GetComponent<UILabel>().text = string.Format("LV.{0}", PlayState.mainPlayer.mCompleteMember.FuWenData[i + 1].level);
                // For each position, the rune id picks the icon, the attribute name and the value.
                // The value is looked up from the position's level and the rune id.
                FuwenTuBiao tubiao = Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenTuBiao(kwinfo.mFuwen[PlayState.CurZhenRong][i]);
                CommonUtils.SetIcon(mRoot.transform.FindChild((i + 1).ToString() + "/icon").gameObject.GetComponent<UISprite>(), tubiao.AtlasAprite[0], tubiao.AtlasAprite[1]);
                // attrienum is indexed directly by rune attribute id.
                string attrie = FuWenConfigUI.attrienum[kwinfo.mFuwen[PlayState.CurZhenRong][i]];
                int value = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetAttriValue(PlayState.mainPlayer.mCompleteMember.FuWenData[i + 1].level, kwinfo.mFuwen[PlayState.CurZhenRong][i]);
                mRight.FindChild((i + 1).ToString()).gameObject.GetComponent<UILabel>().text = "+" + FuWenConfigUI.AttriValue(kwinfo.mFuwen[PlayState.CurZhenRong][i], value);
                mRight.FindChild((i + 1).ToString() + "/Name").gameObject.GetComponent<UILabel>().text = attrie + ":";

                // After the first draw, any position whose rune id differs from the snapshot
                // restarts its TweenScale. This pulses the changed bonus label on the right panel.
                if (kwinfoold.Count > 0)
                {
                    if (kwinfo.mFuwen[PlayState.CurZhenRong][i] != kwinfoold[i])
                    {
                        mRight.FindChild((i + 1).ToString()).gameObject.GetComponent<TweenScale>().ResetToBeginning();
                        mRight.FindChild((i + 1).ToString()).gameObject.GetComponent<TweenScale>().PlayForward();
                    }
                }               
                
            }
            kwinfoold.Clear();
            // FindAll with a predicate that always returns true yields a new list. The snapshot
            // therefore does not share storage with kwinfo's list and can be compared on the next
            // Refresh.
            kwinfoold.AddRange(kwinfo.mFuwen[PlayState.CurZhenRong].FindAll(m =>
                {
                    return true;
                }));
        }
    }
    /// <summary>
    /// Panel that owns the five slot items and the sync state. In OnlyFuWen mode it also drives the
    /// formation toggles.
    /// </summary>
    public class FuWenConfigUI : SubBaseUI
    {
        private EventReceiver mEventReceiver;
        public eFormationJob mCurSelectJob = eFormationJob.EFJ_MainCommander;
        private PyxAndFuWenConfigUI.ConfigName mConfigName;

        private string mFuWenPeiYang = "FuWenPeiYang";
        private string mDetailPanelLeft = "DetailPanelLeft/ScrollView/Table";
        private string mDetailPanelRight = "DetailPanelRight/ScrollView/Table";

        public Dictionary<eFormationJob, FuWenConfigLeft_Item> mJobFuWenConfigUI = new Dictionary<eFormationJob, FuWenConfigLeft_Item>();

        /// <summary>
        /// Pending-sync flags, indexed by job number minus 1. For example, job 3 uses index 2.
        /// </summary>
        bool[] mNeedTongBu = new bool[5];
        public FuWenConfigUI(BaseUI baseUI, GameObject root, PyxAndFuWenConfigUI.ConfigName configName)
            : base(baseUI, root)
        {
            UIEventListener.Get(root.transform.FindChild(mFuWenPeiYang).gameObject).onClick = OnClickFuWenPeiYang;

            Transform panelLeft = root.transform.FindChild(mDetailPanelLeft);
            Transform panelRight = root.transform.FindChild(mDetailPanelRight);

            mConfigName = configName;
            // OnlyFuWen mode hides the training button and shows the formation toggles 1 to 3.
            // Each toggle reports to ToggleConfigChange.
            if (mConfigName == PyxAndFuWenConfigUI.ConfigName.OnlyFuWen)
            {
                root.transform.FindChild(mFuWenPeiYang).gameObject.SetActive(false);

                Transform toggle = root.transform.FindChild("Toggle/ScrollView/Table");

                toggle.parent.parent.gameObject.SetActive(true);
                for (int i = 1; i <= 3; ++i)
                {
                    toggle.FindChild(i.ToString()).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleConfigChange));
                }

                {
                    OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(31);
                    // Toggle 2 is hidden unless opening condition 31 is reached, and toggle 3 is
                    // hidden unless condition 30 is reached.
                    if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true, 0))
                    {
                        toggle.FindChild(2.ToString()).gameObject.SetActive(false);
                    }
                }

                {
                    OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(30);
                    if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true, 0))
                    {
                        toggle.FindChild(3.ToString()).gameObject.SetActive(false);
                    }
                }

            }

            //以武将名为键值放入容器
            for (int i = 1; i < 6; i++)
            {
                // Left and right children are named "1" to "5", matching the job numbers cast
                // here. Each item's constructor reads that job's rune data right away.
                FuWenConfigLeft_Item switchList = new FuWenConfigLeft_Item(baseUI,
                    panelLeft.FindChild(i.ToString()).gameObject, panelRight.FindChild(i.ToString()), (eFormationJob)i);
              
                mJobFuWenConfigUI.Add((eFormationJob)i, switchList);
            }

            //更新显示
            Refresh();
            // Registered after the first Refresh, so only later rune updates arrive through
            // OnEvent.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_KENGWEIFUWEN);
        }
        /// <summary>
        /// Number of toggle changes accepted by ToggleConfigChange. The first one plays no sound
        /// and every later one does.
        /// </summary>
        public int count;
        void ToggleConfigChange()
        {

            // Works only with the toggle that is active in group 12. Callbacks for a toggle
            // switching off, or fired by a different toggle in the group, return early, so one
            // selection is handled once.
            UIToggle toggle = UIToggle.GetActiveToggle(12);

            if (toggle == null)
                return;
            if (!toggle.value)
                return;
            if (UIToggle.current != toggle && UIToggle.current != null)
                return;

            count++;
            if (count != 1)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force, 0f);
            }
            
            // Pending edits belong to the line-up shown so far, so they are sent before the
            // selection changes. Toggles exist only in rune-only mode, where this opens nothing.
            OnClickFuWenPeiYang(null);

            // The toggle name chooses the formation type. A name outside "1" to "3" leaves
            // CurZhenRong unchanged but still triggers a redraw.
            if (toggle.gameObject.name.Equals("1"))
            {
                PlayState.CurZhenRong = NetProto.eFormationType.FORMATION_TYPE_NORMAL;
            }
            else if (toggle.gameObject.name.Equals("2"))
            {
                PlayState.CurZhenRong = NetProto.eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF;
            }
            else if (toggle.gameObject.name.Equals("3"))
            {
                PlayState.CurZhenRong = NetProto.eFormationType.FORMATION_TYPE_ARENA_1;
            }

            // Redraws all five slots for the newly selected formation.
            Refresh();
        }


        public override void Destory()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_KENGWEIFUWEN);

            // Flushes pending slots in the same way as OnClickFuWenPeiYang, so closing the panel
            // does not lose edits.
            for (int i = 0; i < mNeedTongBu.Length; i++)
            {
              

                if (mNeedTongBu[i])
                {
                    // The message carries the slot id (job number) and the current formation type.
                    // It holds one entry per rune, with positions numbered from 1 in list order.
                    List<int> ids = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)(i + 1)).mFuwen[PlayState.CurZhenRong];
                    MsgKenWeiFuWenAttr message = new MsgKenWeiFuWenAttr();
                    message.kenweiid = i + 1;
                    message.type = PlayState.CurZhenRong;
                    for (int j = 0; j < ids.Count; ++j)
                    {
                        NetProto.MsgFuWenAttr attr = new MsgFuWenAttr();
                        attr.Pos = (NetProto.EFuWenPos)(j + 1);
                        attr.attrid = ids[j];
                        message.Attr.Add(attr);
                        Debug.Log("pos: " + attr.Pos + "attrid: " + attr.attrid);
                    }
                   
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestKenWeiFuWenAttr, message, ENetSession.ENS_C2S);

                    // The flag is cleared after sending, so a slot goes out at most once per
                    // change. EN_UPDATE_FUWEN_TONGBU tells listeners which slot (1 to 5) was
                    // synced.
                    mNeedTongBu[i] = false;

                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_FUWEN_TONGBU);
                    evt.AddParam("kengweiIndex", i + 1);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
            }
            // 销毁ui
            foreach (KeyValuePair<eFormationJob, FuWenConfigLeft_Item> kvp in mJobFuWenConfigUI)
            {
                // Each item removes its own root object with DestroyImmediate before this panel's
                // base teardown runs.
                kvp.Value.Destory();
            }

            base.Destory();
        }
        /// <summary>
        /// Attribute display names, indexed by rune attribute id. Index 0 and index 1 hold the same
        /// string.
        /// </summary>
        public static string[] attrienum =  new string[]
        {
			StrTable.getStr(100510, "Code.txt"),
			StrTable.getStr(100510, "Code.txt"),
			StrTable.getStr(100511, "Code.txt"),
			StrTable.getStr(100512, "Code.txt"),
			StrTable.getStr(100513, "Code.txt"),
			StrTable.getStr(100514, "Code.txt"),
			StrTable.getStr(100531, "Code.txt"),
			StrTable.getStr(100532, "Code.txt"),
			StrTable.getStr(100533, "Code.txt"),
			StrTable.getStr(100534, "Code.txt"),
			StrTable.getStr(100535, "Code.txt"),
			StrTable.getStr(100536, "Code.txt"),
			StrTable.getStr(100537, "Code.txt"),
			StrTable.getStr(100538, "Code.txt"),
			StrTable.getStr(100539, "Code.txt"),
			StrTable.getStr(100540, "Code.txt"),
			StrTable.getStr(100541, "Code.txt"),
			StrTable.getStr(100542, "Code.txt"),
			StrTable.getStr(100543, "Code.txt"),
			StrTable.getStr(100544, "Code.txt"),
			StrTable.getStr(100545, "Code.txt"),
			StrTable.getStr(100546, "Code.txt"),
			StrTable.getStr(100547, "Code.txt"),
			StrTable.getStr(100548, "Code.txt"),
			StrTable.getStr(100549, "Code.txt"),
			StrTable.getStr(100550, "Code.txt"),
			StrTable.getStr(100551, "Code.txt"),
			StrTable.getStr(100552, "Code.txt"),
			StrTable.getStr(100553, "Code.txt"),
			StrTable.getStr(100554, "Code.txt"),
			StrTable.getStr(100555, "Code.txt"),
			StrTable.getStr(100556, "Code.txt"),
			StrTable.getStr(100557, "Code.txt"),
			StrTable.getStr(100558, "Code.txt"),
			StrTable.getStr(100559, "Code.txt"),
			StrTable.getStr(100560, "Code.txt"),
			StrTable.getStr(100561, "Code.txt"),
			StrTable.getStr(100562, "Code.txt"),

        };
        /// <summary>
        /// Formats an attribute value. The listed ids print the raw number. Every other id is
        /// treated as a value scaled by 10000 and shown as a percentage, so 1500 becomes 1500 /
        /// 10000 * 100 = "15%".
        /// </summary>
        public static string AttriValue(int type, float value)
        {
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 11:
                case 13:
                case 15:
                case 16:
                case 34:
                    return value.ToString();
                default:
                    return (value / 10000 * 100).ToString() + "%";
            }
        }
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            if (eventName == EEventName.EN_UPDATE_KENGWEIFUWEN)
            {
              // kengweiID is the job number from 1 to 5, and it picks flag index kengweiID minus
              // 1. The handler returns false for every event.
              int worldid = (int)evt.GetParam("kengweiID");
              mNeedTongBu[worldid - 1] = true;

                RefreshContent((eFormationJob)worldid);
            }
            return false;
        }

        public void Refresh()
        {
           
            // 更新显示每个武将的部分
            for (int i = 1; i < 6; i++)
            {
                RefreshContent((eFormationJob)i);
            }
        }


        // 更新显示
        public void RefreshContent(eFormationJob job)
        {
            // Redraws only while the owning UI is open. Events that arrive while it is closed
            // still mark the slot pending.
            if (mBaseUI == null || mBaseUI.mState != UIModulesState.open)
                return;
            mJobFuWenConfigUI[job].Refresh();
        }
        
        /// <summary>
        /// Handler for the training button, also called with null from ToggleConfigChange. It sends
        /// every pending slot and then opens the rune UI, but only outside OnlyFuWen mode.
        /// </summary>
        private void OnClickFuWenPeiYang(GameObject go)
        {
            for (int i = 0; i < mNeedTongBu.Length; i++)
            {
                if (mNeedTongBu[i])
                {
                    List<int> ids = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)(i + 1)).mFuwen[PlayState.CurZhenRong];
                    MsgKenWeiFuWenAttr message = new MsgKenWeiFuWenAttr();
                    message.kenweiid = i + 1;
                    message.type = PlayState.CurZhenRong;
                    for (int j = 0; j < ids.Count; ++j)
                    {
                        NetProto.MsgFuWenAttr attr = new MsgFuWenAttr();
                        attr.Pos = (NetProto.EFuWenPos)(j + 1);
                        attr.attrid = ids[j];
                        message.Attr.Add(attr);
                        Debug.Log("pos: " + attr.Pos + "attrid: " + attr.attrid);
                    }

                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestKenWeiFuWenAttr, message, ENetSession.ENS_C2S);

                    mNeedTongBu[i] = false;

                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_FUWEN_TONGBU);
                    evt.AddParam("kengweiIndex", i + 1);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
            }

            // In OnlyFuWen mode the button is hidden, so this path only syncs.
            if (mConfigName == PyxAndFuWenConfigUI.ConfigName.OnlyFuWen)
                return;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FuWenUI>().Open(PyxAndFuWenConfigUI.ConfigName.FuWen);
        }
    }
}
