/*
 * Shows a popup with a general's four attributes and what each one adds in combat. Init sets up
 * the long-lived members once. Open builds the 2D UI, looks up the general's data and calls
 * Refresh, which writes each attribute value and three bonus lines into labels found by path.
 * Close tears the UI down again. Refresh uses the player's own copy of the general when one is
 * found, otherwise the static config, and scales the values by coefficients from the FightCfg
 * singleton; mState lets Open and Close each act only once per cycle.
 */
using System.Xml.Serialization;
using PridaTec;
namespace PridaTec
{
    /// <summary>
    /// UI module built on BaseUI whose lifecycle is Init, then any number of Open/Close pairs, then
    /// UnInit.
    /// </summary>
    class ShuXingJieShao : BaseUI
    {
        /// <summary>
        /// Holds data that lives only while the popup is open; Open creates a fresh instance and
        /// Close drops it.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Config passed to Open; its uId keys the player lookup, and its base values feed
            /// Refresh when the lookup finds nothing.
            /// </summary>
            public WuJiangPropertyCfg wujiangCfg;
            /// <summary>
            /// The player's own data for this general, or null when the lookup finds none; Refresh
            /// branches on this.
            /// </summary>
            public WuJiangInfo wujianginfo;
            public void Destory()
            {

            }
        }
        class PersistenLogicMember
        {
        }
        #region define
        /// <summary>
        /// Name handed to UIManager.Create2DUI to build the popup.
        /// </summary>
        string mUIname = "ShuXingShuoMing";
        //要tip的属性数据地址
        string mManLi = "RightUp/ManLi/Value";                                                         //力量
        string mManLiTiShengValue = "RightUp/ManLi/TiShengValue";
        string mManLiTiShengValue2 = "RightUp/ManLi/TiShengValue2";
        string mManLiTiShengValue3 = "RightUp/ManLi/TiShengValue3";
        string mLingWu = "RightUp/LingWu/Value";                            //灵巧
        string mLingWuTiShengValue = "RightUp/LingWu/TiShengValue";
        string mLingWuTiShengValue2 = "RightUp/LingWu/TiShengValue2";
        string mLingWuTiShengValue3 = "RightUp/LingWu/TiShengValue3";


        string mJianRen = "RightUp/JianRen/Value";                                                //体质
        string mJianRenTiShengValue = "RightUp/JianRen/TiShengValue";
        string mJianRenTiShengValue2 = "RightUp/JianRen/TiShengValue2";
        string mJianRenTiShengValue3 = "RightUp/JianRen/TiShengValue3";
        /// <summary>
        /// The hierarchy node here is MingRe; Refresh writes the MinRui attribute and its bonuses
        /// through these paths.
        /// </summary>
        string mMingRui = "RightUp/MingRe/Value";                                   //根骨
        string mMingRuiTiShengValue = "RightUp/MingRe/TiShengValue";
        string mMingRuiTiShengValue2 = "RightUp/MingRe/TiShengValue2";
        string mMingRuiTiShengValue3 = "RightUp/MingRe/TiShengValue3";

        //按钮
        private string mCloseButton = "RightUp/CloseButton";
        #endregion

        #region member
        /// <summary>
        /// Null outside the open state; Open creates it and Close sets it back to null.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        #endregion

        #region event handler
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
        #endregion

