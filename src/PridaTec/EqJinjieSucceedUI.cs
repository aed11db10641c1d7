/*
 * Shows the result of an equipment jin_jie upgrade: the item before and after, its name with the
 * old and new level, and up to four attribute rows with old and new values. Open stores the slot
 * and equipment indices, hides all rows and calls RefreshUI. RefreshUI reads the equipment from
 * the main player and from config, then shows one row for each quality step above 1. When the
 * arrow tween finishes, Particles plays one effect for each value passed in. The OK button closes
 * the dialog and posts an EN_SLIDER event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    class EqJinjieSucceedUI : BaseUI
    {
        string mUIName = "EqJinjieSucceedUI";
        string beforeitem = "BeforItem";
        string curitem = "CurItem";
        /// <summary>
        /// Format pattern for an attribute row; {0} takes 1 to 4.
        /// </summary>
        string obligate = "Attri/obligate{0}";
        /// <summary>
        /// Five attribute names, picked by a 1-based attribute id from GetUpgrade minus one, so ids
        /// 1 to 5 are valid.
        /// </summary>
        string[] AttriName = { StrTable.getStr(100510, "Code.txt"), StrTable.getStr(100511, "Code.txt"), StrTable.getStr(100512, "Code.txt"), StrTable.getStr(100513, "Code.txt"), StrTable.getStr(100514, "Code.txt") };
        string beforeitemname = "BeforItem/Name";
        string curitemname = "CurItem/Name";
        string nodename = "Attri";
        string btn = "Btn_Ok";
        string jiantou = "Attri/obligate1/jiantou";
        /// <summary>
        /// Four particle paths, one per row; Particles indexes them from 0 to Num - 1.
        /// </summary>
        string[] mjiantouparticle = { "Attri/obligate1/curvalue/Particle", "Attri/obligate2/curvalue/Particle", "Attri/obligate3/curvalue/Particle", "Attri/obligate4/curvalue/Particle" };

        /// <summary>
        /// Being static, this per-open state is shared by every instance; Open replaces it and
        /// Close nulls it.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;
        /// <summary>
        /// 1-based index of the equipment in the slot; every lookup subtracts one.
        /// </summary>
        public int Kengweiindex;
        public int EquipmentIndex;
        List<int> Attri = new List<int>();

        void RegistNonPersistenEvent()
        {

        }

        void UnRegistNonPersistenEvent()
        {

        }

        void RegistPersistenEvent()
        {

        }

        void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Builds the state that lasts across opens; per-open state is built in Open.
        /// </summary>
        public override void Init()
        {
            //初始化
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

        /// <summary>
        /// Only acts when open, so a repeated Close does nothing.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                //移除事件监听
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Ignored while already open. value holds the old attribute values, one per shown row, and
        /// must be set before RefreshUI reads it.
        /// </summary>
        public void Open(int kengweiindex, int equipmentindex, List<float> value)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show("");

            // Plays the success sound as soon as the dialog shows.
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_060", UISoundManager.UISoundType._force, 0f);

            //绑定点击事件
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, btn).gameObject, 0, new UIEventListener.VoidDelegate[] { CloseClick }, null, null, false);

            Kengweiindex = kengweiindex;
            EquipmentIndex = equipmentindex;

            Equipment equipment = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)kengweiindex).Equipments[equipmentindex - 1];
            // Hides all four rows; RefreshUI turns back on only those that the quality allows.
            for (int i = 1; i <= 4; i++)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(obligate, i)).gameObject.SetActive(false);
            }

            mNonPersistenLogicMember.BeforItem = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, beforeitem).gameObject;
            mNonPersistenLogicMember.CurItem = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, curitem).gameObject;
            mNonPersistenLogicMember.BeforItemName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, beforeitemname).GetComponent<UILabel>();
            mNonPersistenLogicMember.CurItemItemName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, curitemname).GetComponent<UILabel>();
            mNonPersistenLogicMember.AttriNode = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nodename);

            RefreshUI(value);
            // Num is read later by Particles, once the arrow tween has finished.
            mNonPersistenLogicMember.Num = value.Count;
            // With no values the finish callback is never added, so no particles play.
            if (value.Count > 0)
            {
                CommonUtils.GetComponent<TweenPosition>(mUI2DBase, jiantou).AddOnFinished(Particles);
            }
        }

        void Particles()
        {
            // Num comes from value.Count, and mjiantouparticle has four entries, so at most four
            // values can be used here.
            for (int i = 0; i < mNonPersistenLogicMember.Num; i++)
            {
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mjiantouparticle[i]).HandleCreate();
            }
        }

        void RefreshUI(List<float> value)
        {
            // Reads the slot and the equipment again from the stored indices, and gets the config
            // entry for the equipment's id.
            KengWeiInfo kengweiinfo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)Kengweiindex);
            KengWeiEquipment itemInfo = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(kengweiinfo.Equipments[EquipmentIndex - 1].id);

            // The same info object drives both the before and the after item views; only the name
            // labels differ.
            AnyItemInfo info = new AnyItemInfo();
            info.mID = itemInfo.id;
            info.mName = itemInfo.name;
            info.mPinZhi = itemInfo.pinzhi;
            info.mDefaultOnPressEnable = false;
            info.Icon[0] = itemInfo.tuji;
            info.Icon[1] = itemInfo.tubiao;

            AnyItemUI BeforItem = new AnyItemUI(this, mNonPersistenLogicMember.BeforItem, info);
            AnyItemUI CurItem = new AnyItemUI(this, mNonPersistenLogicMember.CurItem, info);

            // The before name drops the suffix at level 1; at jin_jie_level 3 the names read
            // "name+2" and "name+3".
            mNonPersistenLogicMember.BeforItemName.text = CommonUtils.TianFuTextColor(itemInfo.name + (kengweiinfo.Equipments[EquipmentIndex - 1].jin_jie_level == 1 ? "" : "+" + (kengweiinfo.Equipments[EquipmentIndex - 1].jin_jie_level - 1)), (uint)itemInfo.pinzhi);
            mNonPersistenLogicMember.CurItemItemName.text = CommonUtils.TianFuTextColor(itemInfo.name + "+" + kengweiinfo.Equipments[EquipmentIndex - 1].jin_jie_level, (uint)itemInfo.pinzhi);

            Equipment equipment = kengweiinfo.Equipments[EquipmentIndex - 1];
            // Moves the attribute block by quality so that fewer rows stay centred; quality 4
            // keeps the block at its origin, and other values leave it where it is.
            switch ((int)equipment.pinzhi)
            {
                case 1:
                    mNonPersistenLogicMember.AttriNode.localPosition = new Vector3(0f, -29.7f, 0f);
                    break;
                case 2:
                    mNonPersistenLogicMember.AttriNode.localPosition = new Vector3(0f, -17f, 0f);
                    break;
                case 3:
                    mNonPersistenLogicMember.AttriNode.localPosition = new Vector3(0f, -9.2f, 0f);
                    break;
                case 4:
                    mNonPersistenLogicMember.AttriNode.localPosition = Vector3.zero;
                    break;
            }

            // A row is shown when the quality is at least i + 1, so quality 3 shows rows 1 and 2,
            // and quality 1 shows none.
            for (int i = 1; i <= 4; i++)
            {
                if ((int)equipment.pinzhi >= i + 1)
                {
                    GameObject go = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(obligate, i)).gameObject;
                    go.SetActive(true);
                    go.GetComponent<UILabel>().text = AttriName[int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i, equipment.type)[0]) - 1];
                    go.transform.FindChild("beforvalue").GetComponent<UILabel>().text = ((int)value[i - 1]).ToString();
                    // The new value is the old value plus the config's add value for this quality
                    // and attribute id, cast to int for display.
                    go.transform.FindChild("curvalue").GetComponent<UILabel>().text = ((int)(value[i - 1] + Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)equipment.pinzhi, int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(i, equipment.type)[0])))).ToString();
                }
            }
        }

        void CloseClick(GameObject obj)
        {
            Close();

            // Posted after Close, so listeners run with this dialog already gone.
            Event semve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SLIDER);
            Singleton<EventManager>.GetSingleton().PostEvent(semve);
        }

        public class NonPersistenLogicMember
        {
            public GameObject BeforItem;
            public GameObject CurItem;
            public UILabel BeforItemName;
            public UILabel CurItemItemName;
            public Transform AttriNode;
            public int Num;

            public void Destory()
            {
            }
        }

        class PersistenLogicMember
        {

        }
    }
}
