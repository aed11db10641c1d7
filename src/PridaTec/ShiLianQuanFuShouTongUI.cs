/*
 * Shows the BaoXiang model for a MsgShiLianResult, then lists the result's
 * pass_status.server_first_goods_list in PrizeDialog. Open builds a 3D dynamic model and matches
 * it into an NGUIParticle. Clicking the collider plays the model's Born skill.
 * EN_MOVIE_SkillEND_CMD is registered only while the window is open. Its handler waits for Born to
 * end on that same model and then opens PrizeDialog. PrizeDialogFinish closes this window and
 * passes the result on to ShiLianMainUI.HandleAwardsUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class ShiLianQuanFuShouTongUI : BaseUI
    {
        private string mUIName = "ShiLianQuanFuShouTong";
        private string mBaoXiangCollider = "BaoXiangCollider";
        private string mBaoXiangParticle = "BaoXiang";
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        private class NonPersistenLogicMember
        {
            public NGUIParticle mGoBaoXiang;
            public FxDynamicModel m3DFxDynamicModel;
            public NetProto.MsgShiLianResult mMsgShiLianResult;

            /// <summary>
            /// Undoes the particle's match first. Then it unlinks the model from that particle,
            /// detaches its GameObject from any parent, and removes it from FxDyanmcModelManager by
            /// mID. Each step is skipped when its member is already null.
            /// </summary>
            public void Destory()
            {
                if (mGoBaoXiang != null)
                {
                    mGoBaoXiang.UnHandleMatche();
                    mGoBaoXiang = null;
                }

                if (m3DFxDynamicModel != null)
                {
                    m3DFxDynamicModel.mNGUIParticleParent = null;
                    if (m3DFxDynamicModel.mGameObject != null && m3DFxDynamicModel.mGameObject.transform.parent != null)
                    {
                        m3DFxDynamicModel.mGameObject.transform.parent = null;
                    }
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(m3DFxDynamicModel.mID);
                    m3DFxDynamicModel = null;
                }
            }
        }

        private class PersistenLogicMember
        {
            public PersistenLogicMember()
            {

            }
        }

        private void RegistNonPersistenEvent()
        {
            // Registered in Open and removed in Close, so OnEvent runs only while
            // mNonPersistenLogicMember exists.
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Ignored while already open; otherwise the given result is kept until PrizeDialogFinish
        /// reads it.
        /// </summary>
        public void Open(NetProto.MsgShiLianResult result)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mMsgShiLianResult = result;

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_007", UISoundManager.UISoundType._force);

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mBaoXiangCollider), 0, new UIEventListener.VoidDelegate[] { BaoXiangCollider }, null, null, false);

            mNonPersistenLogicMember.mGoBaoXiang = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mBaoXiangParticle);
            // The match position, rotation and scale set on the model are written again to the
            // particle's mInstance transform after HandleMatche, so both carry the same values.
            mNonPersistenLogicMember.m3DFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, "Baoxiang_CQ", Vector3.zero, Quaternion.identity, Vector3.one, "");
            mNonPersistenLogicMember.m3DFxDynamicModel.mIsUIDynamicModel = true;
            mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleParent = mNonPersistenLogicMember.mGoBaoXiang;
            mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchPos = new Vector3(0f, -155.2f, 1000f);
            mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchRot = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            mNonPersistenLogicMember.m3DFxDynamicModel.mNGUIParticleMatchScale = new Vector3(159.3168f, 159.3168f, 159.3168f);
            mNonPersistenLogicMember.mGoBaoXiang.HandleMatche(mNonPersistenLogicMember.m3DFxDynamicModel.GetGameObject(), false);
            mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localPosition = new Vector3(0f, -155.2f, 1000f);
            mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localScale = new Vector3(159.3168f, 159.3168f, 159.3168f);

            mUI2DBase.Show("");

            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();

            if (name == EEventName.EN_MOVIE_SkillEND_CMD)
            {
                if (mNonPersistenLogicMember.m3DFxDynamicModel != null)
                {
                    FxDynamicModel fxDynamicModel = evt.GetParam("dynamicModel") as FxDynamicModel;
                    // Skill-end events from other models, or for other skills, are ignored. Only
                    // the end of Born on this window's own model opens the prize list.
                    if (fxDynamicModel.mID == mNonPersistenLogicMember.m3DFxDynamicModel.mID
                        && evt.GetParam("SkillName").Equals("Born"))
                    {
                        List<PrizeDialog.PrizeItemInfo> mAwardPrizeItems = new List<PrizeDialog.PrizeItemInfo>();
                        // A null goods list still opens PrizeDialog, with an empty list.
                        if (mNonPersistenLogicMember.mMsgShiLianResult.pass_status.server_first_goods_list != null)
                        {
                            for (int i = 0; i < mNonPersistenLogicMember.mMsgShiLianResult.pass_status.server_first_goods_list.award_list.Count; ++i)
                            {
                                NetProto.MsgActGoodsCfg cfg = mNonPersistenLogicMember.mMsgShiLianResult.pass_status.server_first_goods_list.award_list[i];
                                PrizeDialog.PrizeItemInfo awardPrizeItem = new PrizeDialog.PrizeItemInfo();
                                // Each server entry becomes a PrizeItemInfo: type is cast to
                                // AnyItemType, count goes to mNum, and name is used as the item
                                // id.
                                awardPrizeItem.mType = (RewardLibrary.AnyItemType)cfg.type;
                                awardPrizeItem.mNum = cfg.count;
                                awardPrizeItem.mID = cfg.name;
                                mAwardPrizeItems.Add(awardPrizeItem);
                            }
                        }
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(mAwardPrizeItems, PrizeDialogFinish);
                    }
                }
            }

            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Hiding the collider after the first click stops Born from being started twice on the
        /// model.
        /// </summary>
        private void BaoXiangCollider(GameObject obj)
        {
            FxSkillManager.Instance().PlaySkillForMovie("Born", 1, SkillPhaseType.perform, mNonPersistenLogicMember.m3DFxDynamicModel);
            CommonUtils.GetGameObject(mUI2DBase, mBaoXiangCollider).SetActive(false);
        }

        /// <summary>
        /// The result is copied to a local first because Close sets mNonPersistenLogicMember to
        /// null. is_server_first is cleared on it before HandleAwardsUI receives it.
        /// </summary>
        private void PrizeDialogFinish()
        {
            NetProto.MsgShiLianResult result = mNonPersistenLogicMember.mMsgShiLianResult;
            Close();

            result.pass_status.is_server_first = false;
            ShiLianMainUI.HandleAwardsUI(result);
        }
    }
}
