/*
 * Shows a result panel with two items side by side and one attribute line: the configuration entry
 * for the static BeforeID on the left, and the equipment now held in one of the player's slots on
 * the right. The static KengweiIndex and EquipmentIndex pick that slot. Init must run before Open,
 * because Open registers the EN_EAT_SUIT listener on the receiver that Init creates. While the
 * panel is open, that event stores new slot indices and sets SuitActive. Clicking Btn_Ok runs
 * CloseClick, which closes the panel and then, if SuitActive is set, opens at most one
 * SuitActiveUI for the highest suit threshold not yet flagged.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    class JuexingSucceedUI : BaseUI
    {
        /// <summary>
        /// Child paths under the created UI's root, resolved in Open; each must match the hierarchy
        /// of the prefab named by mUIName.
        /// </summary>
        private string beforeitem = "BeforItem";
        private string curitem = "CurItem";
        private string attriname = "Attri/Attname";
        private string attrivalue = "Attri/Attvalue";
        private string beforeitemname = "BeforItem/Name";
        private string curitemname = "CurItem/Name";
        private string btm = "Btn_Ok";

        private string mUIName = "JuexingSucceedUI";
        /// <summary>
        /// Static, so every instance shares it; Open replaces it and Close destroys and nulls it.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        /// <summary>
        /// RefreshUI looks this ID up when Open runs, so callers must set it before opening.
        /// </summary>
        public static string BeforeID = "";

        /// <summary>
        /// Five display strings, indexed by the attribute number from GetUpgrade minus one.
        /// </summary>
        private string[] AttriName = { StrTable.getStr(100510), StrTable.getStr(100511), StrTable.getStr(100512), StrTable.getStr(100513),StrTable.getStr(100514)};

        /// <summary>
        /// Both indices are 1-based. KengweiIndex is cast to eFormationJob, and EquipmentIndex - 1
        /// indexes Equipments. They start at 1, keep their values across opens, and are rewritten
        /// by EN_EAT_SUIT.
        /// </summary>
        public static int KengweiIndex = 1;

        public static int EquipmentIndex = 1;


        /// <summary>
        /// Caches the widgets found in Open so RefreshUI can write to them; it is rebuilt on every
        /// Open.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public GameObject BeforItem;
            public GameObject CurItem;
            public UILabel AttriName;
            public UILabel AttriValue;

            public UILabel BeforItemName;
            public UILabel CurItemItemName;

            public void Destory()
            {

            }
        }

        //常駐邏輯成員
        private class PersistenLogicMember
        {

        }

        //註冊非常駐事件
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_SUIT);
        }

        //取消註冊非常駐事件
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_SUIT);
        }

        //註冊常駐事件
        private void RegistPersistenEvent()
        {

        }

        //取消註冊常駐事件
        private void UnRegistPersistenEvent()
        {

        }

        //初始化
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            // Open depends on the receiver created here, so Init must come first.
            mState = UIModulesState.init;
        }

        //反初始化
        public override void UnInit()
        {
            UnRegistUpdate();

            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        //關閉介面
        public override void Close()
        {
            // Guarded so a Close while not open does nothing; the listener is removed before the
            // UI object is destroyed and its reference cleared.
            if (mState == UIModulesState.open){
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Set by EN_EAT_SUIT; CloseClick checks suit thresholds only when this is true.
        /// </summary>
        bool SuitActive = false;

        //事件受理
        private bool OnEvent(Event evt)
        {
            EEventName eventType = evt.GetName();
            switch (eventType)
            {
                case EEventName.EN_EAT_SUIT:
                    {
                        SuitActive = true;
                        // Stores the slot indices that the next CloseClick, and the next Open,
                        // will use.
                        KengweiIndex = (int)evt.GetParam("kengweiIndex");
                        EquipmentIndex = (int)evt.GetParam("equipmentIndex");
                        break;
                    }
            }
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        public void Open()
        {
            // A second Open while already open is ignored, so the UI and its button binding are
            // never duplicated.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            mUI2DBase.Show();

            // Each widget is found by path from the created UI's root and cached for RefreshUI.
            mNonPersistenLogicMember.AttriName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attriname).GetComponent<UILabel>();
            mNonPersistenLogicMember.AttriValue = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attrivalue).GetComponent<UILabel>();
            mNonPersistenLogicMember.BeforItem = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, beforeitem).gameObject;
            mNonPersistenLogicMember.CurItem = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, curitem).gameObject;
            mNonPersistenLogicMember.BeforItemName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, beforeitemname).GetComponent<UILabel>();
            mNonPersistenLogicMember.CurItemItemName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, curitemname).GetComponent<UILabel>();

            // Btn_Ok is routed through UIButtonDelayMgr to CloseClick.
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, btm).gameObject, 0, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(CloseClick) }, null, null, false);

            // RefreshUI writes to the cached widgets, so it must follow the lookups above.
            RefreshUI();

            UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_035", UISoundManager.UISoundType._force, 0f);
        }

        private void RefreshUI()
        {
            // The left item comes from configuration data alone and is drawn with press handling
            // turned off.
            KengWeiEquipment beforInfo = KengWeiEquipmentMgr.GetSingleton().GetKengWeiEquipmentInfo(BeforeID);
            AnyItemInfo beforAnyInfo = new AnyItemInfo();
            beforAnyInfo.mID = BeforeID;
            beforAnyInfo.mPinZhi = beforInfo.pinzhi;
            beforAnyInfo.mName = beforInfo.name;
            beforAnyInfo.mDefaultOnPressEnable = false;
            beforAnyInfo.Icon[0] = beforInfo.tuji;
            beforAnyInfo.Icon[1] = beforInfo.tubiao;

            new AnyItemUI(this, mNonPersistenLogicMember.BeforItem, beforAnyInfo);

            // The right item comes from the player's own slot data, not from BeforeID.
            // EquipmentIndex 1 reads Equipments[0]. GetUpgrade receives pinzhi minus one and the
            // equipment type.
            Equipment afterItem = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex).Equipments[EquipmentIndex - 1];
            string[] afterAttri = KengWeiEquipmentAwakenMgr.GetSingleton().GetUpgrade((int)afterItem.pinzhi - 1, afterItem.type);

            KengWeiEquipment afterInfo = KengWeiEquipmentMgr.GetSingleton().GetKengWeiEquipmentInfo(afterItem.id);
            AnyItemInfo afterAnyInfo = new AnyItemInfo();
            afterAnyInfo.mID = afterInfo.id;
            // The icon quality uses the player's item pinzhi, while the name colour below uses the
            // configuration entry's pinzhi.
            afterAnyInfo.mPinZhi = afterItem.pinzhi;
            afterAnyInfo.mName = afterInfo.name;
            afterAnyInfo.mDefaultOnPressEnable = false;
            afterAnyInfo.Icon[0] = afterInfo.tuji;
            afterAnyInfo.Icon[1] = afterInfo.tubiao;

            new AnyItemUI(this, mNonPersistenLogicMember.CurItem, afterAnyInfo);

            // The left name gets the suffix "+4" whenever the right item's jin_jie_level is
            // nonzero.
            mNonPersistenLogicMember.BeforItemName.text = CommonUtils.TianFuTextColor(beforInfo.name + (afterItem.jin_jie_level == 0 ? "" : "+4"), (uint)beforInfo.pinzhi);
            mNonPersistenLogicMember.CurItemItemName.text = CommonUtils.TianFuTextColor(afterInfo.name, (uint)afterInfo.pinzhi);

            // afterAttri[0] is a 1-based attribute number, so "3" selects AttriName[2], and it
            // must lie between 1 and 5. afterAttri[1] is parsed as a float and then truncated by
            // the int cast, so "12.7" shows 12. Both parses throw FormatException on non-numeric
            // text.
            mNonPersistenLogicMember.AttriName.text = AttriName[int.Parse(afterAttri[0]) - 1];
            mNonPersistenLogicMember.AttriValue.text = ((int)float.Parse(afterAttri[1])).ToString();

        }

        private void CloseClick(GameObject obj)
        {
            // The panel closes first, so any chained SuitActiveUI opens after it is gone.
            Close();
            if (SuitActive)
            {
                KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);
                // Walks the suit counts from the last index down to 2; indices 0 and 1 are never
                // checked, and the index doubles as the PinZhi key. For each index the thresholds
                // are tried in the order 6, 4, 2, with flags [2], [1] and [0] recording which
                // tiers were already shown. The first reached, unflagged tier is flagged, its
                // panel opened, and the method returns. Example: Suit[i]=7 with flag [2] true and
                // flag [1] false opens the tier-4 panel.
                for (int i = kengweiInfo.Suit.Length - 1; i > 1; --i)
                {
                    if (kengweiInfo.Suit[i] >= 6 && !KengWeiEquipmentUI.SuitActiveDic[KengweiIndex][(PinZhi)i][2])
                    {
                        KengWeiEquipmentUI.SuitActiveDic[KengweiIndex][(PinZhi)i][2] = true;
                        NewUIModulesManager.GetSingleton().GetUIModules<SuitActiveUI>().Open(KengweiIndex, i, 6);
                        return;
                    }
                    else if (kengweiInfo.Suit[i] >= 4 && !KengWeiEquipmentUI.SuitActiveDic[KengweiIndex][(PinZhi)i][1])
                    {
                        KengWeiEquipmentUI.SuitActiveDic[KengweiIndex][(PinZhi)i][1] = true;
                        NewUIModulesManager.GetSingleton().GetUIModules<SuitActiveUI>().Open(KengweiIndex, i, 4);

                        return;
                    }
                    else if (kengweiInfo.Suit[i] >= 2 && !KengWeiEquipmentUI.SuitActiveDic[KengweiIndex][(PinZhi)i][0])
                    {
                        KengWeiEquipmentUI.SuitActiveDic[KengweiIndex][(PinZhi)i][0] = true;
                        NewUIModulesManager.GetSingleton().GetUIModules<SuitActiveUI>().Open(KengweiIndex, i, 2);

                        return;
                    }
                }
            }
        }
    }
}
