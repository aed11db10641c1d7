/*
 * Shows the first-clear rewards of a ShiLian level and lets the player claim either the free set
 * or the paid set. Open takes a MsgShiLianResult, fills up to four item slots for each reward
 * list, and writes the paid price from the level config. Either claim button sends a
 * get_personal_first_prize request. On a successful reply, OnEvent marks the level as claimed
 * locally and opens PrizeDialog with the chosen list. When that dialog finishes, PrizeDialogFinish
 * closes this panel and hands the result on to ShiLianMainUI. Per-open state lives in
 * NonPersistenLogicMember, which Open creates and Close releases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf ;
using NetProto;

namespace PridaTec
{
    public class ShiLianShouCiJiangLiUI : BaseUI
    {
        /// <summary>
        /// Holds the shown result, the level override and the item info/UI pairs built by Open.
        /// Destory frees them when the panel closes.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public MsgShiLianResult mMsgShiLianResult = null;

            /// <summary>
            /// Stored so the same level id is used for the price lookup in Open and as the level_id
            /// of both claim requests.
            /// </summary>
            public int mSpecialLevelIndex = 0;

            /// <summary>
            /// mItemInfo and mItemUI grow together, one pair for each reward slot that is shown.
            /// </summary>
            public List<AnyItemInfo> mItemInfo = new List<AnyItemInfo>();
            public List<AnyItemUI> mItemUI = new List<AnyItemUI>();

            /// <summary>
            /// Returns each AnyItemInfo to AnyItemInfoManager, destroys each AnyItemUI, then nulls
            /// both lists. The instance is therefore not reused afterwards, and Open always builds
            /// a new one.
            /// </summary>
            public void Destory()
            {
                if (mItemInfo != null)
                {
                    for (int i = 0; i < mItemInfo.Count; ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mItemInfo[i]);
                    }
                    mItemInfo.Clear();
                    mItemInfo = null;
                }

                for (int i = 0; i < mItemUI.Count; ++i)
                {
                    mItemUI[i].Destory();
                }
                mItemUI.Clear();
                mItemUI = null;
            }
        }

        private class PersistenLogicMember
        {
        }

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
		private EventReceiver mEventReceiver = null;

		private string mUIName = "ShiLianShouCiJiangLi";

        /// <summary>
        /// These patterns are formatted with i + 1, so reward index 0 goes to Item1 and index 3 to
        /// Item4.
        /// </summary>
        private string mPuTongJiangLi = "PuTongJiangLi/Item{0}";
        private string mGaoJiJiangLi = "GaoJiJiangLi/Item{0}";
        private string mPuTingLingQuBtn = "PuTongJiangLi/LingQu";
        private string mGaoJiLingQuBtn = "GaoJiJiangLi/LingQu";
        /// <summary>
        /// The price label also stores the price: Open writes mFirstPassCostMoney here, and
        /// GaoJiLingQu reads it back with Convert.ToInt32.
        /// </summary>
        private string mGaoJiLingQuBtnPrice = "GaoJiJiangLi/LingQu/Count";

		void RegistNonPersistenEvent()
		{
			mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
		}

		void UnRegistNonPersistenEvent()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
		}

		void RegistPersistenEvent()
		{

		}

		void UnRegistPersistenEvent()
		{

		}

		public override void Init()
		{
            mPersistenLogicMember = new PersistenLogicMember();
			mEventReceiver = new EventReceiver (OnEvent);

			RegistPersistenEvent ();

			mState = UIModulesState.init;
		}

		public override void UnInit()
		{
			UnRegistPersistenEvent ();

			mEventReceiver = null;

			mState = UIModulesState.unInit;
		}

		/// <summary>
		/// Reads result.pass_status without a check, so callers pass a result whose pass_status is
		/// set.
		/// </summary>
		public void Open(MsgShiLianResult result, int specialLevelIndex = 0)
		{
            // A second Open while the panel is open is ignored, so the first result shown stays
            // until Close.
            if(mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mMsgShiLianResult = result;

            mNonPersistenLogicMember.mSpecialLevelIndex = specialLevelIndex;

            //世界街试炼通关声音
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_007", UISoundManager.UISoundType._force, 0f);

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mPuTingLingQuBtn), 9, PuTongLingQu);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mGaoJiLingQuBtn), 9, GaoJiLingQu);

            // The paid price comes from the claimed level's config: a positive special level index
            // overrides the current challenge level.
            ShiLianLevelCfg levelCfg = Singleton<ShiLianLevelCfgMgr>.GetSingleton().GetShiLianLevelCfg(mNonPersistenLogicMember.mSpecialLevelIndex > 0 ? mNonPersistenLogicMember.mSpecialLevelIndex : ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel);

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mGaoJiLingQuBtnPrice).text = levelCfg.mFirstPassCostMoney.ToString();

            // A null list leaves its slots untouched, and at most four entries are shown. For
            // example, six free awards fill Item1 to Item4, while PrizeDialog later lists all six.
            if (mNonPersistenLogicMember.mMsgShiLianResult.pass_status.personal_first_free_goods_list != null)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mMsgShiLianResult.pass_status.personal_first_free_goods_list.award_list.Count && i < 4; ++i)
                {
                    MsgActGoodsCfg msg = mNonPersistenLogicMember.mMsgShiLianResult.pass_status.personal_first_free_goods_list.award_list[i];

                    AnyItemInfo anyinfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                    anyinfo.FillData((RewardLibrary.AnyItemType)msg.type, msg.name, msg.count);
                    anyinfo.mDefaultOnPressEnable = true;

                    AnyItemUI itemUI = new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase, string.Format(mPuTongJiangLi, i + 1)), anyinfo);
                    // Only the slots filled from the list are activated here.
                    itemUI.mRoot.SetActive(true);

                    mNonPersistenLogicMember.mItemUI.Add(itemUI);
                    mNonPersistenLogicMember.mItemInfo.Add(anyinfo);
                }
            }

            // The paid list uses the same layout, targeting the GaoJiJiangLi slots.
            if (mNonPersistenLogicMember.mMsgShiLianResult.pass_status.personal_first_non_free_goods_list != null)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mMsgShiLianResult.pass_status.personal_first_non_free_goods_list.award_list.Count && i < 4; ++i)
                {
                    MsgActGoodsCfg msg = mNonPersistenLogicMember.mMsgShiLianResult.pass_status.personal_first_non_free_goods_list.award_list[i];

                    AnyItemInfo anyinfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                    anyinfo.FillData((RewardLibrary.AnyItemType)msg.type, msg.name, msg.count);
                    anyinfo.mDefaultOnPressEnable = true;

                    AnyItemUI itemUI = new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase, string.Format(mGaoJiJiangLi, i + 1)), anyinfo);
                    itemUI.mRoot.SetActive(true);

                    mNonPersistenLogicMember.mItemUI.Add(itemUI);
                    mNonPersistenLogicMember.mItemInfo.Add(anyinfo);
                }
            }

            // The UI is fully built before it is shown and before events are registered.
            mUI2DBase.Show();

            mState = UIModulesState.open;

			RegistNonPersistenEvent ();

            OpenPost();
		}

		public override void Close()
        {
            // Close does nothing unless the panel is open, so a repeated call returns without
            // effect.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost();
            }
        }

        private bool OnEvent(Event evt)
        {
			EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_Battle_ActProto:
                    {
                        NetProto.MsgActProtos info = evt.GetParam("info") as NetProto.MsgActProtos;
                        if (info.act_type == eActType.AT_SHI_LIAN)
                        {
                            // Other replies, such as a failed claim or a different sub-message,
                            // are ignored and the panel stays open.
                            if (info.shi_lian.get_personal_first_prize != null && info.shi_lian.get_personal_first_prize.is_success)
                            {
                                //个人第一次已经通关，更新状态
                                if (PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count > info.shi_lian.level_id - 1)
                                {
                                    // level_id is 1-based here: level 3 maps to level_data[2], and
                                    // the surrounding Count check allows the write only when that
                                    // index exists. Clearing pass_status records locally that the
                                    // first-clear prize has been taken.
                                    PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data[info.shi_lian.level_id - 1].pass_status = null;
                                }

                                // The reply's is_use_free flag picks which list is awarded. A null
                                // list yields an empty prize list, so PrizeDialog still opens with
                                // no items.
                                var goodsList = info.shi_lian.get_personal_first_prize.is_use_free ? mNonPersistenLogicMember.mMsgShiLianResult.pass_status.personal_first_free_goods_list : mNonPersistenLogicMember.mMsgShiLianResult.pass_status.personal_first_non_free_goods_list;
                                List<MsgActGoodsCfg> awardList = goodsList != null ? goodsList.award_list : new List<MsgActGoodsCfg>();

                                List<PrizeDialog.PrizeItemInfo> prizeItemInfoList = new List<PrizeDialog.PrizeItemInfo>();

                                // Unlike the four-slot display in Open, every award in the list is
                                // passed to PrizeDialog.
                                for (int i = 0; i < awardList.Count; ++i)
                                {
                                    MsgActGoodsCfg msg = awardList[i];
                                    PrizeDialog.PrizeItemInfo part = new PrizeDialog.PrizeItemInfo();
                                    part.mType = (RewardLibrary.AnyItemType)msg.type;
                                    part.mNum = msg.count;
                                    part.mID = msg.name;

                                    prizeItemInfoList.Add(part);
                                }

                                // PrizeDialogFinish is the dialog's finish callback, and this
                                // panel stays open beneath it until then.
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(prizeItemInfoList, PrizeDialogFinish);
                            }
                        }
                    }
                    break;
            }
            return false;
        }

		public override void Update(float deltaTime)
		{

		}

        /// <summary>
        /// The free claim sends is_use_free true with the same level id that Open used for the
        /// price, and it does no balance check.
        /// </summary>
        private void PuTongLingQu(GameObject obj)
        {
            MsgActProtos info = new MsgActProtos();
            info.act_type = eActType.AT_SHI_LIAN;

            info.shi_lian = new MsgShiLianClientProto();
            info.shi_lian.level_id = mNonPersistenLogicMember.mSpecialLevelIndex > 0 ? mNonPersistenLogicMember.mSpecialLevelIndex : ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel;

            info.shi_lian.get_personal_first_prize = new MsgShiLianGetPersonalFirstPrize();
            info.shi_lian.get_personal_first_prize.is_use_free = true;

            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, info);
        }

        /// <summary>
        /// The price comes from the label. Take need 100: with mCurRMB 60 and GetAllRMB 150, the
        /// first branch runs and either shows the confirmation box with a shortfall of 40 or, if
        /// CurUsRDTips is off, sends at once. With GetAllRMB 80, only a short prompt is posted and
        /// nothing is sent. With mCurRMB 120, the request is sent directly.
        /// </summary>
        private void GaoJiLingQu(GameObject obj)
        {
            int needRMB = Convert.ToInt32(CommonUtils.GetComponent<UILabel>(mUI2DBase, mGaoJiLingQuBtnPrice).text);

            if (PlayState.mainPlayer.Attribute.mCurRMB < needRMB && PlayState.mainPlayer.Attribute.GetAllRMB() >= needRMB)
            {
                if (PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                {
                    // Of the four callbacks, the first and third only hide the box. The second
                    // sends the paid claim and then hides the box. The fourth flips CurUsRDTips,
                    // so switching it off makes later shortfalls skip this box and send directly.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026),
                        needRMB, needRMB - PlayState.mainPlayer.Attribute.mCurRMB,
                        StrTable.getStr(100096), StrTable.getStr(100176),
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            _GaoJiLingQu();
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                        },
                        true, null, true, UI2DBase.DepthLevel.Level_5000);
                }
                else
                {
                    _GaoJiLingQu();
                }
            }
            else if (PlayState.mainPlayer.Attribute.GetAllRMB() < needRMB)
            {
                Event promptEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                promptEvent.AddParam("MSG", StrTable.getStr(100455));
                Singleton<EventManager>.GetSingleton().PostEvent(promptEvent);
            }
            else
            {
                _GaoJiLingQu();
            }
        }

        /// <summary>
        /// Identical to the free claim except that is_use_free is false. Its reply goes through
        /// OnEvent in the same way.
        /// </summary>
        private void _GaoJiLingQu()
        {
            MsgActProtos info = new MsgActProtos();
            info.act_type = eActType.AT_SHI_LIAN;

            info.shi_lian = new MsgShiLianClientProto();
            info.shi_lian.level_id = mNonPersistenLogicMember.mSpecialLevelIndex > 0 ? mNonPersistenLogicMember.mSpecialLevelIndex : ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel;

            info.shi_lian.get_personal_first_prize = new MsgShiLianGetPersonalFirstPrize();
            info.shi_lian.get_personal_first_prize.is_use_free = false;

            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, info);
        }

        /// <summary>
        /// The result is captured before Close because Close drops mNonPersistenLogicMember.
        /// is_personal_first is then cleared, and the result goes to ShiLianMainUI.HandleAwardsUI
        /// only when the main UI is not open.
        /// </summary>
        private void PrizeDialogFinish()
        {
            MsgShiLianResult result = mNonPersistenLogicMember.mMsgShiLianResult;
            Close();

            result.pass_status.is_personal_first = false;
            if (ShiLianMainUI.Instance().mState != UIModulesState.open)
            {
                ShiLianMainUI.HandleAwardsUI(result);
            }
        }
    }
}
