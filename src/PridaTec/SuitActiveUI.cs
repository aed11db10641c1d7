/*
 * Shows a popup when an equipment suit is activated. Open builds the 2D panel, binds its OK button
 * to Close, and fills it through RefreshUI from the main player's equipment for one formation
 * slot. RefreshUI lays qualifying equipment icons into up to six item slots and writes the suit's
 * name and attribute text for the given quality. Open and Close are paired through mState, so an
 * Open while the panel is shown does nothing, and Close does nothing unless the panel is open.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    //装备套装激活提示界面
    class SuitActiveUI : BaseUI
    {
        #region Module members defines

        /// <summary>
        /// Holds per-opening state. It is created in each Open and dropped in Close, and carries no
        /// data.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
            }
        }

        #endregion

        #region Module methods defines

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

            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistUpdate();
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        public void Open(int kengweiindex,int pinzhi,int suitnum)
        {
            // Stops a second panel being built over the one already shown.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;

            RegistNonPersistenEvent();
            mUI2DBase.Show("");

            // The OK button at Btn_Ok is routed through the button delay manager to CloseClick,
            // which closes the popup.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, btm).gameObject, 0, new UIEventListener.VoidDelegate[] { CloseClick });
            RefreshUI(kengweiindex, pinzhi, suitnum);
        }

        /// <summary>
        /// kengweiindex is cast to eFormationJob to pick the formation slot. pinzhi is the quality
        /// the suit needs, and suitnum indexes the suit entry inside that quality's config.
        /// </summary>
        private void  RefreshUI(int kengweiindex, int pinzhi, int suitnum)
        {
            // Hides all six slots, Item0 to Item5, first, so only the slots filled below end up
            // visible.
            for (int i = 0; i < 6;i++ )
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, item + i.ToString()).gameObject.SetActive(false);
            }
            // j counts the equipment shown so far and picks the next free slot, so qualifying
            // items pack into Item0, Item1 and on with no gaps. For example, if only the 1st and
            // 4th equipment qualify, they fill Item0 and Item1.
            Int32 j = 0;
            KengWeiInfo mdata = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiindex);
            for (int i = 0; i < mdata.Equipments.Length; i++)
            {
                // An equipment qualifies when its own quality is at least the required one.
                if ((int)mdata.Equipments[i].pinzhi >= pinzhi)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, item + j.ToString()).gameObject.SetActive(true);
                    AnyItemInfo _AnyItemInfo = new AnyItemInfo();
                    _AnyItemInfo.mID = mdata.Equipments[i].id;
                    // The item is shown at the required quality, not at the equipment's own
                    // quality.
                    _AnyItemInfo.mPinZhi = (PinZhi)pinzhi;
                      _AnyItemInfo.mDefaultOnPressEnable = false;
                      _AnyItemInfo.Icon[0] = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(mdata.Equipments[i].id).tuji;
                      _AnyItemInfo.Icon[1] = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(mdata.Equipments[i].id).tubiao;
                    new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, item + j.ToString()).gameObject, _AnyItemInfo);
                    j++;
                }
            }

            // The level shown is one below the quality value: pinzhi 3 gives "(LV.2):".
            String tip = String.Format("(LV.{0}):",pinzhi - 1);
            // The first entry of suit[suitnum] gives the name text, with the level tip appended.
            // The second entry is the attribute text, which is coloured by pinzhi.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, name).GetComponent<UILabel>().text = Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(pinzhi).suit[suitnum][0] + tip;
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, value).GetComponent<UILabel>().text = CommonUtils.TianFuTextColor(Singleton<EquipmentSuitMgr>.GetSingleton().GetEquipmentSuitInfo(pinzhi).suit[suitnum][1], (uint)pinzhi);
        }

        private void CloseClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Tears down in reverse of Open: events, then per-opening state, then the panel itself. It
        /// leaves the state at close, so a later Open rebuilds everything.
        /// </summary>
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
            }
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        #endregion

        #region Module memers

        /// <summary>
        /// This field is static, so every instance of this class shares the one per-opening object.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;

        private string mUIName = "SuitActiveUI ";

        #region item
        private string item = "Item";
        private string btm = "Btn_Ok";
        private string name = "AttriTishi/Attriname";
        private string value = "AttriTishi/suitAttri";
        #endregion

        #endregion
    }
}
