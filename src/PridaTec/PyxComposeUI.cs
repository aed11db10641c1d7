/*
 * Lets the player upgrade one target item by feeding it up to four material items chosen from a
 * scrolling package list. Open builds the target slot, four source slots and five reusable rows
 * for a UIWrapContent. All per-open state lives in NonPersistenLogicMember, which is discarded on
 * Close. Each user action changes the slots, then calls NonPersistenLogicMember.Refresh to rebuild
 * the owned list with its slot markers, target Refresh for the exp and gold preview, and
 * RefreshPackageFromPre to repaint the rows. Compose sends MsgMoWenUpgradeByExp, and
 * ServerReturnCompose applies the result.
 */
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class PyxComposeUI : BaseUI
    {
        private string mUIName = "PyxComposeUI";
        private string mComposeRoot = "Compose";
        private string mWrapRoot = "Package/ScrollView/Wrap";
        private string mCache = "Package/Cache";
        private string mScrollView = "Package/ScrollView";
        private string mAutoAdd = "Compose/OnekeyAdd";
        private string mComposeBtn = "Compose/Levelup";
        private string mUIItem = "PyxComposeItem";
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Index 0 is the atlas and index 1 the sprite of the empty-slot icon, in the order
        /// SetDelayIcon takes them.
        /// </summary>
        public static string[] mNullIcon = new string[] { "JiChuTuBiao3", "MW_kongkuang" };
        /// <summary>
        /// Created in Open and set to null in Close.
        /// </summary>
        public PyxComposeUI.NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// The event receiver is created once here. Its gold-update registration is added in each
        /// Open and removed in each Close.
        /// </summary>
        public override void Init()
        {
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            this.mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            this.mState = UIModulesState.unInit;
        }

        /// <summary>
        /// The slots must exist before mNonPersistenLogicMember.Refresh, because that method reads
        /// the target's and the sources' names. Refresh must also run before wrap.minIndex is set,
        /// since it creates mOwned.
        /// </summary>
        public void Open()
        {
            if (this.mState == UIModulesState.open)
            {
                return;
            }
            this.mNonPersistenLogicMember = new PyxComposeUI.NonPersistenLogicMember();
            this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1500,UI2DBase.IntractiveWhitSceneType.Default);
            Transform composeRoot = this.mUI2DBase.GameObject.transform.FindChild(this.mComposeRoot);
            this.mNonPersistenLogicMember.mTargetItem = new PyxComposeTargetItem(this, ((Component)composeRoot.FindChild("0")).gameObject, new PyxComposeTargetItem.RemoveItem(this.OnClickRemove));
            // Children "1" to "4" become slots with index i + 1, matching the index - 1 offset in
            // OnClickRemove.
            for (int i = 0; i < 4; i++)
            {
                this.mNonPersistenLogicMember.mSourceItem[i] = new PyxComposeSourceItem(this, ((Component)composeRoot.FindChild(Convert.ToString(i + 1))).gameObject, i + 1, new PyxComposeSourceItem.RemoveItem(this.OnClickRemove));
            }
            this.mNonPersistenLogicMember.Refresh();
            GameObject original = ResourceControl.ResourceManager.LoadPrefabCareLocal(this.mUIItem);
            // Each row is named "0" to "4". WrapCallBack and RefreshPackageFromPre parse the name
            // back into an index in mItems. The rows have no parent until RefreshPackage places
            // them.
            for (int k = 0; k < 5; k++)
            {
                GameObject row = UnityEngine.Object.Instantiate<GameObject>(original);
                row.name = k.ToString();
                PyxComposeUIItem item = new PyxComposeUIItem(this, row, new PyxComposeUIItem.OnClickDelegate(this.OnClickPackageItem));
                this.mNonPersistenLogicMember.mItems.Add(item);
            }
            this.mNonPersistenLogicMember.mScrollView = ((Component)this.mUI2DBase.FindChild(this.mScrollView)).gameObject.GetComponent<UIScrollView>();
            UIWrapContent wrap = ((Component)this.mUI2DBase.GameObject.transform.FindChild(this.mWrapRoot)).gameObject.GetComponent<UIWrapContent>();
            this.mNonPersistenLogicMember.mWrap = wrap;
            // The wrap counts down from 0, and realIndex r shows mOwned[-r]. Example: 7 owned
            // items give minIndex -6.
            wrap.minIndex = -this.mNonPersistenLogicMember.mOwned.Count + 1;
            wrap.maxIndex = 0;
            wrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.WrapCallBack);
            UIEventListener.Get(((Component)this.mUI2DBase.FindChild(this.mAutoAdd)).gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickPyxAutoAdd);
            UIEventListener.Get(((Component)this.mUI2DBase.FindChild(this.mComposeBtn)).gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickPyxCompose);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, ((Component)this.mUI2DBase.FindChild("Help")).gameObject, 1, new UIEventListener.VoidDelegate[]
            {
                new UIEventListener.VoidDelegate(this.OnClickHelp)
            }, null, null, false);
            this.mUI2DBase.Show("");
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { this.mUI2DBase });
            this.mState = UIModulesState.open;
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            // Runs after the state is set to open, because WrapCallBack ignores calls while the UI
            // is not open.
            this.RefreshPackage();
            TopUI topUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            UIEventListener.VoidDelegate callBack = new UIEventListener.VoidDelegate(this.OnClickClose);
            string ruleStr = StrTable.getStr(100921u, "Code.txt");
            List<PublicEnum.MoneyType> moneyList = new List<PublicEnum.MoneyType>
            {
                PublicEnum.MoneyType.MT_MLJC,
                PublicEnum.MoneyType.MT_RedDiamond,
                PublicEnum.MoneyType.MT_BlueDiamond,
                PublicEnum.MoneyType.MT_JinBi
            };
            topUI.RegisterBackEvent(callBack, ruleStr, moneyList);
        }

        /// <summary>
        /// The logic member is destroyed and its rows released before the UI itself is destroyed.
        /// </summary>
        public override void Close()
        {
            if (this.mState == UIModulesState.open)
            {
                this.mNonPersistenLogicMember.Destroy();
                this.mNonPersistenLogicMember = null;
                this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                this.mUI2DBase = null;
                this.mState = UIModulesState.close;
            }
        }

        private void OnClickClose(GameObject go)
        {
            this.Close();
        }

        /// <summary>
        /// Refused when the target is already at max level, or when all four source slots are full.
        /// Copies already in slots are counted by name, so the free-copy count below leaves them
        /// out.
        /// </summary>
        private void OnClickPyxAutoAdd(GameObject go)
        {
            if (this.mNonPersistenLogicMember.mTargetItem.GetTargetPyxLevel() == Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mMaxLevel)
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100922u, "Code.txt"));
                return;
            }
            int filledSlotCount = 0; // 材料魔印，镶嵌的个数
            Dictionary<string, int> slottedCountByName = new Dictionary<string, int>();
            for (int i = 0; i < this.mNonPersistenLogicMember.mSourceItem.Length; i++)
            {
                if (!string.IsNullOrEmpty(this.mNonPersistenLogicMember.mSourceItem[i].mOriName))
                {
                    if (slottedCountByName.ContainsKey(this.mNonPersistenLogicMember.mSourceItem[i].mOriName))
                    {
                        slottedCountByName[this.mNonPersistenLogicMember.mSourceItem[i].mOriName]++;
                    }
                    else
                    {
                        slottedCountByName.Add(this.mNonPersistenLogicMember.mSourceItem[i].mOriName, 1);
                    }
                    filledSlotCount++;
                }
            }
            if (filledSlotCount == 4) //镶嵌4个魔印
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100923u, "Code.txt"));
                return;
            }
            bool placedAny = false;
            int slotIndex = 0; // 用到的镶嵌位置的个数
            // 把背包的魔印排好序列表，循环
            for (int j = this.mNonPersistenLogicMember.mOwned.Count - 1; j >= 0; j--)
            {
                // mOwned is sorted with priority items first, so walking from the end feeds the
                // lowest-priority items first. The row marked as target (mIndex 0) is skipped.
                if (this.mNonPersistenLogicMember.mOwned[j].mIndex != 0)
                {
                    MainPlayerGoodsInfo mainPlayerGoodsInfo;
                    PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(this.mNonPersistenLogicMember.mOwned[j].mOriName, out mainPlayerGoodsInfo);
                    if (mainPlayerGoodsInfo != null)
                    {
                        // Copies still free to place are the owned count minus copies already in
                        // slots and minus the copy used as target. For example, owning 3 with 1 in
                        // a slot leaves 2.
                        int freeCount = slottedCountByName.ContainsKey(mainPlayerGoodsInfo.mOriName) ? (mainPlayerGoodsInfo.mCount - slottedCountByName[mainPlayerGoodsInfo.mOriName]) : mainPlayerGoodsInfo.mCount;
                        if (this.mNonPersistenLogicMember.mTargetItem.mOriName == mainPlayerGoodsInfo.mOriName) freeCount--;
                        // Fills empty slots in order with the free copies of this name. The last
                        // free copy is placed as "last one", so its stored exp counts, unless the
                        // target has the same name. Slots filled by hand are stepped over.
                        for (int k = 0; k < freeCount; k++)
                        {
                            // Moves slotIndex forward to the next empty slot. Slots filled earlier, or
                            // by hand, are skipped.
                            while (slotIndex < 4)
                            {
                                if (string.IsNullOrEmpty(this.mNonPersistenLogicMember.mSourceItem[slotIndex].mOriName))
                                {
                                    break;
                                }
                                slotIndex++;
                            }
                            if (slotIndex >= 4)
                            {
                                break;
                            }
                            // 把魔印放到镶嵌位置
                            this.mNonPersistenLogicMember.mSourceItem[slotIndex].PutPyx(mainPlayerGoodsInfo.mOriName, (k == freeCount - 1) && (this.mNonPersistenLogicMember.mTargetItem.mOriName != mainPlayerGoodsInfo.mOriName));
                            placedAny = true;
                        }
                    }
                    // Once all four slots are full, the walk over the package stops.
                    if (slotIndex >= 4)
                    {
                        break;
                    }
                }
            }
            // Refresh order matters: the logic member first sets the row markers, the target then
            // recomputes the preview from the sources, and the rows are repainted last.
            if (!placedAny)
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100924u, "Code.txt"));
            }
            this.mNonPersistenLogicMember.Refresh();
            this.mNonPersistenLogicMember.mTargetItem.Refresh();
            this.RefreshPackageFromPre();
        }

        /// <summary>
        /// Index 0 means the target, and 1 to 4 map to mSourceItem[index - 1]. The target is
        /// refreshed after a source is removed so that its preview drops that source's exp.
        /// </summary>
        private void OnClickRemove(int index)
        {
            if (index == 0)
            {
                this.mNonPersistenLogicMember.mTargetItem.RemovePyx();
            }
            else if (this.mNonPersistenLogicMember.mSourceItem[index - 1] != null)
            {
                this.mNonPersistenLogicMember.mSourceItem[index - 1].RemovePyx();
                this.mNonPersistenLogicMember.mTargetItem.Refresh();
            }
            this.mNonPersistenLogicMember.Refresh();
            this.RefreshPackageFromPre();
        }
        /// <summary>
        /// Gold is checked against mLostJinBi from the target's last Refresh. The compose is then
        /// refused if the target is empty or no source slot is filled.
        /// </summary>
        private void OnClickPyxCompose(GameObject go)
        {
            
            if (mNonPersistenLogicMember.mTargetItem.mLostJinBi > PlayState.mainPlayer.Attribute.mCurJinBi)
            {
                CommonUtils.JinBiLackMsg(mNonPersistenLogicMember.mTargetItem.mLostJinBi, UI2DBase.DepthLevel.Level_1910);
                return;
            }
            if (string.IsNullOrEmpty(this.mNonPersistenLogicMember.mTargetItem.mOriName))
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100925u, "Code.txt"));
                return;
            }
            int firstFilledSlot = 0;
            while (firstFilledSlot < this.mNonPersistenLogicMember.mSourceItem.Length && string.IsNullOrEmpty(this.mNonPersistenLogicMember.mSourceItem[firstFilledSlot].mOriName))
            {
                firstFilledSlot++;
            }
            if (firstFilledSlot == this.mNonPersistenLogicMember.mSourceItem.Length)
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100926u, "Code.txt"));
                return;
            }
            // Slots with the same name merge into one entry with a count. Example: slots A, B, A
            // and an empty slot give [A:2, B:1].
            MsgMoWenUpgradeByExp msgMoWenUpgradeByExp = new MsgMoWenUpgradeByExp();
            msgMoWenUpgradeByExp.dest_mw_name = this.mNonPersistenLogicMember.mTargetItem.mOriName;
            for (int i = 0; i < this.mNonPersistenLogicMember.mSourceItem.Length; i++)
            {
                if (!string.IsNullOrEmpty(this.mNonPersistenLogicMember.mSourceItem[i].mOriName))
                {
                    int entryIndex = 0;
                    string sourceName= this.mNonPersistenLogicMember.mSourceItem[i].mOriName;
                    for (; entryIndex < msgMoWenUpgradeByExp.src_mw_cnt_list.Count; entryIndex++)
                    {
                        if(msgMoWenUpgradeByExp.src_mw_cnt_list[entryIndex].mw_name == sourceName)
                        {
                            msgMoWenUpgradeByExp.src_mw_cnt_list[entryIndex].mw_cnt++;
                            break;
                        }
                    }
                    if(entryIndex== msgMoWenUpgradeByExp.src_mw_cnt_list.Count)
                    {
                        MsgMoWenUpgradeByExp.MoWenCnt mw = new MsgMoWenUpgradeByExp.MoWenCnt();
                        mw.mw_name = sourceName;
                        mw.mw_cnt = 1;
                        msgMoWenUpgradeByExp.src_mw_cnt_list.Add(mw);
                    }
                }
            }
            // The check runs only while the player variable "PyxComposeUI" is empty. A
            // confirmation is needed when any listed name is missing from the goods list or its
            // owned count is below the listed count.
            bool needsConfirm = false;
            if (string.IsNullOrEmpty(PlayState.mainPlayer.GetPlayerVaris("PyxComposeUI")))
            {
                for (int j = 0; j < msgMoWenUpgradeByExp.src_mw_cnt_list.Count; j++)
                {
                    MainPlayerGoodsInfo mainPlayerGoodsInfo;
                    PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(msgMoWenUpgradeByExp.src_mw_cnt_list[j].mw_name, out mainPlayerGoodsInfo);
                    if (mainPlayerGoodsInfo == null || (long)mainPlayerGoodsInfo.mCount < msgMoWenUpgradeByExp.src_mw_cnt_list[j].mw_cnt)
                    {
                        needsConfirm = true;
                    }
                }
            }
            if (!needsConfirm)
            {
                // The button waits for the server until ServerReturnCompose calls SeverReturn.
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgMoWenUpdate, msgMoWenUpgradeByExp, ENetSession.ENS_C2S);
                go.GetComponent<UIWaitSeverButton>().WaitSever();
                return;
            }
            // Only the confirm callback sends the request, and the other two just hide the box.
            // The fourth flips the state on each call and stores "true" or "", which is the value
            // checked above.
            bool state = false;
            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100034u, "Code.txt"), StrTable.getStr(100927u, "Code.txt"), " ", StrTable.getStr(100928u, "Code.txt"), StrTable.getStr(100096u, "Code.txt"), delegate (UI2DBase self)
            {
                Singleton<MsgBox>.GetSingleton().Hide(self);
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgMoWenUpdate, msgMoWenUpgradeByExp, ENetSession.ENS_C2S);
                go.GetComponent<UIWaitSeverButton>().WaitSever();
            }, delegate (UI2DBase self)
            {
                Singleton<MsgBox>.GetSingleton().Hide(self);
            }, delegate (UI2DBase self)
            {
                Singleton<MsgBox>.GetSingleton().Hide(self);
            }, delegate (UI2DBase self)
            {
                state = !state;
                if (state)
                {
                    PlayState.mainPlayer.SetPlayerVaris("PyxComposeUI", "true");
                }
                else
                {
                    PlayState.mainPlayer.SetPlayerVaris("PyxComposeUI", "");
                }
            }, true, "", false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, StrTable.getStr(100929u, "Code.txt"));
        }

        private void OnClickHelp(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("MagicSeal", "PlayingInstrution");
        }

        /// <summary>
        /// A row that is already placed (mIndex 0 or more) is taken out. For mIndex 0 that means
        /// the target. Otherwise every source slot with the same name is cleared, and the row's
        /// marker is reset to -1.
        /// </summary>
        public void OnClickPackageItem(PyxGoodsInfo goodsInfo)
        {
            if (goodsInfo.mIndex >= 0)
            {
                if (goodsInfo.mIndex == 0)
                {
                    this.mNonPersistenLogicMember.mTargetItem.RemovePyx();
                }
                else
                {
                    for (int i = 0; i < this.mNonPersistenLogicMember.mSourceItem.Length; i++)
                    {
                        if (this.mNonPersistenLogicMember.mSourceItem[i].mOriName == goodsInfo.mOriName)
                        {
                            this.mNonPersistenLogicMember.mSourceItem[i].RemovePyx();
                        }
                    }
                    this.mNonPersistenLogicMember.mTargetItem.Refresh();
                }
                goodsInfo.mIndex = -1;
                this.mNonPersistenLogicMember.Refresh();
                this.RefreshPackageFromPre();
                return;
            }
            bool placedAny = false;
            // With no target, the first click sets the target. It is refused when there is no
            // upgrade property for the next level, which means the item cannot level up.
            if (string.IsNullOrEmpty(this.mNonPersistenLogicMember.mTargetItem.mOriName))
            {
                GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsInfo.mOriName);
                int moYinCat = propertyCfg.mMoYinCfg.limit == 0 ? 1 : 2; ;
                KWPyxUpgradeProperty kWPyxUpgradeProperty = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty(moYinCat, propertyCfg.mMoYinCfg.level + 1);
                if(kWPyxUpgradeProperty == null)
                {
                    Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100922u, "Code.txt"));
                    return;
                }
                this.mNonPersistenLogicMember.mTargetItem.PutPyx(goodsInfo.mOriName);
                placedAny = true;
            }
            else // 有目标魔印
            {
                // 已到顶点
                if (this.mNonPersistenLogicMember.mTargetItem.GetTargetPyxLevel() == Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mMaxLevel)
                {
                    Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100922u, "Code.txt"));
                    return;
                }
                // 镶嵌遍历
                int copiesLeft = goodsInfo.mCount;
                // Fills empty slots in order with up to mCount copies. mCount already excludes the
                // copy split off as the target when the names match. The final copy is marked
                // "last one" unless it shares the target's name.
                for (int i = 0; i < this.mNonPersistenLogicMember.mSourceItem.Length; i++)
                {
                    if (copiesLeft <= 0)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.mNonPersistenLogicMember.mSourceItem[i].mOriName))
                    {
                        this.mNonPersistenLogicMember.mSourceItem[i].PutPyx(goodsInfo.mOriName, (copiesLeft == 1) && (this.mNonPersistenLogicMember.mTargetItem.mOriName != goodsInfo.mOriName));
                        copiesLeft--;
                        placedAny = true;
                    }
                }
                if (placedAny)
                {
                    this.mNonPersistenLogicMember.mTargetItem.Refresh();
                }
            }
            // Prompt 100923 also appears when every slot was already full.
            if (placedAny)
            {
                this.mNonPersistenLogicMember.Refresh();
                this.RefreshPackageFromPre();
            }
            else
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100923u, "Code.txt"));
            }
        }

        /// <summary>
        /// Records which realIndex each row GameObject now shows, so RefreshPackageFromPre can
        /// repaint rows in place. Calls with a realIndex past the end of mOwned are ignored.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            if (this.mNonPersistenLogicMember.mOwned.Count <= -realIndex)
            {
                return;
            }
            if (this.mNonPersistenLogicMember.mWrapMap.ContainsKey(go))
            {
                this.mNonPersistenLogicMember.mWrapMap[go] = realIndex;
            }
            else
            {
                this.mNonPersistenLogicMember.mWrapMap.Add(go, realIndex);
            }
            // The number passed on as the inlaid count depends on the row. The target row (mIndex
            // 0) passes 1, the leftover row sharing the target's name passes the count minus 1,
            // and any other row passes the full count. Example: a name inlaid 3 times that is also
            // the target shows 1 and 2.
            int inlaidCount = this.mNonPersistenLogicMember.mInlayed.ContainsKey(this.mNonPersistenLogicMember.mOwned[-realIndex].mOriName) ? this.mNonPersistenLogicMember.mInlayed[this.mNonPersistenLogicMember.mOwned[-realIndex].mOriName] : 0;
            if (inlaidCount > 0 && this.mNonPersistenLogicMember.mOwned[-realIndex].mIndex == 0)
            {
                this.mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name)].Refresh(this.mNonPersistenLogicMember.mOwned[-realIndex], 1);
            }
            else if (inlaidCount > 0 && this.mNonPersistenLogicMember.mTargetItem.mOriName == this.mNonPersistenLogicMember.mOwned[-realIndex].mOriName)
            {
                this.mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name)].Refresh(this.mNonPersistenLogicMember.mOwned[-realIndex], inlaidCount - 1);
            }
            else
            {
                this.mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name)].Refresh(this.mNonPersistenLogicMember.mOwned[-realIndex], inlaidCount);
            }
        }

        /// <summary>
        /// A gold update repaints the target so the cost label's colour follows the player's gold.
        /// The method returns true in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (this.mState != UIModulesState.open)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_MAINPLAYER_JINBI_UPDATE)
            {
                this.mNonPersistenLogicMember.mTargetItem.Refresh();
            }
            return true;
        }

        /// <summary>
        /// Ignored unless the UI is open. The target takes the returned dst_mw_name, and effects
        /// play on the target and on each filled source slot before every source slot is cleared.
        /// The lists are then rebuilt, the button stops waiting and a sound plays.
        /// </summary>
        public void ServerReturnCompose(MsgPutOnMoWenList info)
        {
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            this.mNonPersistenLogicMember.mTargetItem.PutPyx(info.dst_mw_name);
            this.mNonPersistenLogicMember.mTargetItem.PlayComposeEffect();
            for (int i = 0; i < this.mNonPersistenLogicMember.mSourceItem.Length; i++)
            {
                if (!string.IsNullOrEmpty(this.mNonPersistenLogicMember.mSourceItem[i].mOriName))
                {
                    this.mNonPersistenLogicMember.mSourceItem[i].PlayComposeEffect();
                }
                this.mNonPersistenLogicMember.mSourceItem[i].RemovePyx();
            }
            this.mNonPersistenLogicMember.Refresh();
            this.RefreshPackageFromPre();
            ((Component)this.mUI2DBase.GameObject.transform.FindChild(this.mComposeBtn)).gameObject.GetComponent<UIWaitSeverButton>().SeverReturn();
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_047", UISoundManager.UISoundType._force, 0f);
        }

        /// <summary>
        /// Repaints the visible rows in place through mWrapMap. It falls back to a full
        /// RefreshPackage when there are more rows than owned items, when the list grew while fewer
        /// than 5 rows exist, or when a mapped realIndex is past the end.
        /// </summary>
        private void RefreshPackageFromPre()
        {
            UIWrapContent mWrap = this.mNonPersistenLogicMember.mWrap;
            if (mWrap.gameObject.transform.childCount > this.mNonPersistenLogicMember.mOwned.Count)
            {
                this.RefreshPackage();
                return;
            }
            if (mWrap.gameObject.transform.childCount < this.mNonPersistenLogicMember.mOwned.Count && mWrap.gameObject.transform.childCount < 5)
            {
                this.RefreshPackage();
                return;
            }
            mWrap.minIndex = -this.mNonPersistenLogicMember.mOwned.Count + 1;
            mWrap.maxIndex = 0;
            for (int i = 0; i < mWrap.gameObject.transform.childCount; i++)
            {
                GameObject row = mWrap.gameObject.transform.GetChild(i).gameObject;
                if (this.mNonPersistenLogicMember.mWrapMap.ContainsKey(row))
                {
                    int realIndex = this.mNonPersistenLogicMember.mWrapMap[row];
                    if (-realIndex >= this.mNonPersistenLogicMember.mOwned.Count)
                    {
                        this.RefreshPackage();
                        return;
                    }
                    int inlaidCount = this.mNonPersistenLogicMember.mInlayed.ContainsKey(this.mNonPersistenLogicMember.mOwned[-realIndex].mOriName) ? this.mNonPersistenLogicMember.mInlayed[this.mNonPersistenLogicMember.mOwned[-realIndex].mOriName] : 0;
                    if (inlaidCount > 0 && this.mNonPersistenLogicMember.mOwned[-realIndex].mIndex == 0)
                    {
                        this.mNonPersistenLogicMember.mItems[Convert.ToInt32(row.name)].Refresh(this.mNonPersistenLogicMember.mOwned[-realIndex], 1);
                    }
                    else if (inlaidCount > 0 && this.mNonPersistenLogicMember.mTargetItem.mOriName == this.mNonPersistenLogicMember.mOwned[-realIndex].mOriName)
                    {
                        this.mNonPersistenLogicMember.mItems[Convert.ToInt32(row.name)].Refresh(this.mNonPersistenLogicMember.mOwned[-realIndex], inlaidCount - 1);
                    }
                    else
                    {
                        this.mNonPersistenLogicMember.mItems[Convert.ToInt32(row.name)].Refresh(this.mNonPersistenLogicMember.mOwned[-realIndex], inlaidCount);
                    }
                }
            }
        }

        /// <summary>
        /// The first min(5, Count) rows go under the wrap, and row i shows mOwned[i] to match the
        /// initial realIndex values. The rest are parked under the cache. Resetting the scroll and
        /// invoking SortBasedOnScrollMovement makes the wrap lay out again.
        /// </summary>
        private void RefreshPackage()
        {
            UIWrapContent mWrap = this.mNonPersistenLogicMember.mWrap;
            int shownCount = Mathf.Min(5, this.mNonPersistenLogicMember.mOwned.Count);
            for (int i = 0; i < 5; i++)
            {
                if (i < shownCount)
                {
                    CommonUtils.AddChild(mWrap.gameObject, this.mNonPersistenLogicMember.mItems[i].mRoot);
                    int inlaidCount = this.mNonPersistenLogicMember.mInlayed.ContainsKey(this.mNonPersistenLogicMember.mOwned[i].mOriName) ? this.mNonPersistenLogicMember.mInlayed[this.mNonPersistenLogicMember.mOwned[i].mOriName] : 0;
                    if (inlaidCount > 0 && this.mNonPersistenLogicMember.mOwned[i].mIndex == 0)
                    {
                        this.mNonPersistenLogicMember.mItems[i].Refresh(this.mNonPersistenLogicMember.mOwned[i], 1);
                    }
                    else if (inlaidCount > 0 && this.mNonPersistenLogicMember.mTargetItem.mOriName == this.mNonPersistenLogicMember.mOwned[i].mOriName)
                    {
                        this.mNonPersistenLogicMember.mItems[i].Refresh(this.mNonPersistenLogicMember.mOwned[i], inlaidCount - 1);
                    }
                    else
                    {
                        this.mNonPersistenLogicMember.mItems[i].Refresh(this.mNonPersistenLogicMember.mOwned[i], inlaidCount);
                    }
                }
                else
                {
                    CommonUtils.AddChild(((Component)this.mUI2DBase.GameObject.transform.FindChild(this.mCache)).gameObject, this.mNonPersistenLogicMember.mItems[i].mRoot);
                }
            }

            this.mNonPersistenLogicMember.mScrollView.ResetPosition();
            mWrap.Invoke("SortBasedOnScrollMovement", 0f);
        }

        /// <summary>
        /// Holds all per-open state of the compose screen. It is built in Open and dropped in
        /// Close.
        /// </summary>
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Maps each row GameObject to the realIndex it last showed.
            /// </summary>
            public Dictionary<GameObject, int> mWrapMap;
            /// <summary>
            /// The package rows, rebuilt by Refresh. The mIndex of each entry marks its slot use.
            /// </summary>
            public List<PyxGoodsInfo> mOwned;
            /// <summary>
            /// Item name mapped to the inlaid count across all formations, as returned by PyxInfo.
            /// </summary>
            public Dictionary<string, int> mInlayed;
            public List<PyxComposeUIItem> mItems;
            public UIScrollView mScrollView;
            public UIWrapContent mWrap;
            public PyxComposeTargetItem mTargetItem;
            public PyxComposeSourceItem[] mSourceItem = new PyxComposeSourceItem[4];
            public NonPersistenLogicMember()
            {
                this.mItems = new List<PyxComposeUIItem>();
                this.mWrapMap = new Dictionary<GameObject, int>();
            }

            public void Destroy()
            {
                if (this.mOwned != null)
                {
                    this.mOwned.Clear();
                    this.mOwned = null;
                }
                if (this.mInlayed != null)
                {
                    this.mInlayed.Clear();
                    this.mInlayed = null;
                }
                for (int i = 0; i < this.mItems.Count; i++)
                {
                    this.mItems[i].Destory();
                }
                this.mItems.Clear();
                this.mScrollView = null;
                this.mWrap = null;
                this.mWrapMap.Clear();
                this.mWrapMap = null;
            }

            /// <summary>
            /// Rebuilds mOwned from the items that can be inlaid. When the target's name has 2 or
            /// more copies, a target row with count 1 and mIndex 0 is added, and the remainder row
            /// loses one copy and its exp bar. Example: 3 owned gives rows with counts 1 and 2.
            /// With a single copy, that row itself becomes mIndex 0.
            /// </summary>
            public void Refresh()
            {
                if (this.mOwned != null)
                {
                    this.mOwned.Clear();
                }
                else
                {
                    this.mOwned = new List<PyxGoodsInfo>();
                }
                List<MainPlayerGoodsInfo> curFormationCanInlay = PyxInfo.GetCurFormationCanInlay(eFormationType.FORMATION_TYPE_NONE);
                for (int i = 0; i < curFormationCanInlay.Count; i++)
                {
                    PyxGoodsInfo pyxGoodsInfo = new PyxGoodsInfo(curFormationCanInlay[i]);
                    if (!string.IsNullOrEmpty(this.mTargetItem.mOriName) && curFormationCanInlay[i].mOriName == this.mTargetItem.mOriName)
                    {
                        if (curFormationCanInlay[i].mCount >= 2)
                        {
                            pyxGoodsInfo.mCount--;
                            PyxGoodsInfo targetCopy = new PyxGoodsInfo(curFormationCanInlay[i]);
                            targetCopy.mCount = 1;
                            targetCopy.mIndex = 0;
                            this.mOwned.Add(targetCopy);
                            pyxGoodsInfo.isHasExp = false;
                        }
                        else
                        {
                            pyxGoodsInfo.mIndex = 0;
                        }
                    }
                    // A row not marked as target takes the slot number of the first source slot
                    // that holds the same name.
                    if (pyxGoodsInfo.mIndex < 0)
                    {
                        for (int j = 0; j < this.mSourceItem.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(this.mSourceItem[j].mOriName) && this.mSourceItem[j].mOriName == pyxGoodsInfo.mOriName)
                            {
                                pyxGoodsInfo.mIndex = this.mSourceItem[j].mIndex;
                                break;
                            }
                        }
                    }
                    this.mOwned.Add(pyxGoodsInfo);
                }
                if (this.mInlayed != null)
                {
                    this.mInlayed.Clear();
                }
                this.mInlayed = PyxInfo.GetAllFormationInlayedCount();
                //魔印靠前排序
                this.mOwned.Sort(delegate (PyxGoodsInfo a, PyxGoodsInfo b)
                {
                    // Inlaid names sort first, then higher levels. Next comes the
                    // limit-against-category-count comparison, then lower category. Ties return 0,
                    // and List.Sort is not stable, so tied rows can change order between
                    // refreshes.
                    if (this.mInlayed.ContainsKey(a.mOriName) && !this.mInlayed.ContainsKey(b.mOriName))
                    {
                        return -1;
                    }
                    if (!this.mInlayed.ContainsKey(a.mOriName) && this.mInlayed.ContainsKey(b.mOriName))
                    {
                        return 1;
                    }
                    GoodsPropertyCfg aPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(a.mOriName);
                    GoodsPropertyCfg bPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(b.mOriName);
                    if (aPropertyCfg.mMoYinCfg.level > bPropertyCfg.mMoYinCfg.level)
                    {
                        return -1;
                    }
                    if (aPropertyCfg.mMoYinCfg.level < bPropertyCfg.mMoYinCfg.level)
                    {
                        return 1;
                    }
                    // Category counts are summed over all KengWei entries for FORMATION_TYPE_NONE.
                    // The sums are recomputed on every comparison.
                    int aInlaidOfCategory = 0;
                    foreach (KeyValuePair<eFormationJob, KengWei> current in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                    {
                        aInlaidOfCategory += current.Value.KengWeiInfo.GetPyxInlayNumByType(aPropertyCfg.mMoYinCfg.category, eFormationType.FORMATION_TYPE_NONE);
                    }
                    int bInlaidOfCategory = 0;
                    foreach (KeyValuePair<eFormationJob, KengWei> current2 in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                    {
                        bInlaidOfCategory += current2.Value.KengWeiInfo.GetPyxInlayNumByType(bPropertyCfg.mMoYinCfg.category, eFormationType.FORMATION_TYPE_NONE);
                    }
                    // a sorts first when its limit is above its category count while b's limit is
                    // below b's count, and the reverse case sorts b first. Example: a with limit 2
                    // and count 1 against b with limit 1 and count 3 returns -1. Equal cases fall
                    // through.
                    if (aPropertyCfg.mMoYinCfg.limit > aInlaidOfCategory && bPropertyCfg.mMoYinCfg.limit < bInlaidOfCategory)
                    {
                        return -1;
                    }
                    if (aPropertyCfg.mMoYinCfg.limit < aInlaidOfCategory && bPropertyCfg.mMoYinCfg.limit > bInlaidOfCategory)
                    {
                        return 1;
                    }
                    if (aPropertyCfg.mMoYinCfg.category > bPropertyCfg.mMoYinCfg.category)
                    {
                        return 1;
                    }
                    if (aPropertyCfg.mMoYinCfg.category < bPropertyCfg.mMoYinCfg.category)
                    {
                        return -1;
                    }
                    return 0;
                });
            }
        }
    }
}
