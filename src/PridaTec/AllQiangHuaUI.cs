/*
 * Shows the outcome of upgrading all six equipment slots at once. Open takes the server's per-slot
 * results and builds a fresh 2D panel. RefreshUI fills each slot's icon, level and stars from the
 * main player's current data for the job taken from the first result. RefreshTeXiao then shows an
 * old-to-new level comparison for as many slots as there are results and attaches slide and fade
 * tweens to it; when the first slot's arrow tween finishes, it triggers ShowParticle for those
 * same slots. All data for one opening lives in mNonPersistenLogicMember, which Close discards
 * together with the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using System;

namespace PridaTec
{
    public class AllQiangHuaUI : BaseUI
    {
        #region members
        /// <summary>
        /// Resource name passed to UIManager.Create2DUI each time the panel opens.
        /// </summary>
        private string mUIName = "QuanBuQiangHua";

        #endregion
        #region NonPersistenMembers

        /// <summary>
        /// Holds the data of a single opening; it is created in Open and dropped in Close, so
        /// nothing here survives from one opening to the next.
        /// </summary>
        class NonPersistenLogicMember
        {
            public eFormationJob kengweiindex;
            public void Destory()
            {
                ListEqp = null;
            }
            /// <summary>
            /// Upgrade results in server order; entry i is shown in slot i by position alone, and
            /// both RefreshTeXiao and ShowParticle read this list after Open stores it.
            /// </summary>
            public List<MsgEquipmentUpgradeAll.EquipmentUpgradeAllInfo> ListEqp;
        }
        NonPersistenLogicMember mNonPersistenLogicMember = null;
        private void RegistNonPersistenEvent()
        {
        }
        private void UnRegistNonPersistenEvent()
        {
        }

        #endregion
        #region PersistenMembers

        class PersistenLogicMember
        {
        }
        PersistenLogicMember mPersistenLogicMember = null;
        private void RegistPersistenEvent()
        {
        }
        private void UnRegistPersistenEvent()
        {
        }

        #endregion
        EventReceiver mEventReceiver = null;
        /// <summary>
        /// Paths of the six slot roots relative to the panel root; this length fixes the slot count
        /// used by the loops, and the path arrays below are indexed in step with it.
        /// </summary>
        private string[] mEquipment = new string[]{"Eqp/equipment_1","Eqp/equipment_2","Eqp/equipment_3","Eqp/equipment_4","Eqp/equipment_5","Eqp/equipment_6",
        };


        private string[] mEquipmentShow = new string[]{
        "Eqp/equipment_1/Show",
        "Eqp/equipment_2/Show",
        "Eqp/equipment_3/Show",
        "Eqp/equipment_4/Show",
        "Eqp/equipment_5/Show",
        "Eqp/equipment_6/Show",

        };


        private string[] mEquipmentShowLevelBefore = new string[]{
        "Eqp/equipment_1/Show/LevelBefore",
        "Eqp/equipment_2/Show/LevelBefore",
        "Eqp/equipment_3/Show/LevelBefore",
        "Eqp/equipment_4/Show/LevelBefore",
        "Eqp/equipment_5/Show/LevelBefore",
        "Eqp/equipment_6/Show/LevelBefore",
        };

        private string[] mEquipmentShowLevelNow = new string[]{
        "Eqp/equipment_1/Show/LevelNow",
        "Eqp/equipment_2/Show/LevelNow",
        "Eqp/equipment_3/Show/LevelNow",
        "Eqp/equipment_4/Show/LevelNow",
        "Eqp/equipment_5/Show/LevelNow",
        "Eqp/equipment_6/Show/LevelNow",
        };

        private string[] mEquipmentShowJianTou = new string[]{
        "Eqp/equipment_1/Show/JianTou",
        "Eqp/equipment_2/Show/JianTou",
        "Eqp/equipment_3/Show/JianTou",
        "Eqp/equipment_4/Show/JianTou",
        "Eqp/equipment_5/Show/JianTou",
        "Eqp/equipment_6/Show/JianTou",
        };

        /// <summary>
        /// Unlike the arrow paths, these point beneath each LevelNow label, so each particle sits
        /// under the new-level text.
        /// </summary>
        private string[] mEquipmentShowJianTouParticle = new string[]{
        "Eqp/equipment_1/Show/LevelNow/Particle",
        "Eqp/equipment_2/Show/LevelNow/Particle",
        "Eqp/equipment_3/Show/LevelNow/Particle",
        "Eqp/equipment_4/Show/LevelNow/Particle",
        "Eqp/equipment_5/Show/LevelNow/Particle",
        "Eqp/equipment_6/Show/LevelNow/Particle",     
        };

        /// <summary>
        /// Cleared and refilled by RefreshUI, one entry per slot in slot order.
        /// </summary>
        private List<AnyItemUI> AnyItemuiList = new List<AnyItemUI>();
        private List<AnyItemInfo> AnyItemInfoList = new List<AnyItemInfo>();

        /// <summary>
        /// Slot root objects resolved from mEquipment on each Open; RefreshUI and the star logic
        /// index them by slot.
        /// </summary>
        private List<GameObject> EquipmentObj = new List<GameObject>();
        /// <summary>
        /// Sets up only the persistent parts; the per-opening member is created later, by Open.
        /// </summary>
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


        #region UI打开

        /// <summary>
        /// Does nothing if the panel is already open. equipment_list must hold at least one entry,
        /// because its first element chooses the job whose equipment is shown. It must hold at most
        /// six, because later loops index the six-element path arrays by result position. The panel
        /// and EquipmentObj must exist before RefreshUI runs, and ListEqp must be stored first
        /// because RefreshTeXiao reads it.
        /// </summary>
        public void Open(List<MsgEquipmentUpgradeAll.EquipmentUpgradeAllInfo> equipment_list)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            mNonPersistenLogicMember.kengweiindex = equipment_list[0].index.kw_index;
            mNonPersistenLogicMember.ListEqp = equipment_list;
           
            // Cleared first so a later opening replaces the objects of the destroyed panel instead
            // of appending after them, which would shift every slot index.
            EquipmentObj.Clear();
            for (int i = 0; i < mEquipment.Length; i++)
            {
                EquipmentObj.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEquipment[i]).gameObject);
            }
            RefreshUI(mNonPersistenLogicMember.kengweiindex);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, (CommonUtils.GetComponent<UISprite>(mUI2DBase, "Button")).gameObject, 9, new UIEventListener.VoidDelegate[] { CloseOnClick });
            RegistNonPersistenEvent();
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_061", UISoundManager.UISoundType._force, 0f);
            OpenPost();
        }

        /// <summary>
        /// Reads the equipment for the job from the main player's data rather than from the upgrade
        /// results, so it shows whatever that data holds at this moment; Equipments must have at
        /// least six entries.
        /// </summary>
        void RefreshUI(eFormationJob kengweiIndex)
        {
            KengWeiInfo kengweiinfo = PlayState.mainPlayer.GetKengWeiInfoByJob(kengweiIndex);
            AnyItemuiList.Clear();
            AnyItemInfoList.Clear();
          
            for (int i = 0; i < mEquipment.Length; i++)
            {              
                AnyItemInfo any = new AnyItemInfo();
                any.mID = kengweiinfo.Equipments[i].id;
                any.mPinZhi = kengweiinfo.Equipments[i].pinzhi;
                any.mDefaultOnPressEnable = false;
                // Both icon names come from the equipment config looked up by the slot's equipment
                // id.
                any.Icon[0] = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(kengweiinfo.Equipments[i].id).tuji;
                any.Icon[1] = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(kengweiinfo.Equipments[i].id).tubiao;
                AnyItemInfoList.Add(any);
                AnyItemUI anyUI = new AnyItemUI(this, EquipmentObj[i], any);
                AnyItemuiList.Add(anyUI);
                EquipmentObj[i].transform.FindChild("DengJi").GetComponent<UILabel>().text = "LV." + kengweiinfo.Equipments[i].level.ToString();
                // Stars are switched by position: child j shows when star_level exceeds j. With
                // star_level 3 and five children, children 0 to 2 show and 3 and 4 hide; a
                // star_level above the child count shows them all.
                for (int j = 0; j < EquipmentObj[i].transform.FindChild("Star").childCount; j++)
                {
                    if (kengweiinfo.Equipments[i].star_level > j)
                    {
                        EquipmentObj[i].transform.FindChild("Star").GetChild(j).gameObject.SetActive(true);
                    }
                    else
                    {
                        EquipmentObj[i].transform.FindChild("Star").GetChild(j).gameObject.SetActive(false);
                    }
                }
            }
           
            RefreshTeXiao();
        }

       
        /// <summary>
        /// Slot i gets the comparison overlay only when a result exists at index i. With four
        /// results, i+1 &lt;= 4 holds for slots 0 to 3, so slots 4 and 5 hide their Show node.
        /// </summary>
        private void RefreshTeXiao()
        {
            KengWeiInfo kengweiinfo = PlayState.mainPlayer.GetKengWeiInfoByJob(mNonPersistenLogicMember.kengweiindex);          
                for (int i = 0; i < mEquipment.Length; i++)
                {
                    if (i + 1 <= mNonPersistenLogicMember.ListEqp.Count)
                    {
                        CommonUtils.GetComponent<Transform>(mUI2DBase, mEquipmentShow[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentShowLevelBefore[i]).text = string.Format("Lv.{0}", mNonPersistenLogicMember.ListEqp[i].old_upgrade_level);
                        UILabel  now = CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentShowLevelNow[i]);
                        now.text = string.Format("Lv.{0}", mNonPersistenLogicMember.ListEqp[i].new_upgrade_level);
                        // Tween components are added to the newly created panel on each opening;
                        // the new-level label slides 20 units right, from x 24 to 44 at y -71,
                        // over 0.2 s.
                        TweenPosition nowpos = now.transform.gameObject.AddComponent<TweenPosition>();
                        nowpos.duration = 0.2f;
                        nowpos.from = new Vector3(24, -71, 0);
                        nowpos.to = new Vector3(44, -71, 0);
                        nowpos.enabled = true;                                                
                        // The two keys, (0,0) and (1,1), give a straight-line curve, so every
                        // tween here advances at a constant rate; the same key array feeds all
                        // four curves.
                        Keyframe[] keyframs = new Keyframe[2];
                        keyframs[0] = new Keyframe(0.0f, 0);
                        keyframs[1] = new Keyframe(1, 1);
                        nowpos.animationCurve = new AnimationCurve(keyframs);                                               
                        // The fade lasts 0.1 s, so the label is fully opaque halfway through its
                        // 0.2 s slide.
                        TweenAlpha nowalpha = now.transform.gameObject.AddComponent<TweenAlpha>();
                        nowalpha.from = 0;
                        nowalpha.to = 1;
                        nowalpha.duration = 0.1f;
                        nowalpha.enabled = true;
                        nowalpha.animationCurve = new AnimationCurve(keyframs);

                        GameObject jiantou = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEquipmentShowJianTou[i]).gameObject;
                        // The arrow mirrors the label: it slides from x -20 to 0 at y -70 in 0.2 s
                        // while fading in over 0.1 s.
                        TweenPosition jtpos = jiantou.AddComponent<TweenPosition>();
                        TweenAlpha alpha = jiantou.AddComponent<TweenAlpha>();
                        jtpos.enabled = true;
                        jtpos.duration = 0.2f;
                        jtpos.from = new Vector3(-20, -70, 0);
                        jtpos.to = new Vector3(0, -70, 0);                       
                        jtpos.animationCurve = new AnimationCurve(keyframs);                        
                        alpha.enabled = true;
                        alpha.duration = 0.1f;
                        alpha.from = 0;
                        alpha.to = 1;
                        alpha.animationCurve = new AnimationCurve(keyframs);
                    }
                    else
                    {
                        CommonUtils.GetComponent<Transform>(mUI2DBase, mEquipmentShow[i]).gameObject.SetActive(false);
                    }
                }
                // Only the first slot's arrow tween reports completion; all the slide tweens start
                // together with the same duration, so its end stands for all of them. Slot 0
                // always has this tween because Open requires at least one result.
                CommonUtils.GetComponent<TweenPosition>(mUI2DBase, mEquipmentShowJianTou[0]).AddOnFinished(ShowParticle);
        }

        /// <summary>
        /// Starts the particle under each shown slot's new level, once per result, after the arrows
        /// finish sliding.
        /// </summary>
        void  ShowParticle()
        {                       
                for (int i = 0; i < mNonPersistenLogicMember.ListEqp.Count; i++)
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mEquipmentShowJianTouParticle[i]).HandleCreate();
                }            
        }

        #endregion
        #region UI关闭
        /// <summary>
        /// Acts only when open. The per-opening member is destroyed before the panel, which
        /// releases its result list, and the state changes before ClosePost.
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
                ClosePost("");
            }
        }
        #endregion

        #region OnEvent
        /// <summary>
        /// Receives events for mEventReceiver and reports every one as not handled.
        /// </summary>
        private bool OnEvent(Event evt)
        {           
            return false;
        }
        #endregion

        #region Update
        public override void Update(float deltaTime)
        {            
        }
        #endregion

        #region 按键回调   
        private void CloseOnClick(GameObject go)
        {
            this.Close();
        }
        #endregion


    }
}
