/*
 * Shows a before-and-after result panel for one piece of equipment after a reinforce step. Open
 * stores the equipment and reads the grade requirement of the next reinforce level. It then calls
 * RefreshUI, which sums base, upgrade and reinforce stats into two five-slot totals, one at the
 * previous reinforce level and one at the current level, and shows the first two slots that are
 * nonzero. When the arrow tween finishes, particles start on both value labels. The button closes
 * this panel and the EquipJiaGuByZuanshi module together.
 */
using NetProto;

namespace PridaTec
{
    public class KengWeiEpQiangHuaSuccess : BaseUI
    {
        /// <summary>
        /// Prefab name and child paths. The ShuXing1 and ShuXing2 rows each pair a previous-level
        /// label with a current-level label under it.
        /// </summary>
        private string mUIname = "EquipmentJiaGuSuccess";
        private string mButton = "Button";
        private string mShuXing1 = "ShuxingMianban/ShuXing1";
        private string mShuXing1_ShuXing = "ShuxingMianban/ShuXing1/ShuXing";
        private string mShuXing2 = "ShuxingMianban/ShuXing2";
        private string mShuXing2_ShuXing = "ShuxingMianban/ShuXing2/ShuXing";
        private string mShuXing1_ShuXingjiantou = "ShuxingMianban/ShuXing1/Jiantou";
        private string mShuXing2_ShuXingParticle = "ShuxingMianban/ShuXing2/ShuXing/Particle";
        private string mShuXing1_ShuXingParticle = "ShuxingMianban/ShuXing1/ShuXing/Particle";
        private string mNextJiaGu = "NextJiaGu";


        /// <summary>
        /// Per-open data: the equipment passed to Open, the grade requirement for the next level (0
        /// when there is none), and the two totals that RefreshUI fills.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public int nexdengji;
            public Equipment equipment;
            public void Destory()
            {

            }

            /// <summary>
            /// The slot order matches the base array in RefreshUI: initAtt, initSpell, initArmor,
            /// initSpellres, initHp.
            /// </summary>
            public float[] shuxing1 = new float[5];
            public float[] shuxing2 = new float[5];
        }

        #region
        private class PersistenLogicMember
        {

        }
        #endregion
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        #region Register func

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
        #endregion

