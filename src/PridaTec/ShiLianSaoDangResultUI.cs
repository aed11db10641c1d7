/*
 * Shows a MsgShiLianSaoDang result: the jin_bi amount as text, and its goods as AnyItemInfo
 * entries played out by an ItemListSubUI. Open creates one AnyItemInfo per award, and Destory
 * returns each one to AnyItemInfoManager on Close. Update is registered only while the window is
 * open and forwards elapsed time to the item list. The Ok button advances the list, or closes the
 * window once the list reports it has finished.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class ShiLianSaoDangResultUI : BaseUI
    {
        private string mUIName = "ShiLiangSaoDangJieGuo";
        private string mEffect = "Effect";
        private string mJinBi = "JinBi";
        private string mContentRoot = "Table";
        private string mBtn = "Ok";
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        private class NonPersistenLogicMember
        {
            public List<AnyItemInfo> mDropItemInfo = new List<AnyItemInfo>();
            public NGUIParticle mParticle;
            public ItemListSubUI mItemList;

            /// <summary>
            /// Returns every AnyItemInfo to its manager. Any live Effect particle goes back to
            /// ParticlePoolManager before it is unmatched, and then the item list is destroyed.
            /// </summary>
            public void Destory()
            {
                for (int i = 0; i < mDropItemInfo.Count; ++i)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mDropItemInfo[i]);
                }
                mDropItemInfo.Clear();
                mDropItemInfo = null;
                if (mParticle.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticle.mInstance, false);
                    mParticle.UnHandleMatche();
                }
                if (mItemList != null)
                {
                    mItemList.Destory();
                    mItemList = null;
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

        }

        private void UnRegistNonPersistenEvent()
        {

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
        /// Ignored while already open, so a second result can't replace the one on screen.
        /// </summary>
        public void Open(NetProto.MsgShiLianSaoDang result)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_007", UISoundManager.UISoundType._force);

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mBtn), 9, new UIEventListener.VoidDelegate[] { ConfirmOnClick }, null, null, false);

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJinBi).text = result.jin_bi.ToString();

            // Effect is found as a direct child of the UI root with FindChild, not through a
            // CommonUtils path.
            mNonPersistenLogicMember.mParticle = mUI2DBase.GameObject.transform.FindChild(mEffect).gameObject.GetComponent<NGUIParticle>();

            // With no goods, the list is built from an empty array and only jin_bi is shown.
            if (result.goods != null)
            {
                for (int i = 0; i < result.goods.award_list.Count; ++i)
                {
                    NetProto.MsgActGoodsCfg cfg = result.goods.award_list[i];
                    AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                    anyItemInfo.FillData((RewardLibrary.AnyItemType)cfg.type, cfg.name, cfg.count);
                    anyItemInfo.mDefaultOnPressEnable = true;
                    mNonPersistenLogicMember.mDropItemInfo.Add(anyItemInfo);
                }
            }

            // Each time ItemListSubUI invokes this callback, the sound plays again and Effect
            // switches to a fresh pooled loop particle. The previous instance is returned to the
            // pool first, so only one is held at a time.
            mNonPersistenLogicMember.mItemList = new ItemListSubUI(this, mUI2DBase.GameObject.transform.FindChild(mContentRoot).gameObject, mNonPersistenLogicMember.mDropItemInfo.ToArray(), () =>
                {
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_007", UISoundManager.UISoundType._force);
                    if (mNonPersistenLogicMember.mParticle.mInstance != null)
                    {
                        Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mParticle.mInstance, false);
                        mNonPersistenLogicMember.mParticle.UnHandleMatche();
                    }
                    mNonPersistenLogicMember.mParticle.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_huodewuping_loop_tongyong", false, 0, false).ParticleGO, false);
                }, false);

            mUI2DBase.Show("");

            mState = UIModulesState.open;
            // Close unregisters Update before setting the member to null, because Update reads
            // mNonPersistenLogicMember.mItemList.
            RegistUpdate();
            RegistNonPersistenEvent();
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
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
            return false;
        }

        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.mItemList.Update(deltaTime);
        }

        /// <summary>
        /// Presses advance the list with ChangeLineIfCan; only once IsPlayFinish reports true does
        /// a press close the window.
        /// </summary>
        private void ConfirmOnClick(GameObject obj)
        {
            if (mNonPersistenLogicMember.mItemList.IsPlayFinish())
            {
                Close();
            }
            else
            {
                mNonPersistenLogicMember.mItemList.ChangeLineIfCan();
            }
        }
    }
}
