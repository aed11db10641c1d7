/*
 * Shows a dialog listing drawn prizes and reveals them one by one with a particle effect and a
 * fade. Open builds the 2D UI, hides every other UI, binds the close and again buttons and calls
 * Refresh. Refresh fills the cost label and builds one item per prize, then registers Update.
 * Update reveals one more item each time about 0.07 s has built up, and stops itself after the
 * last one. Close undoes all of this in reverse and releases the per-open state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class DrawPrizeDialog : BaseUI
    {
        string mUIName = "DrawPrizeDialog";
        /// <summary>
        /// Child paths under the created UI, looked up with FindChild each time they are used; the
        /// node at mTable must carry the UITable that lays out the prize items.
        /// </summary>
        string mTable = "Scroll/Table";
        string mCost = "Cost";
        string mAgainButton = "AgainButton";
        /// <summary>
        /// Per-open state, created in Open and destroyed and nulled in Close, so it is null
        /// whenever the dialog is not open.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Prefab name that Refresh loads once and instantiates for each prize.
        /// </summary>
        string mItemName = "PrizeItem";

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open(DrawPrizeDialogType prizeType, List<RewardLibrary.RewardInfo> prizes, UIEventListener.VoidDelegate againDelegate)
        {
            // A second Open while already open is ignored, so the new prizes and againDelegate are
            // dropped.
            if (mState == UIModulesState.open)
            {
                return;
            }

            // The UI must exist before anything below can look up its children.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500,
                                               UI2DBase.IntractiveWhitSceneType.Default);

            // prizeType is stored before Refresh and the TopUI check, because both branch on it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.prizeType = prizeType;
            mNonPersistenLogicMember.againDelegate = againDelegate;

            // Both handlers are assigned, not added, so any earlier onClick handler on these
            // objects is replaced.
            UIEventListener.Get(mUI2DBase.FindChild("Close").gameObject).onClick = new UIEventListener.VoidDelegate(OnClickClose);
            UIEventListener.Get(mUI2DBase.FindChild(mAgainButton).gameObject).onClick = new UIEventListener.VoidDelegate(OnClickAgain);

            mUI2DBase.Show("");
            mState = UIModulesState.open;
            // Hides every other 2D UI except this one; Close undoes it with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });

            Refresh(prizes);

            // Only these two types register a back event and a money bar on TopUI; Close checks
            // the same two types to unregister, so prizeType must not change while the dialog is
            // open.
            if (mNonPersistenLogicMember.prizeType == DrawPrizeDialogType.MoLiJinCui ||
                mNonPersistenLogicMember.prizeType == DrawPrizeDialogType.PyxSmeltTen)
            {
                TopUI module = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();

                module.RegisterBackEvent(new UIEventListener.VoidDelegate(OnClickClose),
                          StrTable.getStr(100507, "Code.txt"), new List<PublicEnum.MoneyType>()
                                               {
                                                   PublicEnum.MoneyType.MT_MLJC,
                                                   PublicEnum.MoneyType.MT_RedDiamond,
                                                   PublicEnum.MoneyType.MT_BlueDiamond,
                                                   PublicEnum.MoneyType.MT_JinBi
                                               });
            }
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // This check must run before the per-open state is destroyed and nulled below.
                if (mNonPersistenLogicMember.prizeType == DrawPrizeDialogType.MoLiJinCui ||
                    mNonPersistenLogicMember.prizeType == DrawPrizeDialogType.PyxSmeltTen)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                }

                // Stops the reveal if Close comes before Update has shown every item.
                UnRegistUpdate();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        void OnClickAgain(GameObject go)
        {
            // The dialog stays open; what "again" does is left to the caller's delegate, which
            // gets the button's object.
            mNonPersistenLogicMember.againDelegate(go);
        }

        /// <summary>
        /// Sets the icon, the again label and the cost for the draw type, then builds the prize
        /// items and starts the reveal. Other types keep the prefab's own icon, label and cost
        /// text.
        /// </summary>
        void Refresh(List<RewardLibrary.RewardInfo> prizes)
        {
            //根据来源切换 
            if (mNonPersistenLogicMember.prizeType == DrawPrizeDialogType.MoLiJinCui ||
                mNonPersistenLogicMember.prizeType == DrawPrizeDialogType.PyxSmeltTen)
            {
                // Sets the icon shown beside the cost.
                CommonUtils.SetIcon(mUI2DBase.FindChild("Icon").gameObject.GetComponent<UISprite>(), "JiChuTuBiao3", "MW_mocheng");
            }
            if (mNonPersistenLogicMember.prizeType == DrawPrizeDialogType.MoLiJinCui)
            {
                mUI2DBase.FindChild(mAgainButton).FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100508, "Code.txt");
                // If the player has fewer of this currency than one draw costs, the cost is shown
                // with an NGUI colour tag in front; otherwise it is shown as a plain number.
                if (PlayState.mainPlayer.Attribute.mMoLiJinCui < Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui)
                {
                    mUI2DBase.FindChild(mCost).gameObject.GetComponent<UILabel>().text = string.Format("[FF0000]{0}",
                        Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui);
                }
                else
                {
                    mUI2DBase.FindChild(mCost).gameObject.GetComponent<UILabel>().text =
                        System.Convert.ToString(Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui);
                }
            }
            else if (mNonPersistenLogicMember.prizeType == DrawPrizeDialogType.PyxSmeltTen)
            {
                mUI2DBase.FindChild(mAgainButton).FindChild("Label").gameObject.GetComponent<UILabel>().text =
                    string.Format(StrTable.getStr(100509, "Code.txt"), Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt);

                // The cost here is the single cost times mPyxSmeltMultiCnt; for example a cost of
                // 20 and a count of 10 gives 200, and a player holding 150 sees the tagged "200".
                if (PlayState.mainPlayer.Attribute.mMoLiJinCui < Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui *
                                                                 Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt)
                {
                    mUI2DBase.FindChild(mCost).gameObject.GetComponent<UILabel>().text =
                        string.Format("[FF0000]{0}", Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui *
                                                     Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt);
                }
                else
                {
                    mUI2DBase.FindChild(mCost).gameObject.GetComponent<UILabel>().text =
                        System.Convert.ToString(Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui *
                                                       Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt);
                }
            }

            // Both arrays are sized to the prize count; with an empty list, Update finds curIndex
            // 0 not below length 0 and unregisters on its first call.
            mNonPersistenLogicMember.mItemInfo = new AnyItemInfo[prizes.Count];
            mNonPersistenLogicMember.mItem = new AnyItemUI[prizes.Count];

            GameObject orign = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemName);
            GameObject parent = mUI2DBase.FindChild(mTable).gameObject;

            for (int i = 0; i < prizes.Count; ++i)
            {
                // Item infos come from AnyItemInfoManager and are handed back through
                // DeleteAnyItemInfo in Destory.
                AnyItemInfo itemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                RewardLibrary.RewardInfo info = prizes[i];
                itemInfo.FillData(info.mType, info.mID, info.mNum);
                mNonPersistenLogicMember.mItemInfo[i] = itemInfo;
                GameObject go = GameObject.Instantiate(orign) as GameObject;
                mNonPersistenLogicMember.mItem[i] = new AnyItemUI(this, go, itemInfo);
                CommonUtils.AddChild(parent, go);
            }

            // Asks the UITable to lay out the newly added children.
            parent.GetComponent<UITable>().repositionNow = true;

            RegistUpdate();

            // Restarts the reveal from the first item with no time built up.
            mNonPersistenLogicMember.updateTime = 0.0f;
            mNonPersistenLogicMember.curIndex = 0;
        }

        public override void Update(float deltaTime)
        {
            // Once every item has been revealed, Update takes itself off the update list.
            if (mNonPersistenLogicMember.curIndex >= mNonPersistenLogicMember.mItem.Length)
            {
                UnRegistUpdate();
                return;
            }

            mNonPersistenLogicMember.updateTime += deltaTime;

            // The timer is reset to zero rather than reduced by 0.07, so time left over is
            // dropped; at 0.016 s a frame, an item appears every fifth frame (0.08 s), and 10
            // prizes take about 0.8 s.
            if (mNonPersistenLogicMember.updateTime >= 0.07f)
            {
                mNonPersistenLogicMember.updateTime = 0.0f;
                // Items of Golden mPinZhi get a different particle effect from all others.
                if (mNonPersistenLogicMember.mItemInfo[mNonPersistenLogicMember.curIndex].mPinZhi == NetProto.PinZhi.Golden)
                {
                    mNonPersistenLogicMember.mItem[mNonPersistenLogicMember.curIndex].mRoot
                                            .transform.FindChild("Effect")
                                            .GetComponent<NGUIParticle>()
                                            .HandleCreate("eff_ui_hx_wuping_jinse_02");
                }
                else
                {
                    mNonPersistenLogicMember.mItem[mNonPersistenLogicMember.curIndex].mRoot
                        .transform.FindChild("Effect")
                        .GetComponent<NGUIParticle>()
                        .HandleCreate("eff_ui_hx_wuping_jinse");
                }
                // Turning on the item's TweenAlpha plays its fade-in.
                mNonPersistenLogicMember.mItem[mNonPersistenLogicMember.curIndex].mRoot.GetComponent<TweenAlpha>().enabled = true;
                mNonPersistenLogicMember.curIndex++;
            }
        }

        /// <summary>
        /// Holds everything that lives only while the dialog is open: the draw type, the again
        /// callback, the prize items and the reveal's timer and index.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// DialogTypeCount matches none of the types tested, so none of the type-specific
            /// branches run until Open sets the real type.
            /// </summary>
            public DrawPrizeDialogType prizeType = DrawPrizeDialogType.DialogTypeCount;
            public AnyItemInfo[] mItemInfo = null;
            public AnyItemUI[] mItem = null;
            public UIEventListener.VoidDelegate againDelegate;
            public float updateTime;
            public int curIndex;

            /// <summary>
            /// Destroys the item UIs, then hands each item info back to AnyItemInfoManager; both
            /// arrays end up null.
            /// </summary>
            public void Destory()
            {
                if (mItem != null)
                {
                    for (int i = 0; i < mItem.Length; ++i)
                    {
                        mItem[i].Destory();
                    }
                    System.Array.Clear(mItem, 0, mItem.Length);
                    mItem = null;
                }

                for (int i = 0; i < mItemInfo.Length; ++i)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mItemInfo[i]);
                }
                mItemInfo = null;
            }
        }
    }
}