        #region Public func
        //默認初始化
        public override void Init()
        {
            // Init must run before Open; it creates the receiver and sets the init state.
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        //默認反初始化
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        public void Open(Equipment equipment)
        {
            // Ignored while already open, so the UI is never created twice.
            if (mState == UIModulesState.open)
            {
                return;
            }

            //創建
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIname, UI2DBase.DepthLevel.Level_100000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            //初始化AddOnClick
            mNonPersistenLogicMember.equipment = equipment;
            // The button is bound to CloseOnClick through UIButtonDelayMgr, with 9 as the third
            // argument instead of the 0 used by the other panels here.
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mButton).gameObject, 9, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(CloseOnClick) }, null, null, false);
            // Looks up the next reinforce level: reinforce_level 3 queries level 4. With no entry,
            // nexdengji is 0 and RefreshUI hides NextJiaGu.
            EquipmentReinforceCfg eCfg = EquipmentReinforceCfgMgr.GetSingleton().GetEquipmentReinforceByLevel((uint)(mNonPersistenLogicMember.equipment.reinforce_level + 1));
            if (eCfg != null)
            {
                mNonPersistenLogicMember.nexdengji = eCfg.EquipmentGradeNeed;
            }
            else
            {
                mNonPersistenLogicMember.nexdengji = 0;
            }
            // RefreshUI reads equipment and nexdengji, so both are set before it runs.
            RefreshUI();
            //上下箭頭TWeen子function
            CommonUtils.GetComponent<TweenPosition>(mUI2DBase, mShuXing1_ShuXingjiantou).AddOnFinished(new EventDelegate.Callback(ShuXing1JianTou));
            UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_033", UISoundManager.UISoundType._force, 0f);
            OpenPost();
        }

        //關閉界面
        public override void Close()
        {
            // A no-op unless open; ClosePost runs only after the state has become close.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        //事件受理
        private bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        private void RefreshUI()
        {
            //處理屬性1  
            //基礎屬性
            float[] baseAtt = new float[]{mNonPersistenLogicMember.equipment.Cfg.initAtt, mNonPersistenLogicMember.equipment.Cfg.initSpell, 
                mNonPersistenLogicMember.equipment.Cfg.initArmor, mNonPersistenLogicMember.equipment.Cfg.initSpellres, mNonPersistenLogicMember.equipment.Cfg.initHp};

            // The previous total uses reinforce_level - 1 and the current total uses
            // reinforce_level. At reinforce_level 0 the uint cast yields uint.MaxValue.
            float[] before = EquipmentReinforceCfgMgr.GetSingleton().GetEquipmentReinforceAllShuXingByLevel((uint)(mNonPersistenLogicMember.equipment.reinforce_level-1), mNonPersistenLogicMember.equipment.type);
            float[] now = EquipmentReinforceCfgMgr.GetSingleton().GetEquipmentReinforceAllShuXingByLevel((uint)mNonPersistenLogicMember.equipment.reinforce_level, mNonPersistenLogicMember.equipment.type);
            //附加屬性
            float[] add = EquipmentUpgradeCfgMgr.GetSingleton().GetAllShuXingJiacheng((uint)mNonPersistenLogicMember.equipment.level, mNonPersistenLogicMember.equipment.type);

            for (int i = 0; i < 5; i++)
            {
                // Example: base 100, upgrade 20, and reinforce 30 before and 45 now give totals of
                // 150 and 165.
                mNonPersistenLogicMember.shuxing1[i] = add[i] + before[i] + baseAtt[i];
                mNonPersistenLogicMember.shuxing2[i] = add[i] + now[i] + baseAtt[i];
            }
            string[] mshuxing = new string[] { StrTable.getStr(100510), StrTable.getStr(100511), StrTable.getStr(100512), StrTable.getStr(100513), StrTable.getStr(100514) };
            System.Collections.Generic.List<string> shuxingName = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<float> value1 = new System.Collections.Generic.List<float>();
            System.Collections.Generic.List<float> value2 = new System.Collections.Generic.List<float>();
            // Keeps only slots whose previous total is nonzero, in slot order, so a slot that is
            // zero before and nonzero now is dropped.
            for (int i = 0; i < mNonPersistenLogicMember.shuxing1.Length; i++)
            {
                if (mNonPersistenLogicMember.shuxing1[i] != 0)
                {
                    shuxingName.Add(mshuxing[i]);
                    value1.Add((float)mNonPersistenLogicMember.shuxing1[i]);
                    value2.Add((float)mNonPersistenLogicMember.shuxing2[i]);
                }
            }
            // Only the first two kept slots are shown. With fewer than two, the List indexer
            // throws ArgumentOutOfRangeException. The int casts truncate toward zero.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1).text = "[F6A618]" + shuxingName[0] + ": [-]" + (int)value1[0];
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1_ShuXing).text = "[00ff00]" + (int)value2[0];
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2).text = "[F6A618]" + shuxingName[1] + ": [-]" + (int)value1[1];
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2_ShuXing).text = "[00ff00]" + (int)value2[1];

            // Shows the next level's grade requirement formatted into string 100663, and hides the
            // label when nexdengji is 0.
            if (mNonPersistenLogicMember.nexdengji != 0)
            {

                CommonUtils.GetComponent<UILabel>(mUI2DBase, mNextJiaGu).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mNextJiaGu).text = string.Format(StrTable.getStr(100663), mNonPersistenLogicMember.nexdengji);
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mNextJiaGu).gameObject.SetActive(false);
            }
        }
        #endregion

        #region Sub func

        /// <summary>
        /// Completion callback of the arrow TweenPosition; it fires both particle effects together.
        /// </summary>
        private void ShuXing1JianTou()
        {
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mShuXing1_ShuXingParticle).HandleCreate(null);
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mShuXing2_ShuXingParticle).HandleCreate(null);
        }

        #endregion
        #region Process func
        private void CloseOnClick(UnityEngine.GameObject go)
        {
            Close();
            // Also closes the EquipJiaGuByZuanshi module obtained from NewUIModulesManager.
            NewUIModulesManager.GetSingleton().GetUIModules<EquipJiaGuByZuanshi>().Close();
        }

        #endregion
    }
}
