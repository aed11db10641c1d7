/*
 * Lets the player pick a union icon from a scrolling grid and submit it. Open builds the panel
 * from a caller-supplied list of sprite names and an atlas, lays them out six per row in a
 * recycled UIWrapContent, and binds the close, backdrop and confirm buttons. WrapCallBack fills
 * each recycled row and records which data row it shows in the static member object. GoodsOnClick
 * reads that record to turn a clicked cell back into a name index. QueDing checks the currency,
 * sends the choice, posts EN_UNIONICON and closes, and Close releases the member object and the 2D
 * UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    public class ChangeUnionIcon:BaseUI
    {
        /// <summary>
        /// Per-open state, created fresh in Open and set to null in Close; any code that runs after
        /// Close sees mNonPersistenLogicMember as null.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public UIWrapContent wrap;
            /// <summary>
            /// Sprite names shown in the grid; cell k (counting from 0) of data row r shows names[r
            /// * itemCountEveryLine + k].
            /// </summary>
            public List<string> names = new List<string>();
            public string atlas = "";
            /// <summary>
            /// Name of the clicked icon; while it is empty, QueDing shows a prompt instead of
            /// sending.
            /// </summary>
            public string mCurIcon = "";
            /// <summary>
            /// Maps each row GameObject to the realIndex the wrap last gave it, so a click on a
            /// recycled row maps to the data it currently shows.
            /// </summary>
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            public int itemCountEveryLine;
            /// <summary>
            /// Name index of the selected icon, -1 when none; it is compared by index rather than
            /// by cell, so the highlight follows the data as rows recycle.
            /// </summary>
            public int xuanzhong = -1;
            /// <summary>
            /// Cell clicked last, whose XuanZhong highlight is switched off when another cell is
            /// clicked.
            /// </summary>
            public GameObject oldselect = null;

            /// <summary>
            /// Clears the wrap reference and the row map; Close drops the whole object right after
            /// this call.
            /// </summary>
            public void Destory()
            {
                wrap = null;
                mItemRealIndex.Clear();
            }
        }
        ///非持久逻辑成员
        public static ChangeUnionIcon.NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Created in Init with OnEvent as its handler; RegistNonPersistenEvent registers nothing
        /// for this panel.
        /// </summary>
        private EventReceiver mEventReceiver = null;

        private string mUIName = "GongHuiXiuGaiWeiZhang";
        /// <summary>
        /// Path under the panel root to the UIWrapContent that the row objects are parented to.
        /// </summary>
        private string mWrapName = "Back/ScrollView/Wrap";
        /// <summary>
        /// Row prefab; Open, WrapCallBack and RefreshGoods expect children named 1 to 6, each with
        /// a UISprite, an Icon sprite and a XuanZhong child.
        /// </summary>
        private string item = "GongHuiXuanZheWeiZhangItem";
        private string mKillEvent = "KillEvent";
        private string mClose = "Back/Close";
        public static string UnionIcon = "";
        private string mHuaFei = "Back/HuaFei";
        private string mQueRen = "Back/QueRen";


        private void RegistNonPersistenEvent()
        {
        }
        private void UnRegistNonPersistenEvent()
        {
        }
        //功能操作
        public override void Init()
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistUpdate();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Returns at once unless open, so a second call from a button or dialog callback does
        /// nothing. Updates and events are unregistered before the member object and the UI are
        /// destroyed.
        /// </summary>
        public override void Close()
        {
            if (mState != UIModulesState.open)
                return;

            UnRegistUpdate();

            UnRegistNonPersistenEvent();

            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;

            mUI2DBase.Hide();
            UIManager.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;

            mState = UIModulesState.close;
        }

        /// <summary>
        /// 事件管理
        /// </summary>
        /// <param name="evt"></param>
        /// <returns></returns>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                default:
                    break;
            }

            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Returns at once if already open. mState is set to open before the wrap callback is
        /// wired, because WrapCallBack and GoodsOnClick ignore calls unless the panel is open.
        /// </summary>
        public void Open(List<string> names,string atlas,bool xuanze=true)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.atlas = atlas;
            mNonPersistenLogicMember.names = names;
            
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);

            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            mUI2DBase.Show("");

            // The Close button and the KillEvent object both run back.
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 4, new UIEventListener.VoidDelegate[] { back });
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[] { back });

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQueRen).gameObject, 0, new UIEventListener.VoidDelegate[] { QueDing });

            // Shows the icon-change cost from Union; QueDing checks the currency against the same
            // changeiconRMB.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHuaFei).text=Singleton<Union>.GetSingleton().changeiconRMB.ToString();

            // Six cells per row, matching the children 1 to 6 in the row prefab; WrapCallBack and
            // GoodsOnClick both use this value.
            mNonPersistenLogicMember.itemCountEveryLine = 6;

            // Row count, rounded up: 14 names give 13 / 6 + 1 = 3 rows. With an empty list, -1 / 6
            // truncates to 0, which gives 1 row whose cells are all faded.
            int pageSum = (names.Count - 1) / mNonPersistenLogicMember.itemCountEveryLine + 1;

            GameObject wrapObj = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;

            mNonPersistenLogicMember.wrap = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mWrapName);
            // The wrap counts rows downward, so realIndex runs from 0 for the first row to
            // -(pageSum - 1) for the last; with 3 rows, minIndex is -2.
            mNonPersistenLogicMember.wrap.minIndex = -pageSum + 1;
            mNonPersistenLogicMember.wrap.maxIndex =0;
            // Every row the wrap lays out or recycles is filled through WrapCallBack.
            mNonPersistenLogicMember.wrap.onInitializeItem = WrapCallBack;

            // At most four row objects are created; the wrap reuses them for any rows beyond that.
            int rowObjectCount = pageSum > 4 ? 4 : pageSum;

            GameObject rowPrefab = ResourceManager.LoadPrefabCareLocal(item);
            
            for (int i = 0; i < rowObjectCount; i++)
            {
                GameObject row = (GameObject)UnityEngine.Object.Instantiate(rowPrefab);
                CommonUtils.AddChild(wrapObj, row);
                // Cells are found by the child names 1 to 6; GoodsOnClick parses those names back
                // into column numbers.
                for (int j = 1; j <= mNonPersistenLogicMember.itemCountEveryLine; j++)
                {
                    GameObject icon = mUI2DBase.GetTransform(row.transform, j.ToString()).gameObject;
                    new UnionIconItem(this, icon);
                    UIEventListener.Get(mUI2DBase.GetTransform(row.transform, j.ToString()).gameObject).onClick = GoodsOnClick;
                }
            }
        }

        /// <summary>
        /// Fills one row object with data row -realIndex and records that pairing for clicks.
        /// Example: realIndex -2 with 6 per line covers names 12 to 17. With 14 names, cells for 12
        /// and 13 are shown and refreshed, while the cells for 14 to 17 are faded to alpha 0.002
        /// but stay active.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Overwritten on each recycle, so the map holds the row's current data row.
            mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
            for (int j = 0; j < mNonPersistenLogicMember.itemCountEveryLine; j++)
            {
                int nameIndex = - realIndex * mNonPersistenLogicMember.itemCountEveryLine + j;
                if (nameIndex < mNonPersistenLogicMember.names.Count)
                {
                    mUI2DBase.GetComponent<UISprite>(go.transform, (j + 1).ToString()).alpha = 1;
                        RefreshGoods(mUI2DBase.GetTransform(go.transform, (j + 1).ToString()).gameObject, nameIndex);
                }
                else
                {
                    mUI2DBase.GetComponent<UISprite>(go.transform, (j + 1).ToString()).alpha = 0.002f;
                }
            }
        }

        /// <summary>
        /// Loads the icon through the delayed asset manager. XuanZhong is shown only on the
        /// selected name index, so a recycled cell drops a highlight left over from its previous
        /// data.
        /// </summary>
        private void RefreshGoods(GameObject cell, int index)
        {
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, mUI2DBase.GetComponent<UISprite>(cell.transform, "Icon"), mNonPersistenLogicMember.atlas, mNonPersistenLogicMember.names[index], 2, null);
            if (index != mNonPersistenLogicMember.xuanzhong)
            {
                CommonUtils.GetComponent<UISprite>(cell, "XuanZhong").transform.gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(cell, "XuanZhong").transform.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Turns a clicked cell into a name index and makes it the selection; rows the wrap has not
        /// yet filled are ignored. The cell name gives the column: in row realIndex -1, cell 3
        /// gives 1 * 6 + 3 - 1 = 8. A faded cell past the end of names returns without changing the
        /// selection.
        /// </summary>
        private void GoodsOnClick(GameObject cell)
        {
            if (mState == UIModulesState.open&&mNonPersistenLogicMember.mItemRealIndex.ContainsKey(cell.transform.parent.gameObject))
            {

                int index = -mNonPersistenLogicMember.mItemRealIndex[cell.transform.parent.gameObject] * mNonPersistenLogicMember.itemCountEveryLine + Convert.ToInt32(cell.name) - 1;
                if (index >= mNonPersistenLogicMember.names.Count)
                {
                    return;
                }

                // Switches off the previous cell's highlight before marking the new one.
                if (mNonPersistenLogicMember.oldselect != null)
                {
                    mNonPersistenLogicMember.oldselect.transform.FindChild("XuanZhong").gameObject.SetActive(false);
                }

                mNonPersistenLogicMember.oldselect = cell;
                cell.transform.FindChild("XuanZhong").gameObject.SetActive(true);

                mNonPersistenLogicMember.xuanzhong = index;
                mNonPersistenLogicMember.mCurIcon = mNonPersistenLogicMember.names[index];
            }
        }

        /// <summary>
        /// Submits mCurIcon if one is picked. If the total currency is enough, it sends at once,
        /// unless current currency alone falls short and CurUsRDTips is on; then it first asks for
        /// confirmation, showing the cost and the shortfall. If the total currency is too low, it
        /// offers the pay page. If nothing is picked, it shows a short prompt.
        /// </summary>
        private void QueDing(GameObject obj)
        {
            if (mNonPersistenLogicMember.mCurIcon != "")
            {
                if (PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<Union>.GetSingleton().changeiconRMB)
                {
                    // Example: cost 100, mCurRMB 60, total enough and the flag on, so the dialog
                    // shows 100 and a shortfall of 40. With the flag off, the code falls through
                    // and sends without asking.
                    if (PlayState.mainPlayer.Attribute.mCurRMB < Singleton<Union>.GetSingleton().changeiconRMB && PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<Union>.GetSingleton().changeiconRMB && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                    {
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026), Singleton<Union>.GetSingleton().changeiconRMB, Singleton<Union>.GetSingleton().changeiconRMB - PlayState.mainPlayer.Attribute.mCurRMB,StrTable.getStr(100096), StrTable.getStr(100176), (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, (self) =>
                        {
                            // The same send sequence as below, run only when the player confirms
                            // in the dialog.
                            CCMsgModifyUnionIconAndName info = new CCMsgModifyUnionIconAndName();
                            info.UnionIcon = mNonPersistenLogicMember.mCurIcon;
                            PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Icon = info.UnionIcon;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgModifyUnionIcon, info, ENetSession.ENS_C2S);

                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIONICON);
                            evt.AddParam("info", mNonPersistenLogicMember.mCurIcon);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);

                            Close();
                            Singleton<MsgBox>.GetSingleton().Hide(self);

                        }, (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, (self) =>
                        {
                            // The fourth callback flips CurUsRDTips, which is the flag that gates
                            // this dialog in later submissions.
                            PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                        }, true, null, true, UI2DBase.DepthLevel.Level_5000);
                        return;
                    }

                    // The local union icon is set before the request is sent, without waiting for
                    // a reply.
                    CCMsgModifyUnionIconAndName info = new CCMsgModifyUnionIconAndName();
                    info.UnionIcon = mNonPersistenLogicMember.mCurIcon;
                    PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Icon = info.UnionIcon;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgModifyUnionIcon, info, ENetSession.ENS_C2S);

                    // The event carries the icon name under info. It is read from
                    // mNonPersistenLogicMember before Close, which sets that object to null.
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIONICON);
                    evt.AddParam("info", mNonPersistenLogicMember.mCurIcon);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);

                    Close();
                }
                else
                {
                    // Not enough total currency: the box shows the cost, and its second callback
                    // posts EN_OPEN_VIP_UI with VIPUIType.PAY and closes this panel.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100403), Singleton<Union>.GetSingleton().changeiconRMB),"",
                          StrTable.getStr(100096), StrTable.getStr(100099), (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);

                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                            evt.AddParam("type", VIPUIType.PAY);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                            Close();
                        }, (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, null, false, UI2DBase.DepthLevel.Level_5000);
                }
            }
            else
            {
                // Nothing picked: posts a short prompt with a string-table message.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100404));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        private void back(GameObject obj)
        {
            Close();
        }
    }
}