        #region 基类实现和覆盖
        /// <summary>
        /// Creates the members that span every open/close cycle and an event receiver routed to
        /// OnEvent, then marks the module initialised.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }
        /// <summary>
        /// Does not close an open popup, so Close should run first if the UI may still be showing.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }
        public void Open(WuJiangPropertyCfg wujiangproperCfg)
        {
            // A second Open while already open returns here, so the new config is ignored and the
            // popup keeps its old contents.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // The UI must exist before Refresh, since every label write there looks up components
            // on mUI2DBase.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, UI2DBase.DepthLevel.Level_100000, UI2DBase.IntractiveWhitSceneType.Default);

            mNonPersistenLogicMember.wujiangCfg = wujiangproperCfg;
            // Looks up the player's copy of this general by the config's uId cast to int; whether
            // this gives null decides which branch Refresh takes.
            mNonPersistenLogicMember.wujianginfo = PlayState.mainPlayer.GetWuJiangDataByID((int)mNonPersistenLogicMember.wujiangCfg.uId);

            Refresh();
         
            mUI2DBase.Show();
            // The state turns open only after the labels are filled and the UI is shown, which is
            // what lets Close act on this instance.
            mState = UIModulesState.open;

            RegistNonPersistenEvent();
        }
        /// <summary>
        /// Fills every label from the resolved attribute values and binds the close button to
        /// CloseButtonOnClick with no delay type; Open is its only caller, so the binding is redone
        /// on each Open.
        /// </summary>
        void Refresh()
        {
            //设置UI内容
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseButton).gameObject,
                UIButtonDelayMgr.EUIButtonDelayType.None, new UIEventListener.VoidDelegate[] { CloseButtonOnClick }, null, null, false);

            float ManLi;
            float LingWu;
            float JianRen;
            float MinRui;
            //武将属性界面，武将已经获得
            if (mNonPersistenLogicMember.wujianginfo != null)
            {
                // Owned general: values come from WuJiang calculations over the player's data, so
                // they can differ from the config base values used in the else branch.
                ManLi = WuJiang.CalculateManLi(mNonPersistenLogicMember.wujianginfo);
                LingWu = WuJiang.CalculateLingWu(mNonPersistenLogicMember.wujianginfo);
                JianRen = WuJiang.CalculateJianRen(mNonPersistenLogicMember.wujianginfo);
                MinRui = WuJiang.CalculateMinRui(mNonPersistenLogicMember.wujianginfo);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLi).text = ManLi.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWu).text = LingWu.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRen).text = JianRen.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingRui).text = MinRui.ToString();
            }
            else
            {
                // Not owned: the config's base attribute values are shown instead.
                ManLi = mNonPersistenLogicMember.wujiangCfg.fManLi;
                LingWu = mNonPersistenLogicMember.wujiangCfg.fLingWu;
                JianRen = mNonPersistenLogicMember.wujiangCfg.fJianRen;
                MinRui = mNonPersistenLogicMember.wujiangCfg.fMinRui;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLi).text = ManLi.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWu).text = LingWu.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRen).text = JianRen.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingRui).text = MinRui.ToString();             
            }
            // Per-point coefficients from FightCfg; each first and second bonus line is attribute
            // × coefficient × 100, shown as a percentage, e.g. ManLi 50 with coefficient 0.002
            // gives 50 × 0.002 × 100 = 10.
            float _AddAttackPowerByManLi = Singleton<FightCfg>.GetSingleton().mAddAttackPowerByManLi;
            float _AddDefensePenetrateByManLi = Singleton<FightCfg>.GetSingleton().mAddDefensePenetrateByManLi;
            float _AddMagicByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicByLingWu;
            float _AddMagicPenetrateByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicPenetrateByLingWu;
            float _AddHPByJianRen = Singleton<FightCfg>.GetSingleton().mAddHPByJianRen;
            float _AddDefenseOrMagicDefByJianRen = Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen;
            float _AddCritDamageByMinRui = Singleton<FightCfg>.GetSingleton().mAddCritDamageByMinRui;
            float _AddDodgeRatioByMinRui = Singleton<FightCfg>.GetSingleton().mAddDodgeRatioByMinRui;

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLiTiShengValue).text = string.Format(StrTable.getStr(101173, "Code.txt"), ManLi * _AddAttackPowerByManLi * 100);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLiTiShengValue2).text = string.Format(StrTable.getStr(101174, "Code.txt"), ManLi* _AddDefensePenetrateByManLi * 100);
            // The third line for each attribute uses its own FightCfg factor and casts to int,
            // which truncates toward zero: ManLi 50 with factor 0.35 gives 17.5, shown as 17.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mManLiTiShengValue3).text = string.Format(StrTable.getStr(101175, "Code.txt"), (int)(ManLi * Singleton<FightCfg>.GetSingleton().mManLiForCostAttack));

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWuTiShengValue).text =  string.Format(StrTable.getStr(101176, "Code.txt"), LingWu * _AddMagicByLingWu * 100);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWuTiShengValue2).text = string.Format(StrTable.getStr(101177, "Code.txt"), LingWu * _AddMagicPenetrateByLingWu * 100);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLingWuTiShengValue3).text = string.Format(StrTable.getStr(101178, "Code.txt"), (int)(LingWu * Singleton<FightCfg>.GetSingleton().mLingWuForCostMagic));
            
            // This label takes a literal format string instead of a StrTable entry; in NGUI label
            // markup [00ff00] colours the text green and [-] restores the previous colour.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRenTiShengValue).text = string.Format("[00ff00]生命值+{0}%[-]", JianRen * _AddHPByJianRen * 100);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRenTiShengValue2).text = string.Format(StrTable.getStr(101179, "Code.txt"), JianRen * _AddDefenseOrMagicDefByJianRen * 100);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianRenTiShengValue3).text = string.Format(StrTable.getStr(101180, "Code.txt"), (int)(JianRen * Singleton<FightCfg>.GetSingleton().mJianRenForCostHp));

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingRuiTiShengValue).text = string.Format(StrTable.getStr(101181, "Code.txt"), MinRui * _AddCritDamageByMinRui * 100);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingRuiTiShengValue2).text = string.Format(StrTable.getStr(101182, "Code.txt"), MinRui * _AddDodgeRatioByMinRui * 100);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mMingRuiTiShengValue3).text = string.Format(StrTable.getStr(101183, "Code.txt"), (int)(MinRui * Singleton<FightCfg>.GetSingleton().mMinRuiForCostDefense));
        }
        public override void Close()
        {
            // Close outside the open state does nothing, so repeated clicks or calls have no
            // further effect.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                // Drops the per-open data so the next Open starts from a fresh instance.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                // The UI is hidden, destroyed through UIManager and the reference cleared, so a
                // later Open creates a new UI instead of reusing this one.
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
        #endregion

        #region ui event handler
        /// <summary>
        /// Bound to the close button in Refresh through UIButtonDelayMgr; a click runs the same
        /// teardown as calling Close directly.
        /// </summary>
        public void CloseButtonOnClick(UnityEngine.GameObject go)
        {
            Close();
        }

        #endregion
    }
}
