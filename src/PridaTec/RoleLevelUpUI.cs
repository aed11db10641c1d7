/*
 * Runs a screen that levels up one formation slot (kengwei) by feeding it experience books, and
 * offers static red-point checks that other screens can call without the screen being open. Open
 * builds the 2D UI, binds its labels, builds six book entries from goods config into static lists
 * indexed 0 to 5, and draws the chosen slot; Close tears this down and clears those lists. A click
 * sends one book to the server, while a held press predicts level and exp locally on a timer
 * driven from Update and sends the whole count on release. Server replies arrive through
 * UpdateAttri, which moves the AutoGrowSlider animation from the last saved position. Init must
 * run before Open, and UnInit ends the module.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using System;

namespace PridaTec
{
    /// <summary>
    /// The module has two lifetimes. Init and UnInit bracket the persistent part, which is the
    /// event receiver and its EN_EXITBUYGOODS registration. Open and Close bracket one showing of
    /// the UI, which covers the per-open members, the goods events, the update registration and the
    /// static item lists.
    /// </summary>
    public class RoleLevelupUI : BaseUI
    {
        /// <summary>
        /// 该类的实例的生命周期仅限于UI打开期间
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UnityEngine.Transform[] KengweiBtn = new Transform[5];

            public UILabel playerlevel;
            public UILabel nowExp;
            public UILabel maxExp;

            public UILabel curlevel;
            public UILabel curattack;
            public UILabel curspell;
            public UILabel curarmor;
            public UILabel curspellres;
            public UILabel curhp;
            public UISlider slider;
            /// <summary>
            /// This is the same AutoGrowSlider that Open finds on the slider path. SliderFinsh
            /// clears its callbacks through this reference after an animation ends.
            /// </summary>
            public AutoGrowSlider GrowSlider;

            public UILabel nextlevel;
            public UILabel nextattack;
            public UILabel nextspell;
            public UILabel nextarmor;
            public UILabel nextspellres;
            public UILabel nexthp;

            public NGUIParticle shopPar;
            public UILabel LongNums;

            /// <summary>
            /// Set first in Open, before KengweiInit runs, because OnFreshUI passes it to
            /// GetEmBattle to pick the formation whose hero is shown for the slot.
            /// </summary>
            public eFormationType OpenType;

            public UILabel mMaxValue;
            public UILabel mXieGang;

            /// <summary>
            /// Cached once per open from KengweiUpgradeMrg. Only LongClick and SliderFinsh compare
            /// against this copy; the other checks call GetMaxLevel again.
            /// </summary>
            public int MaxLevel;


            /// <summary>
            /// The body is empty. Close calls it just before it drops the reference.
            /// </summary>
            public void Destory()
            {
            }

        }

        /// <summary>
        /// 该类的实例的生命周期将持续到改UI模块生命周期结束
        /// </summary>
        private class PersistenLogicMember
        {
        }

        /// <summary>
        /// Non-null only while the state is open. Every method that reaches into it, such as
        /// LongClick, OnPressed or SliderFinsh, assumes Open has run.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Created in Init with OnEvent as its handler and set to null in UnInit, so Open after
        /// UnInit needs a fresh Init.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// These six path tables are parallel: entry i belongs to goods slot i, to ExpItemLists[i]
        /// and to AnyItemInfos[i]. The same i is read back from the digits after the first "_" in
        /// the item object's name.
        /// </summary>
        private string[] mGoodsNum = new string[] { "Goods/RewardGoodsItem_0/Num", "Goods/RewardGoodsItem_1/Num", "Goods/RewardGoodsItem_2/Num", "Goods/RewardGoodsItem_3/Num" ,
            "Goods/RewardGoodsItem_4/Num", "Goods/RewardGoodsItem_5/Num" };

        private string[] mGoodsExp = new string[] { "Goods/RewardGoodsItem_0/exp", "Goods/RewardGoodsItem_1/exp", "Goods/RewardGoodsItem_2/exp", "Goods/RewardGoodsItem_3/exp" ,
                                                       "Goods/RewardGoodsItem_4/exp", "Goods/RewardGoodsItem_5/exp"};
        private string[] mGoodsAdd = new string[] { "Goods/RewardGoodsItem_0/add", "Goods/RewardGoodsItem_1/add", "Goods/RewardGoodsItem_2/add", "Goods/RewardGoodsItem_3/add",
                                                      "Goods/RewardGoodsItem_4/add","Goods/RewardGoodsItem_5/add"};
        private string[] mGoodsLock = new string[] { "Goods/RewardGoodsItem_0/Lock", "Goods/RewardGoodsItem_1/Lock", "Goods/RewardGoodsItem_2/Lock", "Goods/RewardGoodsItem_3/Lock",
                                                       "Goods/RewardGoodsItem_4/Lock", "Goods/RewardGoodsItem_5/Lock"};
        /// <summary>
        /// These two are public static so that the static RefshRewardItem can resolve the item and
        /// icon objects.
        /// </summary>
        public static string[] mGoods = new string[] { "Goods/RewardGoodsItem_0", "Goods/RewardGoodsItem_1", "Goods/RewardGoodsItem_2", "Goods/RewardGoodsItem_3", "Goods/RewardGoodsItem_4", "Goods/RewardGoodsItem_5" };
        public static string[] mGoodsIcon = new string[] { "Goods/RewardGoodsItem_0/Icon", "Goods/RewardGoodsItem_1/Icon", "Goods/RewardGoodsItem_2/Icon", "Goods/RewardGoodsItem_3/Icon", "Goods/RewardGoodsItem_4/Icon", "Goods/RewardGoodsItem_5/Icon" };


        /// <summary>
        /// Indexed by the colortype of the slot's jinjie row. It holds seven entries, and indexes 0
        /// and 1 name the same texture.
        /// </summary>
        private string[] mTextureByPinZhi = new string[] { "PY_hunke01", "PY_hunke01", "PY_hunke02", "PY_hunke03", "PY_hunke04", "PY_hunke05", "PY_hunke06" };


        /// <summary>
        /// Static and shared. While it is true, ExpBookClick returns at once, so a held item is
        /// handled only by the long-press path. OnPressed and Close set it back to false.
        /// </summary>
        public static bool IsOnPress = false;

        private string shopPar = "Goods/ShopParticle";

        private string ExpPar = "Value/sliderdikuang/ExpPar";

        private string nums = "TextAndSprite/longclickitemnums";

        private string mUIName = "KengweiLevelUpUI";

        private string mTishi = "TiShi";

        /// <summary>
        /// 人物当前等级
        /// </summary>
        private string mplayerlevel = "Value/LevelValue";

        /// <summary>
        /// 当前等级的积攒的经验数值
        /// </summary>
        private string mnowExp = "Value/curExp";

        /// <summary>
        /// 升级所需的经验数值
        /// </summary>
        private string mmaxExp = "Value/nextExp";

        /// <summary>
        /// 当前等级
        /// </summary>
        private string mlevel = "Value/curLevelValue";

        /// <summary>
        /// 当前攻击力
        /// </summary>
        private string mattack = "Value/curAttackValue";

        /// <summary>
        /// 当前魔击力
        /// </summary>
        private string mspell = "Value/curSpellValue";

        /// <summary>
        /// 当前装甲
        /// </summary>
        private string marmor = "Value/curArmorValue";

        /// <summary>
        /// 当前魔防
        /// </summary>
        private string mspellres = "Value/curSpellResValue";

        /// <summary>
        /// 当前HP
        /// </summary>
        private string mhp = "Value/curHpValue";

        /// <summary>
        /// 当前滑块
        /// </summary>
        private string mslider = "Value/sliderdikuang";

        /// <summary>
        /// 满级提示
        /// </summary>
        private string mMaxValue = "Value/MaxValue";

        private string mXieGang = "TextAndSprite/xiegang";

        /// <summary>
        /// 升级所需的等级
        /// </summary>
        private string nextlevel = "Value/nextLevelValue";

        /// <summary>
        /// 升级后的攻击力
        /// </summary>
        private string nextattack = "Value/nextAttackValue";

        /// <summary>
        /// 升级后的装甲
        /// </summary>
        private string nextArmor = "Value/nextArmorValue";

        /// <summary>
        /// 升级后的Hp
        /// </summary>
        private string nextHp = "Value/nextHpValue";

        /// <summary>
        /// 升级后的魔击力
        /// </summary>
        private string nextspell = "Value/nextSpellValue";

        /// <summary>
        /// 升级后的魔防
        /// </summary>
        private string nextspellres = "Value/nextSpellResValue";

        private string mKengWeiTexture = "TextAndSprite/KengWeiTexture";

        private string mWJIcon = "TextAndSprite/Icon";

        private string mCurrLevelLimit = "Value/CurrLevelLimit";

        private string mWJName = "TextAndSprite/Name";

        /// <summary>
        /// The slot as an eFormationJob value cast to int (1 to 5 in IsShowRedPointByEnter). It is
        /// sent as kw_index in every MsgAddKengWeiExp.
        /// </summary>
        private int KengweiIndex = 1;

        /// <summary>
        /// The slot level as this screen sees it. Server level updates set it, and LongClick also
        /// moves it ahead locally while a press lasts.
        /// </summary>
        private int CurrentKengweiLevel = 1;

        /// <summary>
        /// Scales the long-press interval. Update shrinks it after each step and LongClickUp puts
        /// it back to 1.
        /// </summary>
        private float speed = 1f;

        /// <summary>
        /// Count labels in slot order, filled by ExpBookInit. During a press LongClick writes the
        /// predicted remaining count into them.
        /// </summary>
        private List<UILabel> GoodsCountLable = new List<UILabel>();

        /// <summary>
        /// A per-open snapshot of one exp book's config. The count is read at open time, so later
        /// checks call GetGoodsCount again instead of reading it.
        /// </summary>
        public class ExpItemInfo
        {
            public string id;
            public int count;
            public string dis;
            public uint price;
            public int addexp;
            public uint levellimit;
            public uint moneytype;
            public uint shopprice;
        }

        /// <summary>
        /// These static lists are filled only by ExpBookInit and emptied by Close. Because
        /// ExpBookInit appends, they must be empty before each Open or index i would point at an
        /// older entry.
        /// </summary>
        public static List<AnyItemUI> AnyItemLists = new List<AnyItemUI>();
        public static List<AnyItemInfo> AnyItemInfos = new List<AnyItemInfo>();
        public static List<ExpItemInfo> ExpItemLists = new List<ExpItemInfo>();
        /// <summary>
        /// The slot that was clicked or pressed last. The click, the press steps and the send on
        /// release all read ExpItemLists through it.
        /// </summary>
        public static int GoodsIndex;

        /// <summary>
        /// The exp already gathered inside the current level, set from slot info or from server exp
        /// updates, and raised locally by LongClick.
        /// </summary>
        private int NowExp;

        /// <summary>
        /// The number of books used locally during the current press. LongClickUp sends it as one
        /// message and then sets it back to 0.
        /// </summary>
        private int longClickItems;
        /// <summary>
        /// The slider position before the latest change, written as level plus fraction, for
        /// example 5.25 for level 5 at 300 of 1200 exp. AddValue gets the target minus this.
        /// </summary>
        private float addslidervalue;

        private float time = 0;//当前长按计数
        private bool trigger;

        private int CurKengweiIndex = 0;   //当前的坑位

        /// <summary>
        /// A local copy of the held book's count. It is read once per press and lowered with each
        /// step, so the prediction needs no inventory lookup every tick.
        /// </summary>
        private static int CurGoodsCount = 0;  //选中的背包监控器中的当前经验书数量

        /// <summary>
        /// These flags let each blocking prompt in LongClick show once per press. LongClickUp
        /// clears them on release.
        /// </summary>
        private bool IsUseup;
        private bool IsLevlLimit;
        private bool IsCount;
        private bool IsMaxLevel;
        private bool IsLevelUp;

        /// <summary>
        /// Unlock requirement lists for each slot, loaded in Open. KengweiCut reads them at index
        /// kengweiindex - 1 to build the prompt for a slot the player does not have yet.
        /// </summary>
        private List<int> FB = new List<int>(); private List<int> Le = new List<int>(); private List<int> JJCWin = new List<int>();

        #region 公共接口

        /// <summary>
        /// 某坑提升属性红点显示条件：
        /// 1、经验书充足，且未升到当前人物等级
        /// </summary>
        /// <param name="kengwei"></param>
        /// <returns></returns>
        public static bool IsShowRedPointByHs(eFormationJob kengwei)
        {
            // The opening condition is checked first, so no red point shows before the feature is
            // open, whatever the slot's state.
            OpeningCondition mOpeningCondition = OpeningConditionProperty.GetSingleton().GetOpeningConditionById((int)HsOpening.HsOpen);
            if (!CommonUtils.ReachCondition(mOpeningCondition.gKCondition, mOpeningCondition.levelCondition, mOpeningCondition.arenaStage, mOpeningCondition.victoryCount, true))
            {
                return false;
            }

            // A slot the player does not have yet never gets a red point.
            KengWeiInfo mCurKengWei = PlayState.mainPlayer.GetKengWeiInfoByJob(kengwei);
            if (mCurKengWei == null)
            {
                return false;
            }

            List<GoodsPropertyCfg> goodstypeList = new List<GoodsPropertyCfg>();
            // The empty list made on the line above is replaced by the returned list. Only its
            // count matters: above zero means at least one exp-book entry is reported.
            goodstypeList = CommonUtils.GetGoodsTypeList(PublicEnum.EGoodsPropertyType.EPT_EXP_BAR);

            // Example: slot level 10 with player level 12 and one book type gives true; slot level
            // 12 with player level 12 gives false, because the slot cannot level past the player.
            if (mCurKengWei.mLevel < PlayState.mainPlayer.Attribute.mLevel && goodstypeList.Count > 0)//经验书数量大于0，没升到当前人物等级
                return true;

            return false;
        }

        
        /// <summary>
        /// 魂俘红点显示点条件：魂俘开启，红点显示则亮起
        /// </summary>
        /// <returns></returns>
        public static bool IsShowRedPointByEnter()
        {
            OpeningCondition mOpeningCondition = OpeningConditionProperty.GetSingleton().GetOpeningConditionById((int)HsOpening.HsOpen);
            if (!CommonUtils.ReachCondition(mOpeningCondition.gKCondition, mOpeningCondition.levelCondition, mOpeningCondition.arenaStage, mOpeningCondition.victoryCount, true))
            {
                return false;
            }  

            // Jobs 1 to 5 are tried in order and the first match returns true. The index goes
            // straight into HunSiCaoZuo.mCloseKengWeiIndex, so that array needs at least six
            // entries.
            for (int i = 1; i <= 5; i++)
            {
                if (IsShowRedPointByHs((eFormationJob)i) == true && HunSiCaoZuo.mCloseKengWeiIndex[i] == false)        //怨魂不开该坑才会显示红点
                {
                    return true;
                }
            }

            return false;
        }

        #endregion



        /// <summary>
        /// Called from Open and mirrored by UnRegistNonPersistenEvent in Close. Goods changes and
        /// slot switches reach OnEvent only while the screen is open.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_KengWei_AttriUpdate_Exp);
            mEventReceiver.RegisterEvent(EEventName.EN_KengWei_AttriUpdate_Level);
            mEventReceiver.RegisterEvent(EEventName.SwichKengWei);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.SwichKengWei);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_KengWei_AttriUpdate_Exp);
            mEventReceiver.UnregisterEvent(EEventName.EN_KengWei_AttriUpdate_Level);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// EN_EXITBUYGOODS is registered here, not in Open, so it stays registered across openings
        /// until UnInit. OnEvent has an empty case for it.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_EXITBUYGOODS);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// After this call mEventReceiver is null, so Open would fail on RegisterEvent until Init
        /// runs again.
        /// </summary>
        public override void UnInit()
        {
            UnRegistUpdate();
            UnRegistPersistenEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_EXITBUYGOODS);
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing unless the state is open, so a second call is harmless. The update hook and
        /// the events are removed before the members and the UI are destroyed, so no tick or event
        /// reaches a null member.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                IsOnPress = false;
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.shopPar.HandleDelete();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                //防止点了Item换坑位，直接点其他按钮关闭界面
                AnyItemInfos.Clear();
                AnyItemLists.Clear();
                GoodsCountLable.Clear();
                ExpItemLists.Clear();

                // Undoes the back-button registration made in Open, then posts the two red-point
                // events so that other screens can recompute after exp may have been spent.
                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                ClosePost();
                EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_LEVELUPREDPOINT));
                EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_JIEYINREDPOINT));
            }
        }

        /// <summary>
        /// Any goods add or remove redraws all six book slots. A slot switch reads the int "mJob"
        /// parameter and hands it to KengweiCut. The handler always returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                case EEventName.EN_MAINPLAYER_REMOVE_GOODS:
                    for (int i = 0; i < 6; i++)
                    {
                        RefshRewardItem(i);
                        RefershGoodInfo(i);
                    }
                    break;
                case EEventName.EN_EXITBUYGOODS:
                    break;
                case EEventName.SwichKengWei:
                    int Jobindex = (int)evt.GetParam("mJob");
                    KengweiCut(Jobindex);
                    break;
            }

            return false;
        }

        /// <summary>
        /// While an item is held this adds Unity's Time.deltaTime, not the deltaTime argument. One
        /// step fires when time passes 0.5 * speed. With speed at 1, .78, .56, .34 and .12 the
        /// waits are .5, .39, .28, .17 and .06 s. Then speed would drop below .1, so it becomes
        /// .05, and every later wait is 0.025 s.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (trigger)
            {
                time += Time.deltaTime;
            }
            if (time > 0.5f * speed)
            {
                LongClick();
                speed -= .22f;
                if (speed < .1f)
                {
                    speed = .05f;
                }
                time = 0;
            }
        }

        /// <summary>
        /// Returns at once if the screen is already open. Otherwise it creates the per-open
        /// members, the UI, the update hook and the events, then binds the labels. ExpBookInit must
        /// run before KengweiInit and before any click, because both depend on ExpItemLists.
        /// </summary>
        public void Open(int _KengweiIndex,eFormationType opentype = eFormationType.FORMATION_TYPE_NORMAL)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistUpdate();
            RegistNonPersistenEvent();
            mUI2DBase.Show();

            mNonPersistenLogicMember.OpenType = opentype;

            List<PublicEnum.MoneyType> ListLeft = new List<PublicEnum.MoneyType>();
            ListLeft.Add(PublicEnum.MoneyType.MT_TILI);
            ListLeft.Add(PublicEnum.MoneyType.MT_RedDiamond);
            ListLeft.Add(PublicEnum.MoneyType.MT_BlueDiamond);
            ListLeft.Add(PublicEnum.MoneyType.MT_JinBi);
            // The top bar's back button is routed to CloseClick and shows the four listed money
            // types.
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseClick, StrTable.getStr(100928), ListLeft);

            // Each label is found by its path under the UI root. A missing path would leave the
            // member null, and later writes to it would fail.
            mNonPersistenLogicMember.playerlevel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mplayerlevel).GetComponent<UILabel>();
            mNonPersistenLogicMember.nowExp = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mnowExp).GetComponent<UILabel>();
            mNonPersistenLogicMember.maxExp = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mmaxExp).GetComponent<UILabel>();
            mNonPersistenLogicMember.curlevel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mlevel).GetComponent<UILabel>();
            mNonPersistenLogicMember.curattack = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mattack).GetComponent<UILabel>();
            mNonPersistenLogicMember.curspell = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mspell).GetComponent<UILabel>();
            mNonPersistenLogicMember.curarmor = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, marmor).GetComponent<UILabel>();
            mNonPersistenLogicMember.curspellres = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mspellres).GetComponent<UILabel>();
            mNonPersistenLogicMember.curhp = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mhp).GetComponent<UILabel>();
            mNonPersistenLogicMember.slider = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mslider).GetComponent<UISlider>();

            mNonPersistenLogicMember.nextlevel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextlevel).GetComponent<UILabel>();
            mNonPersistenLogicMember.nextattack = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextattack).GetComponent<UILabel>();
            mNonPersistenLogicMember.nextspell = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextspell).GetComponent<UILabel>();
            mNonPersistenLogicMember.nextarmor = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextArmor).GetComponent<UILabel>();
            mNonPersistenLogicMember.nextspellres = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextspellres).GetComponent<UILabel>();
            mNonPersistenLogicMember.nexthp = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextHp).GetComponent<UILabel>();
            mNonPersistenLogicMember.LongNums = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nums).GetComponent<UILabel>();

            mNonPersistenLogicMember.mMaxValue = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMaxValue).GetComponent<UILabel>(); ;
            mNonPersistenLogicMember.mXieGang = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXieGang).GetComponent<UILabel>(); ;

            mNonPersistenLogicMember.MaxLevel = KengweiUpgradeMrg.GetSingleton().GetMaxLevel();

            mNonPersistenLogicMember.shopPar = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shopPar).GetComponent<NGUIParticle>();

            // KengweiIndex and CurKengweiIndex change only when the target position exists, so
            // server updates and sent messages keep matching the position on show.
            KengweiIndex = _KengweiIndex;
            CurKengweiIndex = KengweiIndex;

            //增加进阶属性滑块动画
            mNonPersistenLogicMember.GrowSlider = mUI2DBase.GameObject.transform.FindChild(mslider).GetComponent<AutoGrowSlider>();
            // PlayExpPar is the first value-finish handler. The first long-press step or server
            // exp update swaps in SliderHandel and SliderFinsh, and SliderFinsh then clears both,
            // so PlayExpPar returns only on the next Open.
            mUI2DBase.GameObject.transform.FindChild(mslider).GetComponent<AutoGrowSlider>().mValueFinishHandel = this.PlayExpPar;

            // The three lists are indexed by slot job minus one and are read only in KengweiCut.
            FB = Singleton<GlobalSetup>.GetSingleton().GetHsOpen((int)HsOpen.FB);
            Le = Singleton<GlobalSetup>.GetSingleton().GetHsOpen((int)HsOpen.Le);
            JJCWin = Singleton<GlobalSetup>.GetSingleton().GetHsOpen((int)HsOpen.JJCWin);

            //以坑管理经验书刷新
            ExpBookInit();
            KengweiInit(KengweiIndex);

            OpenPost();
        }

        #region 经验书初始化
        private void ExpBookInit()
        {
            // The loop below reads exactly six configs, so fewer than six EPT_EXP_BAR entries
            // would throw on the index.
            List<GoodsPropertyCfg> expBookCfgs = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfgsByAttri(PublicEnum.EGoodsPropertyType.EPT_EXP_BAR);

            for (int i = 0; i < 6; i++)//6种经验书
            {
                ExpItemInfo mExpItemInfo = new ExpItemInfo();
                mExpItemInfo.id = expBookCfgs[i].mOriginalName;
                mExpItemInfo.count = CommonUtils.GetGoodsCount(expBookCfgs[i].mOriginalName);
                mExpItemInfo.dis = expBookCfgs[i].mDisplayName;
                mExpItemInfo.price = expBookCfgs[i].mPrice;
                // The exp a book grants comes from mCustomParam1 as an int. Int32.Parse throws if
                // that text is not numeric.
                mExpItemInfo.addexp = Int32.Parse(expBookCfgs[i].mCustomParam1);
                mExpItemInfo.levellimit = expBookCfgs[i].mLevelLimt;
                mExpItemInfo.moneytype = expBookCfgs[i].mMoneyType;
                mExpItemInfo.shopprice = expBookCfgs[i].mShopPrice;
                ExpItemLists.Add(mExpItemInfo);

                AnyItemInfo mInfo = new AnyItemInfo();
                mInfo.mID = expBookCfgs[i].mOriginalName;
                mInfo.mPinZhi = (NetProto.PinZhi)(int)expBookCfgs[i].mQuality;
                mInfo.mNum = mExpItemInfo.count;
                mInfo.mName = mExpItemInfo.dis;
                // A click goes to ExpBookClick and a press goes to OnPressed.
                // mDefaultOnPressEnable is false, which leaves the press handling to OnPressed.
                mInfo.mOnClick = this.ExpBookClick;
                mInfo.mOnPress = OnPressed;
                mInfo.mDefaultOnPressEnable = false;
                mInfo.Icon[0] = expBookCfgs[i].mIconAtlasName;
                mInfo.Icon[1] = expBookCfgs[i].mIconSpriteName;
                AnyItemInfos.Add(mInfo);

                GameObject goodsObj = CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoods[i]);
                AnyItemUI anyItem = new AnyItemUI(this, goodsObj, mInfo);

                AnyItemLists.Add(new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoods[i]), mInfo));
                // For example, addexp 500 shows "EXP + 500".
                CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsExp[i]).GetComponent<UILabel>().text = "EXP + " + mExpItemInfo.addexp.ToString();//显示经验
                // Count labels are appended in loop order, so GoodsCountLable[i] matches slot i.
                GoodsCountLable.Add(CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsNum[i]).GetComponent<UILabel>());

                UISprite icon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGoodsIcon[i]).GetComponent<UISprite>();
                // With none owned, the add marker shows once the player reaches the book's
                // levellimit, otherwise the lock shows, and the icon goes grey. With some owned,
                // both markers hide and the icon is bright. RefershGoodInfo repeats this rule.
                if (mInfo.mNum <= 0)
                {
                    if (PlayState.mainPlayer.Attribute.mLevel >= ExpItemLists[i].levellimit)
                    {
                        CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsAdd[i]).SetActive(true);
                        CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsLock[i]).SetActive(false);
                    }
                    else
                    {
                        CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsAdd[i]).SetActive(false);
                        CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsLock[i]).SetActive(true);
                    }

                    BrightGreyIcon(icon, false);
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsAdd[i]).SetActive(false);
                    CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsLock[i]).SetActive(false);
                    BrightGreyIcon(icon, true);
                }
            }
        }
        #endregion

        #region 点击经验书
        /// <summary>
        /// The slot index comes from the object name: "RewardGoodsItem_3" gives the text after the
        /// first "_", which is "3", so the index is 3. A name without that numeric suffix would
        /// throw in Int32.Parse.
        /// </summary>
        private void ExpBookClick(GameObject obj)
        {
            if (IsOnPress)
            {
                return;
            }

            GoodsIndex = Int32.Parse(obj.name.Substring(obj.name.IndexOf("_") + 1));

            // A slot at max level takes no books.
            if(CurrentKengweiLevel >= KengweiUpgradeMrg.GetSingleton().GetMaxLevel())
            {
                BoxMsg(StrTable.getStr(100963));
                return;
            }

            //经验书数量
            if (CommonUtils.GetGoodsCount(ExpItemLists[GoodsIndex].id) <= 0)  //物品数量不足
            {
                if (PlayState.mainPlayer.Attribute.mLevel < ExpItemLists[GoodsIndex].levellimit)
                {
                    string msg = string.Format(StrTable.getStr(100964), ExpItemLists[GoodsIndex].levellimit);
                    BoxMsg(msg);
                    return;
                }

                int moneytype = Convert.ToInt32(GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(ExpItemLists[GoodsIndex].id).mMoneyType);
                int value = PlayState.mainPlayer.Attribute.GetPlayerTypeByMoney(moneytype);
                int goldprice = (int)GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(ExpItemLists[GoodsIndex].id).mShopPrice;
                // For example, 250 coins at price 100 can buy 2, while 50 coins gives 0 and a
                // shortage prompt. A shop price of 0 would throw DivideByZeroException here.
                int affordableCount = value / goldprice;
                if(affordableCount <= 0) //购买资源不足
                {
                    // Money type 1 gets the coin-shortage prompt and any other type gets the other
                    // one, each at its own depth.
                    if(moneytype ==1)//金币
                    {
                        CommonUtils.JinBiLackMsg(goldprice, UI2DBase.DepthLevel.Level_1920);
                    }
                    else
                    {
                        CommonUtils.RMBLackMsg(goldprice, UI2DBase.DepthLevel.Level_1900);
                    }
                    return;
                }
                NewUIModulesManager.GetSingleton().GetUIModules<BuyGoodsUI>().Open(ExpItemLists[GoodsIndex].id);
            }
            else
            {
                // The slot is capped by the player: when it is at or above the player's level and
                // its exp already reaches that level's mNextExp, nothing is sent. Example: player
                // 20, slot 20, NowExp 900, next 800 gives the prompt.
                if(CurrentKengweiLevel >= (int)PlayState.mainPlayer.Attribute.mLevel
                 && NowExp >= KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo((int)PlayState.mainPlayer.Attribute.mLevel).mNextExp)
                {
                    BoxMsg(StrTable.getStr(100965));
                    return;
                }

                // The particle is moved under the clicked item and centred with local position
                // zero, so it plays on that item.
                mNonPersistenLogicMember.shopPar.gameObject.transform.parent = obj.transform;
                mNonPersistenLogicMember.shopPar.gameObject.transform.localPosition = Vector3.zero;
                mNonPersistenLogicMember.shopPar.HandleCreate();

                // Exactly one book is sent. The displayed numbers stay as they are until the
                // server answers through UpdateAttri.
                MsgAddKengWeiExp addKengWeiExp = new MsgAddKengWeiExp();
                CMsgGoods goods = new CMsgGoods();
                goods.oriName = ExpItemLists[GoodsIndex].id;
                goods.count = 1;

                addKengWeiExp.kw_index = (eFormationJob)KengweiIndex;
                addKengWeiExp.use_goods_list.Add(goods);
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgAddKengWeiExp, addKengWeiExp);

                UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_030", UISoundManager.UISoundType._force, 0f);

            }

        }
        #endregion

        #region 长按-送协议
        /// <summary>
        /// Called from LongClickUp with the number of books used locally. 0 means the press ended
        /// before the first step, so nothing is sent.
        /// </summary>
        private void ExpBookClicks(int useCount)
        {
            if (useCount <= 0)//只长按了，无变化
            {
                return;
            }

            MsgAddKengWeiExp addKengWeiExp = new MsgAddKengWeiExp();
            CMsgGoods goods = new CMsgGoods();
            goods.oriName = ExpItemLists[GoodsIndex].id;
            goods.count = useCount;

            addKengWeiExp.kw_index = (eFormationJob)KengweiIndex;
            addKengWeiExp.use_goods_list.Add(goods);
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgAddKengWeiExp, addKengWeiExp);
        }
        #endregion

        /// <summary>
        /// 弹出短提示窗口
        /// </summary>
        /// <param name="msg"></param>
        private void BoxMsg(string msg)
        {
            // The text travels as the "MSG" parameter of a short-prompt event, so the prompt comes
            // from whichever handler receives that event.
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", msg);
            EventManager.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// 坑位当前的属性条
        /// </summary>
        /// <param name="KengWeiIndex"></param>
        private void KengweiInit(int KengWeiIndex)
        {
            // A missing slot only logs a warning and returns, which leaves the previous labels on
            // screen.
            KengWeiInfo mKengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengWeiIndex);
            if (null == mKengWeiInfo)
            {
                Debug.LogWarning("当前坑位为空,空坑位是：" + KengWeiIndex);
                return;
            }

            //进阶信息
            if (mKengWeiInfo != null)
            {
                NowExp = mKengWeiInfo.mCurExp;
                CurrentKengweiLevel = mKengWeiInfo.mLevel;

                // The jinjie row's colortype picks the slot texture from mTextureByPinZhi.
                KengWeiJinJie jinjie = KengWeiJinJieMrg.GetSingleton().GetKengWeiJinJieInfo(Convert.ToInt32(mKengWeiInfo.mJinJieLevel));

                //设置进阶信息UI显示
                UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mKengWeiTexture),
                                                                            mTextureByPinZhi[jinjie.colortype]);
              }

            // The current slot and its server level draw the hero and the attributes before the
            // exp bar is set below.
            OnFreshUI(KengweiIndex,mKengWeiInfo.mLevel);

            int maxlevel = KengweiUpgradeMrg.GetSingleton().GetMaxLevel();

            //当前最大等级
            if(mKengWeiInfo.mLevel >= maxlevel)
            {
                mNonPersistenLogicMember.maxExp.text = "";
                mNonPersistenLogicMember.nowExp.text = "";
                mNonPersistenLogicMember.slider.value = 0.99f;
                mNonPersistenLogicMember.mMaxValue.gameObject.SetActive(true);
                mNonPersistenLogicMember.mXieGang.text ="";
            }
            else
            {
                mNonPersistenLogicMember.mMaxValue.gameObject.SetActive(false);
                mNonPersistenLogicMember.mXieGang.text ="/";
                mNonPersistenLogicMember.maxExp.text = KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(mKengWeiInfo.mLevel).mNextExp.ToString();
                mNonPersistenLogicMember.nowExp.text = NowExp.ToString();
                // 1 / (next / now) equals now / next, so 300 of 1200 gives 0.25. With NowExp 0,
                // next / 0 is float Infinity and 1 / Infinity is 0, so the bar shows empty.
                mNonPersistenLogicMember.slider.value = 1 / ((float)KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(mKengWeiInfo.mLevel).mNextExp / (float)NowExp);
                // A bar that would be exactly full is shown at 0.99 instead.
                mNonPersistenLogicMember.slider.value = (mNonPersistenLogicMember.slider.value == 1.0f) ? 0.99f : mNonPersistenLogicMember.slider.value;
            }

        }
       
        //刷新最大等级的值
        private void RefreshMaxValue()
        {
            mNonPersistenLogicMember.maxExp.text = "";
            mNonPersistenLogicMember.nowExp.text = "";
            mNonPersistenLogicMember.slider.value = 0.99f;
            mNonPersistenLogicMember.mMaxValue.gameObject.SetActive(true);
            mNonPersistenLogicMember.mXieGang.text ="";
        }

        //刷新当前等级的值
        private void NowKwExpInfo(KengweiUpgrade mKengweiUpgrade)
        {
            mNonPersistenLogicMember.mMaxValue.gameObject.SetActive(false);
            mNonPersistenLogicMember.mXieGang.text ="/";

            mNonPersistenLogicMember.maxExp.text = mKengweiUpgrade.mNextExp.ToString();
            mNonPersistenLogicMember.nowExp.text = NowExp.ToString();
            mNonPersistenLogicMember.slider.value = 1 / ((float)mKengweiUpgrade.mNextExp / (float)NowExp);
            mNonPersistenLogicMember.slider.value = (mNonPersistenLogicMember.slider.value == 1.0f) ?0.99f : mNonPersistenLogicMember.slider.value;

        }

        public void KengweiCut(int kengweiindex)
        {
           // Switching to a slot the player does not have shows its unlock requirements, for
           // example job 3 reads index 2 of each list. The current slot is left unchanged.
           KengWeiInfo mKengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiindex);
            if (null == mKengWeiInfo)
            {
                BoxMsg(CommonUtils.KengweiOpenTiaojian(JJCWin[kengweiindex - 1], FB[kengweiindex - 1], Le[kengweiindex - 1]));
                return;
            }
            KengweiIndex = kengweiindex;
            CurKengweiIndex = KengweiIndex;

            AutoGrowSlider mAutoGrowSlider = mUI2DBase.GameObject.transform.FindChild(mslider).GetComponent<AutoGrowSlider>();
            if (mAutoGrowSlider == null)
            {
                Debug.Log("AutoSlider为null");
            }
            else
            {
                // Resets the growth animation so that one started for the previous slot does not
                // keep running on the new slot's bar.
                mAutoGrowSlider.Reset();
            }

            KengWeiJinJie jinjie = KengWeiJinJieMrg.GetSingleton().GetKengWeiJinJieInfo(mKengWeiInfo.mJinJieLevel);
            if (jinjie != null)
            {
                UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mKengWeiTexture),
                                                                            mTextureByPinZhi[jinjie.colortype]);
            }
            else
            {
                Debug.Log("KengWeiJinJie为null,当前进阶等级：" + mKengWeiInfo.mJinJieLevel);
            }

            if (mKengWeiInfo != null)
            {
                CurrentKengweiLevel = mKengWeiInfo.mLevel;
                NowExp = mKengWeiInfo.mCurExp;
            }

            // The row for the slot's level supplies the level passed to OnFreshUI and, below max,
            // the exp bar. A null row only logs, and the later NowKwExpInfo call needs it
            // non-null.
            KengweiUpgrade kwupgrade = KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(mKengWeiInfo.mLevel);

            if (kwupgrade != null)
            {
                OnFreshUI(CurKengweiIndex, kwupgrade.mLevel);
            }
            else
            {
                Debug.Log("KengweiUpgrade为null,当前坑位等级：" + mKengWeiInfo.mJinJieLevel);
            }

            int maxlevel = KengweiUpgradeMrg.GetSingleton().GetMaxLevel();
            //当前最大等级
            if (mKengWeiInfo.mLevel >= maxlevel)
            {
                mNonPersistenLogicMember.maxExp.text = "";
                mNonPersistenLogicMember.nowExp.text = "";
                mNonPersistenLogicMember.slider.value = 0.99f;
                mNonPersistenLogicMember.mMaxValue.gameObject.SetActive(true);
                mNonPersistenLogicMember.mXieGang.text ="";
            }
            else
            {
                NowKwExpInfo(kwupgrade);
            }
        }

        /// <summary>
        /// 界面当前坑位人物信息显示
        /// </summary>
        /// <param name="kengweiIndex"></param>
        /// <param name="level"></param>
        private void OnFreshUI(int kengweiIndex,int level)
        {
            // The hero comes from the formation chosen by OpenType, with mEmWuJiang indexed by the
            // slot job.
            EmBattleInfo emBattleInfo = PlayState.mainPlayer.GetEmBattle(mNonPersistenLogicMember.OpenType);
            int maxlevel = KengweiUpgradeMrg.GetSingleton().GetMaxLevel();

            int wuJiangId = emBattleInfo.mEmWuJiang[kengweiIndex];
            if (0 != wuJiangId)//有武将
            {
                WuJiangPropertyCfg mProp = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)wuJiangId);

                // The sprite name pads the id to two digits: id 7 gives "HK_07" and id 123 gives
                // "HK_123". Id 0 means no hero, so the lock icon and an empty name are shown.
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mWJIcon), "HeadIcon2", String.Format("HK_{0:D2}", wuJiangId));
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mWJName).text = CommonUtils.QualityTextColor(mProp.strName, mProp.mPinZhi);
            }
            else//没武将
            {
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mWJIcon), "JiChuTuBiao3", "MW_suo");
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mWJName).text = "";
            }

            mNonPersistenLogicMember.playerlevel.text = level.ToString();//界面等级显示

            KengWeiInfo mKengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiIndex);
            KengWeiPropertyCfg mCfg = KengWeiPropertyCfgMgr.GetSingleton().GetPropertyCfg((eFormationJob)kengweiIndex);
            int playerlevel = (int)PlayState.mainPlayer.Attribute.mLevel;
            //当前坑位界面属性显示

            UILabel CurrLevelLimit = CommonUtils.GetComponent<UILabel>(mUI2DBase, mCurrLevelLimit);
            // The hint label has three states: below max and below the player's level it shows the
            // string formatted with the player level; below max but level with the player it shows
            // a second string in red; at max it shows a third string in red.
            if (level < maxlevel)
            {
                if (level < playerlevel)
                {
                    CurrLevelLimit.color = new Color(1.0f, 0.7294f, 0.1843f);
                    CurrLevelLimit.text = string.Format(StrTable.getStr(100966),playerlevel);
                }
                else
                {
                    CurrLevelLimit.color = Color.red;
                    CurrLevelLimit.text = StrTable.getStr(100967);
                }
            }
            else
            {
                CurrLevelLimit.color = Color.red;
                CurrLevelLimit.text = StrTable.getStr(100968);
            }

            // The two level labels use the level argument, which during a long press may be the
            // predicted level.
            mNonPersistenLogicMember.curlevel.text = "LV." + level.ToString();

            //当前属性
            mNonPersistenLogicMember.curattack.text = ((int)(mCfg.mAttackPower + mCfg.mAttackPowerGrowUp * (mKengWeiInfo.mLevel - 1))).ToString();
            mNonPersistenLogicMember.curspell.text = ((int)(mCfg.mMagicPower + mCfg.mMagicPowerGrowUp * (mKengWeiInfo.mLevel - 1))).ToString();
            mNonPersistenLogicMember.curarmor.text = ((int)(mCfg.mDefense + mCfg.mDefenseGrowUp * (mKengWeiInfo.mLevel - 1))).ToString();
            mNonPersistenLogicMember.curspellres.text = ((int)(mCfg.mMagicDefense + mCfg.mMagicDefenseGrowUp * (mKengWeiInfo.mLevel - 1))).ToString();
            mNonPersistenLogicMember.curhp.text = ((int)(mCfg.mHP + mCfg.mHPGrowUp * (mKengWeiInfo.mLevel - 1))).ToString();

            //下级属性
            mNonPersistenLogicMember.nextlevel.text = "LV." + (level + 1).ToString();
            mNonPersistenLogicMember.nextattack.text = ((int)(mCfg.mAttackPower + mCfg.mAttackPowerGrowUp * (mKengWeiInfo.mLevel))).ToString();
            mNonPersistenLogicMember.nextarmor.text = ((int)(mCfg.mDefense + mCfg.mDefenseGrowUp * (mKengWeiInfo.mLevel))).ToString();
            mNonPersistenLogicMember.nextspell.text = ((int)(mCfg.mMagicPower + mCfg.mMagicPowerGrowUp * (mKengWeiInfo.mLevel))).ToString();
            mNonPersistenLogicMember.nextspellres.text = ((int)(mCfg.mMagicDefense + mCfg.mMagicDefenseGrowUp * (mKengWeiInfo.mLevel))).ToString();
            mNonPersistenLogicMember.nexthp.text = ((int)(mCfg.mHP + mCfg.mHPGrowUp * (mKengWeiInfo.mLevel))).ToString();

        }

        #region 长按事件
        /// <summary>
        /// Runs once per Update step while an item is held. The book count is read only on the
        /// first step of a press. Then max level, the player-level cap and an empty stock each stop
        /// the step, and each shows its prompt once per press.
        /// </summary>
        private void LongClick()
        {
                if(!IsUseup)
                {
                    CurGoodsCount = CommonUtils.GetGoodsCount(ExpItemLists[GoodsIndex].id);
                    IsUseup = true;
                }
            
                if (CurrentKengweiLevel >= KengweiUpgradeMrg.GetSingleton().GetMaxLevel())
                {
                    if(!IsMaxLevel)
                    {
                        BoxMsg(StrTable.getStr(100969));
                    }
                    IsMaxLevel = true;
                    return;
                }

                if (CurrentKengweiLevel >= System.Convert.ToInt32(PlayState.mainPlayer.Attribute.mLevel)
                 && NowExp >= KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo((int)PlayState.mainPlayer.Attribute.mLevel).mNextExp)
                {
                    if (!IsLevlLimit)
                    {
                        BoxMsg(StrTable.getStr(100970));
                    }
                    IsLevlLimit = true;
                    return;
                }
    

                if (CurGoodsCount <= 0)  //物品数量不足
                {
                    //短提示
                    if (!IsCount)
                    {
                        BoxMsg(StrTable.getStr(100971));
                    }
                    IsCount = true;

                    //添加添加按钮，刷灰色图片
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGoods[GoodsIndex] + "/add").gameObject.SetActive(true);
                    BrightGreyIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGoodsIcon[GoodsIndex]).GetComponent<UISprite>(), false);
                    return;
                }
                else
                {
                    // One book is used locally: the particle plays and the red "x" counter rises,
                    // with its scale tween restarted so each step pulses.
                    mNonPersistenLogicMember.shopPar.HandleCreate();
                    longClickItems += 1;
                    mNonPersistenLogicMember.LongNums.text = "x" + longClickItems.ToString();          //长按红色文字计数
                    mNonPersistenLogicMember.LongNums.GetComponent<TweenScale>().ResetToBeginning();
                    mNonPersistenLogicMember.LongNums.GetComponent<TweenScale>().PlayForward();

                    //下一升级条目
                    int oldnextexp = KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(CurrentKengweiLevel).mNextExp;
                    addslidervalue = CurrentKengweiLevel + (float)NowExp / KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(CurrentKengweiLevel).mNextExp;
                    int oldlevel = CurrentKengweiLevel;
                    AutoGrowSlider mAutoGrowSlider = mUI2DBase.GameObject.transform.FindChild(mslider).GetComponent<AutoGrowSlider>();
                    NowExp += ExpItemLists[GoodsIndex].addexp;
                    // When the new total crosses the old threshold below the player's level,
                    // GetCurLevel works out the predicted level from oldlevel, the total and the
                    // player level. GetCurExp then gives the exp left inside it, and the screen
                    // redraws with a level-up sound.
                    if (CurrentKengweiLevel < System.Convert.ToInt32(PlayState.mainPlayer.Attribute.mLevel)
                        && NowExp >= oldnextexp)
                    {
                        CurrentKengweiLevel = KengweiUpgradeMrg.GetSingleton().GetCurLevel(oldlevel, NowExp, System.Convert.ToInt32(PlayState.mainPlayer.Attribute.mLevel));
                        OnFreshUI(CurKengweiIndex, CurrentKengweiLevel);
                        NowExp = KengweiUpgradeMrg.GetSingleton().GetCurExp(oldlevel, NowExp, CurrentKengweiLevel, System.Convert.ToInt32(PlayState.mainPlayer.Attribute.mLevel));
                        UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_031", UISoundManager.UISoundType._force, 0f);
                    }
                    else
                    {
                        // Without a crossing the level is still recomputed from the same inputs,
                        // but the attributes are not redrawn.
                        CurrentKengweiLevel = KengweiUpgradeMrg.GetSingleton().GetCurLevel(oldlevel, NowExp, System.Convert.ToInt32(PlayState.mainPlayer.Attribute.mLevel));
                    }

                    //设置当前值
                    mNonPersistenLogicMember.maxExp.text = KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(CurrentKengweiLevel).mNextExp.ToString();
                    mNonPersistenLogicMember.nowExp.text = NowExp.ToString();

                    // Only the local copy and the label drop. The real inventory changes after the
                    // server handles the message sent on release.
                    CurGoodsCount -= 1;
                    GoodsCountLable[GoodsIndex].text = CurGoodsCount.ToString();     //物品计数

                    // Once the cap is reached, the animation is reset and the bar jumps to 0.99,
                    // and to the max display at MaxLevel.
                    if (CurrentKengweiLevel >= System.Convert.ToInt32(PlayState.mainPlayer.Attribute.mLevel)
                       && NowExp >= oldnextexp)
                    {
                        mAutoGrowSlider.Reset();
                        mNonPersistenLogicMember.slider.value = 0.99f;

                        if (CurrentKengweiLevel >= mNonPersistenLogicMember.MaxLevel)
                        {    
                            RefreshMaxValue();
                        }

                    }
                    else
                    {
                        // The finish callbacks are set only when none is set, so they are not
                        // reassigned on every step. SliderFinsh clears them again at the end of
                        // the animation.
                        if (null == mAutoGrowSlider.mFinsh)
                        {
                            mAutoGrowSlider.mFinsh = this.SliderFinsh;
                            mAutoGrowSlider.mValueFinishHandel = this.SliderHandel;
                        }

                        // The animation gets the distance between two level-plus-fraction
                        // positions. From 5.25, adding 600 of 1200 gives 5.75, so it gets 0.5.
                        // Levelling to 6 with 100 of 1500 left gives 6.0667, so it gets 0.8167.
                        float curvalue = CurrentKengweiLevel + (float)NowExp / KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(CurrentKengweiLevel).mNextExp;
                        mAutoGrowSlider.AddValue(curvalue - addslidervalue);
                        UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_030", UISoundManager.UISoundType._force, 0f);
                    }
                }
            
        }
        #endregion

        #region  长按-添加item按钮变化
        public void OnPressed(GameObject go, bool state)
        {
            // The index is parsed from the object name in the same way as ExpBookClick.
            GoodsIndex = Int32.Parse(go.name.Substring(go.name.IndexOf("_") + 1));

            // Pressing arms the Update timer, moves the particle under the held item and shows an
            // empty counter. Releasing disarms the timer and sends the result.
            if (state)
            {
                //长按选中
                IsOnPress = true;
                trigger = true;
                mNonPersistenLogicMember.shopPar.gameObject.transform.parent = go.transform;
                mNonPersistenLogicMember.shopPar.gameObject.transform.localPosition = Vector3.zero;
                mNonPersistenLogicMember.LongNums.gameObject.SetActive(true);
                mNonPersistenLogicMember.LongNums.text = "";
            }
            //只是点击直接发收
            else
            {
                IsOnPress = false;
                trigger = false;
                LongClickUp();
            }
        }

        /// <summary>
        /// 长按滑动结束一下初始化，发包
        /// </summary>
        private void LongClickUp()
        {        
                speed = 1f;
                time = 0;
                ExpBookClicks(longClickItems);
                longClickItems = 0;
                IsUseup = false;
                IsLevlLimit = false;
                IsCount = false;
                IsMaxLevel = false;
                mNonPersistenLogicMember.LongNums.gameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// The HunSiCaoZuo module is closed before this one.
        /// </summary>
        private void CloseClick(GameObject go)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<HunSiCaoZuo>().Close();
            Close();
        }

        /// <summary>
        ///获取属性更新的包
        /// </summary>
        /// <param name="info"></param>
        public void UpdateAttri(MsgKengWeiAttriUpdate info)
        {
            // Server updates that arrive while the screen is closed are dropped, because every
            // branch below writes to per-open members.
            if (mState != UIModulesState.open)
            {
                return;
            }

            if (info == null)
            {
                Debug.LogError("RoleLevelUI info is null");
                return;
            }
            switch (info.type)
            {
                case EKengWeiAttriType.E_KWAT_LEVEL:
                    // Only updates for the slot on show are applied. The level label first gets
                    // the bare number, and OnFreshUI then rewrites it with "LV.".
                    if ((int)info.index == CurKengweiIndex)//当前坑位等级刷新
                    {
                        mNonPersistenLogicMember.curlevel.text = info.i_value.ToString();
                        mNonPersistenLogicMember.maxExp.text = KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(info.i_value).mNextExp.ToString();
                        float value = (float)NowExp / KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(CurrentKengweiLevel).mNextExp;
                        if (value > 1)
                        {
                            // value -= value - 1 leaves exactly 1, so the fraction is capped at 1.
                            value -= value - 1;
                        }
                        // The position is saved with the old level before CurrentKengweiLevel is
                        // replaced, so the next exp update animates from where the bar was. Level
                        // 5 with 1300 of 1200 gives 1, and the position is 6.0.
                        addslidervalue = CurrentKengweiLevel + value;
                        CurrentKengweiLevel = info.i_value;
                        OnFreshUI(CurKengweiIndex, info.i_value);
   
                    }
                    break;
                case EKengWeiAttriType.E_KWAT_CUR_EXP:
                    
                    //武将获得更多经验新手引导判断
                    GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mGoods[0]).GetInstanceID());
                    // Any slot's exp change redraws all six book slots, because books were spent.
                    for (int i = 0; i < 6; i++)
                    {
                        RefshRewardItem(i);
                        RefershGoodInfo(i);
                    }
                    // For the slot on show, NowExp takes the server value and the animation target
                    // is the new level plus fraction.
                    if ((int)info.index == CurKengweiIndex)//当前坑位经验值更新
                    {
                        mNonPersistenLogicMember.nowExp.text = info.i_value.ToString();
                        NowExp = info.i_value;
                        IsLevelUp = true;

                        float curvalue = CurrentKengweiLevel + (float)NowExp / KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(CurrentKengweiLevel).mNextExp;

                        AutoGrowSlider mAutoGrowSlider = mUI2DBase.GameObject.transform.FindChild(mslider).GetComponent<AutoGrowSlider>();
                        if (null == mAutoGrowSlider.mFinsh)
                        {
                            mAutoGrowSlider.mFinsh = this.SliderFinsh;
                            mAutoGrowSlider.mValueFinishHandel = this.SliderHandel;
                        }

                        // If the target passes the player's level and the exp fills the level, the
                        // bar is sent to player level + 1; otherwise it goes to the target.
                        // Example: player 20 with target 20.5 and a full level ends at 21. Each
                        // branch subtracts 0.0011.
                        if (curvalue > PlayState.mainPlayer.Attribute.mLevel)
                        {
                            if (NowExp >= KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(CurrentKengweiLevel).mNextExp)
                            {
                                mAutoGrowSlider.AddValue((PlayState.mainPlayer.Attribute.mLevel + 1) - addslidervalue- 0.0011f);
                               
                            }
                            else
                            {
                                mAutoGrowSlider.AddValue(curvalue - addslidervalue - 0.0011f);
                            }
                        }
                        else
                        {
                            mAutoGrowSlider.AddValue(curvalue - addslidervalue -0.0011f);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Plays the level-up sound when the animation's value-finish callback fires.
        /// </summary>
        private void SliderHandel()
        {
            UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_031", UISoundManager.UISoundType._force, 0f);
        }

        //滑块走到最大值
        private void SliderFinsh()
        {
            mNonPersistenLogicMember.GrowSlider.mFinsh = null;
            mNonPersistenLogicMember.GrowSlider.mValueFinishHandel = null;
            if (CurrentKengweiLevel >= mNonPersistenLogicMember.MaxLevel)
            {
                RefreshMaxValue();
                return;
            }
            else
            {
                mNonPersistenLogicMember.slider.value = ((float)NowExp / KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(CurrentKengweiLevel).mNextExp) > 1.0f ? 1f : (float)NowExp / KengweiUpgradeMrg.GetSingleton().GetKengweiUpgradeInfo(CurrentKengweiLevel).mNextExp;
                IsLevelUp = false;
            }
            if (NowExp == 0)
            {
                mNonPersistenLogicMember.slider.value = 0;
            }
            
        }

        /// <summary>
        /// Reads the live count and applies the same add, lock and grey rule as ExpBookInit. In
        /// both loops it runs after RefshRewardItem, so its add marker state is the one that stays.
        /// </summary>
        void RefershGoodInfo(int curGoddsIndex)
        {
            int GoodsCount = CommonUtils.GetGoodsCount(ExpItemLists[curGoddsIndex].id);

            UISprite icon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGoodsIcon[curGoddsIndex]).GetComponent<UISprite>();

            if (GoodsCount <= 0)
            {
                if (PlayState.mainPlayer.Attribute.mLevel >= ExpItemLists[curGoddsIndex].levellimit)
                {
                    CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsAdd[curGoddsIndex]).SetActive(true);
                    CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsLock[curGoddsIndex]).SetActive(false);
                    
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsAdd[curGoddsIndex]).SetActive(false);
                    CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsLock[curGoddsIndex]).SetActive(true);

                }

                BrightGreyIcon(icon, false);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsAdd[curGoddsIndex]).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsLock[curGoddsIndex]).SetActive(false);
                BrightGreyIcon(icon, true);
            }
        }

        /// <summary>
        /// This is static, so it reaches the screen through the module manager and needs that
        /// instance to be open with a live mUI2DBase. It updates the item's count and add marker
        /// and refreshes the AnyItemUI. CurGoodsCount is overwritten each call, so after the loop
        /// over slots 0 to 5 it holds slot 5's count.
        /// </summary>
        public static void RefshRewardItem(int curGoddsIndex)
        {
            UI2DBase mUI2DBases = NewUIModulesManager.GetSingleton().GetUIModules<RoleLevelupUI>().mUI2DBase;
            AnyItemInfos[curGoddsIndex].mNum = CommonUtils.GetGoodsCount(ExpItemLists[curGoddsIndex].id);
            if (AnyItemInfos[curGoddsIndex].mNum <= 0)
            {
                mUI2DBases.GetTransform(mUI2DBases.GameObject.transform, mGoods[curGoddsIndex] + "/add").gameObject.SetActive(true);
                BrightGreyIcon(mUI2DBases.GetTransform(mUI2DBases.GameObject.transform, mGoodsIcon[curGoddsIndex]).GetComponent<UISprite>(), false);
            }
            else
            {
                mUI2DBases.GetTransform(mUI2DBases.GameObject.transform, mGoods[curGoddsIndex] + "/add").gameObject.SetActive(false);
                BrightGreyIcon(mUI2DBases.GetTransform(mUI2DBases.GameObject.transform, mGoodsIcon[curGoddsIndex]).GetComponent<UISprite>(), true);
            }
            AnyItemLists[curGoddsIndex].Refresh(AnyItemInfos[curGoddsIndex]);
            CurGoodsCount = CommonUtils.GetGoodsCount(ExpItemLists[curGoddsIndex].id);

        }

        /// <summary>
        /// Plays the particle under the exp bar. Open registers it as the first value-finish
        /// handler.
        /// </summary>
        private void PlayExpPar()
        {
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, ExpPar).HandleCreate();
        }

        /// <summary>
        /// The colour tints the sprite: white leaves it unchanged, and 0.32 on each channel at full
        /// alpha darkens it to show the empty state.
        /// </summary>
        private static void BrightGreyIcon(UISprite sprite, bool bright)
        {
            if (bright)
            {
                sprite.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                sprite.color = new Color(0.32f, 0.32f, 0.32f, 1f);
            }
        }
    }
}
