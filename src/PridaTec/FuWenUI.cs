/*
 * Drives the rune screen: six rune slots showing levels and upgrade arrows, a detail panel with
 * current and next-level attribute values and upgrade costs, and a timed energy container that
 * fills over a 12-hour window and can then be harvested. Init must run before Open, which builds
 * the 2D UI, caches widget references in a NonPersistenLogicMember, binds buttons, calls
 * RefreshFuwen and selects slot 1; Close undoes this. Harvest and level-up clicks send network
 * requests and record the pending action in mDianJi, and the EN_UPDATE_FUWEN and
 * EN_UPDATE_FUWENLEVEL events that follow redraw the screen. Update runs the countdown and sets
 * isCanGet when the window ends. Static helpers answer whether harvest, upgrade or a red point
 * applies while the screen is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NetProto;
using UnityEngine;
using ProtoBuf;

namespace PridaTec
{
    /// <summary>
    /// Screen module for runes; its per-open widget references live in the static
    /// mNonPersistenLogicMember, which exists only between Open and Close.
    /// </summary>
    class FuWenUI : BaseUI 
    {
       
        /// <summary>
        /// Pending click marker: 0 means none, 1 is set by SendGet for a harvest and 2 by
        /// SendFuwenLevlup for a level-up. OnEvent reads it to end the matching guide step and play
        /// the harvest effect only for replies to this screen's own requests, then sets it back to
        /// 0.
        /// </summary>
        private int mDianJi = 0;
        /// <summary>
        /// Created in Open and set to null in Close, so any code reading it while the screen is
        /// closed sees null; OnEvent, Update and every refresh method dereference it without
        /// checks.
        /// </summary>
        public static FuWenUI.NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Created in Init; the class it holds has no members.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Created in Init with OnEvent as callback and dropped in UnInit, so Open, which registers
        /// events on it, must come after Init.
        /// </summary>
        private EventReceiver mEventReceiver;
        private string mUIName = "FuWenUI";
        /// <summary>
        /// Child names of the six slot objects under FuwenSelect. CutFuWen parses the digit after
        /// the underscore as the slot number, so each name must end in "_" followed by the 1-based
        /// slot index.
        /// </summary>
        private string[] fuwen = new string[] {"Fuwen_1","Fuwen_2","Fuwen_3","Fuwen_4","Fuwen_5","Fuwen_6"};

        /// <summary>
        /// Path of the selection marker that CutFuWen re-parents under the clicked slot.
        /// </summary>
        private string xuanzhong = "FuwenSelect/Xuanzhong";     //选中符文

        private string fuwenicon = "FuwenAttri/FuwenDi/fuwenicon";
        private string fuwenname = "FuwenAttri/FuwenDi/name";
        private string fuwenlevel = "FuwenAttri/FuwenDi/level";

        /// <summary>
        /// Attribute display names, indexed directly by the attribute type number parsed from the
        /// rune config, so the order must follow those type numbers; it has 38 entries, valid for
        /// types 0 to 37, and entries 0 and 1 use the same string id.
        /// </summary>
        private string[] attrienum = {StrTable.getStr(100510u, "Code.txt"),StrTable.getStr(100510u, "Code.txt"),StrTable.getStr(100511u, "Code.txt"),StrTable.getStr(100512u, "Code.txt"),
                                  StrTable.getStr(100513u, "Code.txt"),StrTable.getStr(100571u, "Code.txt"),StrTable.getStr(100531u, "Code.txt"),StrTable.getStr(100532u, "Code.txt"),
                                  StrTable.getStr(100533u, "Code.txt"),StrTable.getStr(100534u, "Code.txt"),StrTable.getStr(100535u, "Code.txt"),StrTable.getStr(100536u, "Code.txt"),
                                  StrTable.getStr(100537u, "Code.txt"),StrTable.getStr(100538u, "Code.txt"),StrTable.getStr(100539u, "Code.txt"),StrTable.getStr(100572u, "Code.txt"),
                                  StrTable.getStr(100541u, "Code.txt"),StrTable.getStr(100542u, "Code.txt"),StrTable.getStr(100543u, "Code.txt"),StrTable.getStr(100544u, "Code.txt"),
                                  StrTable.getStr(100545u, "Code.txt"),StrTable.getStr(100546u, "Code.txt"),StrTable.getStr(100573u, "Code.txt"),StrTable.getStr(100548u, "Code.txt"),
                                  StrTable.getStr(100549u, "Code.txt"),StrTable.getStr(100550u, "Code.txt"),StrTable.getStr(100551u, "Code.txt"),StrTable.getStr(100552u, "Code.txt"),
                                  StrTable.getStr(100553u, "Code.txt"),StrTable.getStr(100554u, "Code.txt"),StrTable.getStr(100555u, "Code.txt"),StrTable.getStr(100556u, "Code.txt"),
                                  StrTable.getStr(100557u, "Code.txt"),StrTable.getStr(100558u, "Code.txt"),StrTable.getStr(100559u, "Code.txt"),StrTable.getStr(100560u, "Code.txt"),
                                  StrTable.getStr(100561u, "Code.txt"),StrTable.getStr(100562u, "Code.txt")};
        private string[] fuwenIcon = {"FW_peizhi2","FW_peizhi6","FW_peizhi5","FW_peizhi4","FW_peizhi3","FW_peizhi1"};

        /// <summary>
        /// Paths of the six current-value labels in the detail panel; Open fills CurAttri from them
        /// in this order.
        /// </summary>
        private string[] attri = new string[] { "FuwenAttri/Attri/attri1", "FuwenAttri/Attri/attri2", "FuwenAttri/Attri/attri3", "FuwenAttri/Attri/attri4", "FuwenAttri/Attri/attri5", "FuwenAttri/Attri/attri6" };
        /// <summary>
        /// Paths of the six next-level value labels, each a child of the matching current-value
        /// label; Open fills NextAttri in the same order so CurAttri[i] and NextAttri[i] belong to
        /// one row.
        /// </summary>
        private string[] nextattri = new string[] { "FuwenAttri/Attri/attri1/nextvalye", "FuwenAttri/Attri/attri2/nextvalye", "FuwenAttri/Attri/attri3/nextvalye", "FuwenAttri/Attri/attri4/nextvalye", "FuwenAttri/Attri/attri5/nextvalye", "FuwenAttri/Attri/attri6/nextvalye" };

        /// <summary>
        /// Label showing the energy cost of the next level; energyTrans below is its parent sprite,
        /// which RefreshAttri fades and moves.
        /// </summary>
        private string energy = "FuwenAttri/levelup/nengliang/num";
        /// <summary>
        /// Label showing the essence cost of the next level; jinghuaTrans is its parent sprite.
        /// </summary>
        private string jinghua = "FuwenAttri/levelup/jinghua/num";

        private string levelupBtn = "FuwenAttri/levelup/LevelUpBtn";

        /// <summary>
        /// Countdown label until the container can be harvested.
        /// </summary>
        private string getTime = "FuwenSelect/getTime";
        /// <summary>
        /// Fill sprite of the container; its fillAmount is the share of the wait already elapsed.
        /// </summary>
        private string fuwenyeti = "FuwenSelect/fuwenboli/fwyeti";
        private string shouhuoBtn = "FuwenSelect/shouhuoBtn";

        private string peizhiBtn = "Btn/fwpeizhiBtn";
        private string jiasuBtn = "Btn/jiasuBtn";
        private string gonghuihuzhu = "Btn/gonghuiBtn";
        private string gonghuihuzhuhongdian = "Btn/gonghuiBtn/HongDian";

        /// <summary>
        /// Label shown instead of the costs when the player level is below the next rune level's
        /// requirement.
        /// </summary>
        private string levellimit = "FuwenAttri/levelup/LevelLimit";
        private string energyTrans = "FuwenAttri/levelup/nengliang";
        private string jinghuaTrans = "FuwenAttri/levelup/jinghua";
        private string levelup = "FuwenAttri/levelup";

        /// <summary>
        /// Label shown in place of the level-up block when the selected rune is at the top level.
        /// </summary>
        private string maxlevel = "FuwenSelect/maxlevel";

        /// <summary>
        /// Particle effect drawn at the liquid surface; RefreshFuwen sizes and places it from the
        /// fill amount.
        /// </summary>
        private string yetiPar = "FuwenSelect/fuwenboli/FWParGob/Particle";
        /// <summary>
        /// Particle whose position OnEvent uses as the spot for the harvest effect.
        /// </summary>
        private string shouhuoPar = "FuwenSelect/ShouhuoPar";

        /// <summary>
        /// Container of the attribute rows; RefreshAttri shifts it right when the rune is at max
        /// level.
        /// </summary>
        private string attriTrans = "FuwenAttri/Attri";
        private string mBaoDianTiShi = "FuwenAttri/BaoDian";


        /// <summary>
        /// Selected slot, 1-based to match FuWenData keys; set by CutFuWen and reused by OnEvent
        /// and SendFuwenLevlup, and reset to 1 on every Open.
        /// </summary>
        private int FuwenIndex = 1;


        //监听事件
        private void RegistNonPersistenEvent()
        {
            // Both events arrive after the server applies a harvest or a level-up; OnEvent redraws
            // the screen for each.
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_FUWEN);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_FUWENLEVEL);
        }

        /// <summary>
        /// Mirrors RegistNonPersistenEvent and is called from Close, so the receiver gets no rune
        /// events while the screen is closed.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_FUWEN);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_FUWENLEVEL);
        }

        //! 初始化
        public override void Init()
        {
            // Only creates helpers and sets the state; widgets are built in Open.
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            mState = UIModulesState.init;
        }

        //! 反初始化
        public override void UnInit()
        {
            // Stops Update calls; the receiver is dropped here, so Open cannot be used again until
            // Init runs.
            UnRegistUpdate();

            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        //! 关闭
        public override void Close()
        {
            // Closing twice or before opening does nothing, which keeps the teardown below from
            // dereferencing the nulled members.
            if (mState != UIModulesState.open)
                return;

            // Restores the UIs hidden by HideAll in Open.
            Singleton<UIManager>.GetSingleton().RestoreHideAll();

            UnRegistUpdate();
            UnRegistNonPersistenEvent();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FuWenHuZhuPoint>().UnRegisterGameObject();
            // The member object is nulled right after, so nothing may reach it between here and
            // the next Open.
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;

            mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;

            mState = UIModulesState.close;

            // Cleared so the next Open starts in countdown mode until Update finds the window has
            // ended.
            isCanGet = false;
           
            // Undoes the back-button registration made in Open.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
            ClosePost("");
        }

        //! Event监听
        private bool OnEvent(Event evt)
        {
            // Returns false for every event, including the two handled ones.
            switch (evt.GetName())
            { 
                case EEventName.EN_UPDATE_FUWEN:

                    // Only when this screen sent the harvest request: ends the guide step on the
                    // harvest button and plays the effect at ShouHuoPar, whose position in the
                    // screen is its parent's local position plus its own, since it is nested one
                    // level deeper than the effect's space.
                    if (mDianJi == 1)
                    {
                    
                        GuideUI.Instance().GuideEnd(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shouhuoBtn).gameObject.GetInstanceID());
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PlayUIEffect>().Open("eff_ui_lw_fuwenpy_dj", 1.2f, mNonPersistenLogicMember.ShouHuoPar.transform.parent.localPosition.x + mNonPersistenLogicMember.ShouHuoPar.transform.localPosition.x,
                                                                                                        mNonPersistenLogicMember.ShouHuoPar.transform.parent.localPosition.y + mNonPersistenLogicMember.ShouHuoPar.transform.localPosition.y, () => { });
                        mDianJi = 0;
                    }
  
                    // isCanGet is cleared before the refresh, so RefreshFuwen shows the countdown
                    // from the new start time.
                    isCanGet = false;
                    // Redraws slots, the container and the selected rune's details from the
                    // updated player data.
                    RefreshFuwen();
                    RefreshAttri(FuwenIndex);
                    break;
                case EEventName.EN_UPDATE_FUWENLEVEL:
                    
                    // Only when this screen sent the level-up request is the guide step on the
                    // level-up button ended here; rejected requests end it in SendFuwenLevlup
                    // instead.
                    if (mDianJi == 2)
                    {
                        GuideUI.Instance().GuideEnd(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, levelupBtn).gameObject.GetInstanceID());
                        mDianJi = 0;
                    }
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_048");
                    RefreshFuwen();
                    // Passes true so RefreshAttri replays the scale tween on the next-level
                    // labels.
                    RefreshAttri(FuwenIndex, true);
                    break;
            }
            return false;
        }


        /// <summary>
        /// True once the wait has ended: the harvest button is shown, the countdown is faded and
        /// the speed-up button hidden. Set by Update, cleared by OnEvent on harvest and by Close.
        /// </summary>
        private bool isCanGet;
        /// <summary>
        /// Seconds summed in Update; it is set back to 0 at the end of every pass that runs the
        /// countdown.
        /// </summary>
        private float time;
        /// <summary>
        /// Does nothing while isCanGet is true, so after the wait ends the screen stays in harvest
        /// mode until an EN_UPDATE_FUWEN event clears the flag.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (!isCanGet)
            {
                // Remaining time is the start time plus 12 hours minus client time; ParseExact
                // throws FormatException if the start time is not in the yyyy-MM-dd HH:mm:ss form.
                // Example: start 08:00, now 17:30 gives 2h30m left.
                TimeSpan time1 =
                    DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None) +
                     new TimeSpan(12, 0, 0) - CommonUtils.ClientTimeNow;

                // Only the Hours, Minutes and Seconds parts are shown, which covers the whole
                // value while it stays under one day.
                mNonPersistenLogicMember.GetTimeLable.text = string.Format(StrTable.getStr(100563u, "Code.txt"), time1.Hours, time1.Minutes, time1.Seconds);

                time += UnityEngine.Time.deltaTime;
                if (time > 30)
                {
                    float offset = (float)(mNonPersistenLogicMember.FuwenYeTi.fillAmount > 0.5 ? 0.5 - (1 - mNonPersistenLogicMember.FuwenYeTi.fillAmount) : 0.5 - mNonPersistenLogicMember.FuwenYeTi.fillAmount);

                    // Same surface sizing as in RefreshFuwen, but outside the 0.03 to 0.97 range
                    // the particle object is deactivated rather than scaled to zero.
                    if (mNonPersistenLogicMember.FuwenYeTi.fillAmount > 0.03 && mNonPersistenLogicMember.FuwenYeTi.fillAmount < 0.97)
                    {
                        mNonPersistenLogicMember.YeTiPar.transform.localScale =
                      new Vector3((float)Math.Sqrt((Math.Pow(165, 2) - (float)Math.Pow(330 * offset, 2))) * 2, 270 - 457.4468f * offset, 0);

                        if (mNonPersistenLogicMember.FuwenYeTi.fillAmount >= 0.3f)
                        {
                            mNonPersistenLogicMember.YeTiPar.transform.localPosition =
                                new Vector3(0, 170 * mNonPersistenLogicMember.FuwenYeTi.fillAmount, 0);
                        }
                        else
                        {
                            mNonPersistenLogicMember.YeTiPar.transform.localPosition =
                                new Vector3(0, 170 * mNonPersistenLogicMember.FuwenYeTi.fillAmount - (4 - (-20) * (0.2f - mNonPersistenLogicMember.FuwenYeTi.fillAmount)), 0);
                        }
                    }
                    else
                    {
                        mNonPersistenLogicMember.YeTiPar.gameObject.SetActive(false);
                    }
                }
                // At or past the end of the window, switches to harvest mode; isCanGet then stops
                // further passes.
                if (time1 <= new TimeSpan(0, 0, 0))
                {
                    isCanGet = true;
                    mNonPersistenLogicMember.ShouhuoBtn.SetActive(true);
                    mNonPersistenLogicMember.GetTimeLable.alpha = 0.02f;
                    mNonPersistenLogicMember.JiasuBtn.SetActive(false);
                }
                time = 0;
            }
        }

        //! 打开
        public void Open(PyxAndFuWenConfigUI.ConfigName type = PyxAndFuWenConfigUI.ConfigName.OnlyFuWen)
        {
            // A second Open while open is ignored, so widgets and bindings are never created
            // twice.
            if (mState == UIModulesState.open)
                return;

            // Must exist before anything below stores widget references in it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);

            // Hides every other 2D UI except this one; Close calls RestoreHideAll to bring them
            // back.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });

            mState = UIModulesState.open;
            // Update and the events start only after the member object exists, since both use it.
            RegistUpdate();
            RegistNonPersistenEvent();

            mUI2DBase.Show();
            // The top bar gets a back handler that calls Close, plus a title and four currency
            // types to display.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(new UIEventListener.VoidDelegate(CloseClick),StrTable.getStr(100574u, "Code.txt"),new List<PublicEnum.MoneyType>(){PublicEnum.MoneyType.MT_RedDiamond,
                PublicEnum.MoneyType.MT_BlueDiamond,PublicEnum.MoneyType.MT_FWJINGHUA,PublicEnum.MoneyType.MT_FWPOW});
            
            // With the FuWen config type the setup button is hidden and the union button moved to
            // a fixed spot; the default OnlyFuWen keeps the prefab layout.
            if (type == PyxAndFuWenConfigUI.ConfigName.FuWen)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, peizhiBtn).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, gonghuihuzhu).localPosition = new Vector3(-178f, -273.86f, 0f);
            }
            // Each slot gets the atlas and sprite names of its rune config, looked up by the
            // 1-based slot number.
            mNonPersistenLogicMember.Fuwen1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "FuwenSelect/" + fuwen[0]);
            CommonUtils.SetIcon(mNonPersistenLogicMember.Fuwen1.FindChild("icon").GetComponent<UISprite>(),
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(1).AtlasAprite[0],
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(1).AtlasAprite[1]);

            mNonPersistenLogicMember.Fuwen2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "FuwenSelect/" + fuwen[1]);
            CommonUtils.SetIcon(mNonPersistenLogicMember.Fuwen2.FindChild("icon").GetComponent<UISprite>(),
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(2).AtlasAprite[0],
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(2).AtlasAprite[1]);

            mNonPersistenLogicMember.Fuwen3 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "FuwenSelect/" + fuwen[2]);
            CommonUtils.SetIcon(mNonPersistenLogicMember.Fuwen3.FindChild("icon").GetComponent<UISprite>(),
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(3).AtlasAprite[0],
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(3).AtlasAprite[1]);

            mNonPersistenLogicMember.Fuwen4 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "FuwenSelect/" + fuwen[3]);
            CommonUtils.SetIcon(mNonPersistenLogicMember.Fuwen4.FindChild("icon").GetComponent<UISprite>(),
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(4).AtlasAprite[0],
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(4).AtlasAprite[1]);

            mNonPersistenLogicMember.Fuwen5 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "FuwenSelect/" + fuwen[4]);
            CommonUtils.SetIcon(mNonPersistenLogicMember.Fuwen5.FindChild("icon").GetComponent<UISprite>(),
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(5).AtlasAprite[0],
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(5).AtlasAprite[1]);

            mNonPersistenLogicMember.Fuwen6 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "FuwenSelect/" + fuwen[5]);
            CommonUtils.SetIcon(mNonPersistenLogicMember.Fuwen6.FindChild("icon").GetComponent<UISprite>(),
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(6).AtlasAprite[0],
                Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(6).AtlasAprite[1]);

            mNonPersistenLogicMember.XunzhongFW = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, xuanzhong);
            mNonPersistenLogicMember.FuwenIcon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, fuwenicon).GetComponent<UISprite>();
            mNonPersistenLogicMember.FuwenName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, fuwenname).GetComponent<UILabel>();
            mNonPersistenLogicMember.FuwenLevel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, fuwenlevel).GetComponent<UILabel>();
            mNonPersistenLogicMember.Energy = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, energy).GetComponent<UILabel>();
            mNonPersistenLogicMember.Jinghua = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinghua).GetComponent<UILabel>();
            mNonPersistenLogicMember.FuwenYeTi = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, fuwenyeti).GetComponent<UISprite>();
            mNonPersistenLogicMember.GetTimeLable = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, getTime).GetComponent<UILabel>();
            mNonPersistenLogicMember.ShouhuoBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shouhuoBtn).gameObject;
            mNonPersistenLogicMember.JiasuBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jiasuBtn).gameObject;

            mNonPersistenLogicMember.LevelLimit = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, levellimit).GetComponent<UILabel>();

            mNonPersistenLogicMember.EnergyTrans = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, energyTrans).GetComponent<UISprite>();
            mNonPersistenLogicMember.JinghuaTrans = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinghuaTrans).GetComponent<UISprite>();
            mNonPersistenLogicMember.LevelUp = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, levelup).GetComponent<UIWidget>();

            mNonPersistenLogicMember.MaxLevel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, maxlevel).GetComponent<UILabel>();

            mNonPersistenLogicMember.YeTiPar = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, yetiPar).GetComponent<NGUIParticle>();
            mNonPersistenLogicMember.AttTrans = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attriTrans);

            mNonPersistenLogicMember.ShouHuoPar = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shouhuoPar).GetComponent<NGUIParticle>();

            // Fuwen1 is added twice so list index i equals the 1-based slot number that
            // RefreshFuwen uses for FuWenData; index 0 is not read by the shown code.
            mNonPersistenLogicMember.FuwenList.Clear();
            mNonPersistenLogicMember.FuwenList.Add(mNonPersistenLogicMember.Fuwen1);
            mNonPersistenLogicMember.FuwenList.Add(mNonPersistenLogicMember.Fuwen1);
            mNonPersistenLogicMember.FuwenList.Add(mNonPersistenLogicMember.Fuwen2);
            mNonPersistenLogicMember.FuwenList.Add(mNonPersistenLogicMember.Fuwen3);
            mNonPersistenLogicMember.FuwenList.Add(mNonPersistenLogicMember.Fuwen4);
            mNonPersistenLogicMember.FuwenList.Add(mNonPersistenLogicMember.Fuwen5);
            mNonPersistenLogicMember.FuwenList.Add(mNonPersistenLogicMember.Fuwen6);

            // Cleared before filling so each list holds exactly six labels in slot-row order.
            mNonPersistenLogicMember.CurAttri.Clear();
            mNonPersistenLogicMember.Attri1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attri[0]).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attri[1]).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri3 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attri[2]).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri4 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attri[3]).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri5 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attri[4]).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri6 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attri[5]).GetComponent<UILabel>();
            mNonPersistenLogicMember.CurAttri.Add(mNonPersistenLogicMember.Attri1);
            mNonPersistenLogicMember.CurAttri.Add(mNonPersistenLogicMember.Attri2);
            mNonPersistenLogicMember.CurAttri.Add(mNonPersistenLogicMember.Attri3);
            mNonPersistenLogicMember.CurAttri.Add(mNonPersistenLogicMember.Attri4);
            mNonPersistenLogicMember.CurAttri.Add(mNonPersistenLogicMember.Attri5);
            mNonPersistenLogicMember.CurAttri.Add(mNonPersistenLogicMember.Attri6);

            mNonPersistenLogicMember.NextAttri.Clear();
            mNonPersistenLogicMember.NextAttri1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextattri[0]).GetComponent<UILabel>();
            mNonPersistenLogicMember.NextAttri2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextattri[1]).GetComponent<UILabel>();
            mNonPersistenLogicMember.NextAttri3 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextattri[2]).GetComponent<UILabel>();
            mNonPersistenLogicMember.NextAttri4 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextattri[3]).GetComponent<UILabel>();
            mNonPersistenLogicMember.NextAttri5 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextattri[4]).GetComponent<UILabel>();
            mNonPersistenLogicMember.NextAttri6 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nextattri[5]).GetComponent<UILabel>();
            mNonPersistenLogicMember.NextAttri.Add(mNonPersistenLogicMember.NextAttri1);
            mNonPersistenLogicMember.NextAttri.Add(mNonPersistenLogicMember.NextAttri2);
            mNonPersistenLogicMember.NextAttri.Add(mNonPersistenLogicMember.NextAttri3);
            mNonPersistenLogicMember.NextAttri.Add(mNonPersistenLogicMember.NextAttri4);
            mNonPersistenLogicMember.NextAttri.Add(mNonPersistenLogicMember.NextAttri5);
            mNonPersistenLogicMember.NextAttri.Add(mNonPersistenLogicMember.NextAttri6);

            // Every slot button calls CutFuWen with its own object, whose name gives the slot
            // number.
            for (int i = 0; i < fuwen.Length; i++)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "FuwenSelect/" + fuwen[i]).gameObject, 4, new UIEventListener.VoidDelegate[] { CutFuWen }, null, null);
            }
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, levelupBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { SendFuwenLevlup }, null, null);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shouhuoBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { SendGet }, null, null);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jiasuBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { JiasuClick }, null, null);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, peizhiBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { FwPeizhiClick }, null, null);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, gonghuihuzhu).gameObject, 4, new UIEventListener.VoidDelegate[] { GongHuiHuZhu }, null, null);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoDianTiShi).gameObject, 4, new UIEventListener.VoidDelegate[] { mBaoDianTiShiOnClick }, null, null);

            // Particle is set up before RefreshFuwen positions and scales it.
            mNonPersistenLogicMember.YeTiPar.HandleCreate();
            // Ties the union button's red dot to the red point system; Close unregisters it.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FuWenHuZhuPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, gonghuihuzhuhongdian));
            // All widget references are set by now; RefreshFuwen and CutFuWen read them without
            // null checks.
            RefreshFuwen();
            // Selecting slot 1 is the first CutFuWen call, so count1 becomes 1 and no click sound
            // plays.
            CutFuWen(mNonPersistenLogicMember.Fuwen1.gameObject);
            // Finishes the open sequence, paired with ClosePost in Close.
            OpenPost();
        }

        //刷新符文
        private void RefreshFuwen()
        {
            TimeSpan time1;
            // Runs over slots 1 to 6; FuWenData must have entries for each and the level table
            // must contain each current level.
            for (int i = 1; i <= fuwen.Length; i++)
            {
                FuwenLevelAttri mInfo = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetInfo(PlayState.mainPlayer.mCompleteMember.FuWenData[i].level);
                mNonPersistenLogicMember.FuwenList[i].FindChild("level").GetComponent<UILabel>().text = "LV." + PlayState.mainPlayer.mCompleteMember.FuWenData[i].level;
                // The upgrade arrow needs all four: player level at least the requirement, energy
                // and essence at least the costs, and a level below the table size, which the code
                // treats as the max level. These are the FWCanShengJi tests plus the max-level
                // cap.
                if (PlayState.mainPlayer.Attribute.mLevel >= mInfo.nextPlayerLevel && PlayState.mainPlayer.Attribute.FuWenPow >= mInfo.nextEnergy && PlayState.mainPlayer.Attribute.FuWenJingHua >= mInfo.nextEssence && PlayState.mainPlayer.mCompleteMember.FuWenData[i].level < Singleton<FuwenLevelAttriMgr>.GetSingleton().FuwenLevelAttriDic.Count)
                {
                    mNonPersistenLogicMember.FuwenList[i].FindChild("jiantou").gameObject.SetActive(true);
                }
                else
                {
                    mNonPersistenLogicMember.FuwenList[i].FindChild("jiantou").gameObject.SetActive(false);
                }
            }

            // Same remaining time as in Update; RefreshFuwen itself never sets isCanGet and only
            // draws the mode the flag is in.
            time1 =
                    DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None) +
                    new TimeSpan(12, 0, 0) - CommonUtils.ClientTimeNow;

            if (!isCanGet)
            {
                mNonPersistenLogicMember.ShouhuoBtn.SetActive(false);
                mNonPersistenLogicMember.GetTimeLable.alpha = 1f;
                mNonPersistenLogicMember.JiasuBtn.SetActive(true);
                // Fill is 1 minus remaining minutes over the window in minutes from
                // FuwenParamMgr's first parameter, while the countdown uses a fixed 12 hours.
                // Example: parameter 12 and 3h 0m left gives 1 - 180/720 = 0.75.
                mNonPersistenLogicMember.FuwenYeTi.fillAmount = 1 - ((float)((time1.Hours * 60) + time1.Minutes) / (int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[0]) * 60));
                // Offset is the distance of the fill from 0.5: 0.75 gives 0.5 - 0.25 = 0.25, and
                // 0.2 gives 0.3.
                float offset = (float)(mNonPersistenLogicMember.FuwenYeTi.fillAmount > 0.5 ? 0.5 - (1 - mNonPersistenLogicMember.FuwenYeTi.fillAmount) : 0.5 - mNonPersistenLogicMember.FuwenYeTi.fillAmount);
                // Between 0.03 and 0.97 the surface particle is reactivated and sized, undoing the
                // deactivation Update may have done.
                if (mNonPersistenLogicMember.FuwenYeTi.fillAmount > 0.03 && mNonPersistenLogicMember.FuwenYeTi.fillAmount < 0.97)
                {
                    mNonPersistenLogicMember.YeTiPar.gameObject.SetActive(true);
                    // Width is the chord of a circle of radius 165 at height 330 times offset from
                    // the middle, doubled; height shrinks with offset. Example offset 0.25: 2 ×
                    // sqrt(27225 - 6806.25) ≈ 285.8 wide and 270 - 114.4 ≈ 155.6 high.
                    mNonPersistenLogicMember.YeTiPar.transform.localScale =
                        new Vector3((float)System.Math.Sqrt((Math.Pow(165, 2) - (float)Math.Pow(330 * offset, 2))) * 2, 270 - 457.4468f * offset, 0);

                    // At fill 0.3 or more the surface sits at 170 times the fill, for example
                    // 127.5 at 0.75.
                    if (mNonPersistenLogicMember.FuwenYeTi.fillAmount >= 0.3f)
                    {
                        mNonPersistenLogicMember.YeTiPar.transform.localPosition =
                            new Vector3(0, 170 * mNonPersistenLogicMember.FuwenYeTi.fillAmount, 0);
                    }
                    else
                    {
                        // Below 0.3 the height is lowered by 4 + 20 × (0.2 - fill); at 0.1 this
                        // gives 17 - 6 = 11, at 0.25 it gives 42.5 - 3 = 39.5.
                        mNonPersistenLogicMember.YeTiPar.transform.localPosition =
                            new Vector3(0, 170 * mNonPersistenLogicMember.FuwenYeTi.fillAmount - (4 - (-20) * (0.2f - mNonPersistenLogicMember.FuwenYeTi.fillAmount)), 0);
                    }
                }
                else
                    mNonPersistenLogicMember.YeTiPar.gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                // Harvest mode: button shown, countdown faded, speed-up hidden and surface
                // particle off; the fill uses the same formula as above.
                mNonPersistenLogicMember.ShouhuoBtn.SetActive(true);
                mNonPersistenLogicMember.GetTimeLable.alpha = 0.02f;
                mNonPersistenLogicMember.JiasuBtn.SetActive(false);
                mNonPersistenLogicMember.FuwenYeTi.fillAmount = 1 - ((float)((time1.Hours * 60) + time1.Minutes) / (int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[0]) * 60));
                mNonPersistenLogicMember.YeTiPar.gameObject.SetActive(false);
            }
        }

        //选中符文
        private void CutFuWen(GameObject slot)
        {
            // Counts selections for this open; only the first, made by Open, is silent.
            mNonPersistenLogicMember.count1 = mNonPersistenLogicMember.count1 + 1;
            if (mNonPersistenLogicMember.count1!=1)
            {             
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001");
            }
            // Slot number is the text after the first underscore in the object name, for example
            // "Fuwen_4" gives 4; a name without a digit there makes int.Parse throw.
            FuwenIndex = int.Parse(slot.name.Substring(slot.name.IndexOf("_") + 1));
            // Setting a Unity parent keeps the world transform, so the local position and scale
            // are reset right after to center the marker on the slot at normal size.
            mNonPersistenLogicMember.XunzhongFW.parent = slot.transform;
            mNonPersistenLogicMember.XunzhongFW.localPosition = Vector3.zero;

            mNonPersistenLogicMember.XunzhongFW.transform.localScale = new Vector3(1, 1, 1);
            RefreshAttri(FuwenIndex);
        }

        //刷新符文详细信息
        private void RefreshAttri(int fuwenindex,bool donghua = false)
        {
            // Reads the selected rune's data and the level table row for its current level, which
            // holds the next level's requirement and costs.
            FuWen fuwen = PlayState.mainPlayer.mCompleteMember.FuWenData[fuwenindex];
            FuwenLevelAttri Info = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetInfo(PlayState.mainPlayer.mCompleteMember.FuWenData[fuwenindex].level);
            CommonUtils.SetIcon(mNonPersistenLogicMember.FuwenIcon, Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(fuwenindex).AtlasAprite[0], Singleton<FuwenAttriMgr>.GetSingleton().GetFuwenAttriDicInfo(fuwenindex).AtlasAprite[1]);
            mNonPersistenLogicMember.FuwenName.text = fuwen.Cfg.name;
            mNonPersistenLogicMember.FuwenLevel.text = "LV." + fuwen.level;
            // All six rows are faded first; only the rows the rune config lists are shown again
            // below, so a rune with fewer attributes leaves the rest nearly invisible.
            for (int i = 0; i < mNonPersistenLogicMember.CurAttri.Count; i++)
            {
                mNonPersistenLogicMember.CurAttri[i].alpha = 0.004f;
                mNonPersistenLogicMember.NextAttri[i].alpha = 0.004f;
            }

            // The config may list at most six attribute types, since there are six label rows;
            // each entry is parsed as the type number used by AttriValue and attrienum.
            for (int i = 0; i < fuwen.Cfg.attri.Length; i++)
            {
                mNonPersistenLogicMember.CurAttri[i].alpha = 1f;
                mNonPersistenLogicMember.NextAttri[i].alpha = 1f;
                // Restarts the TweenScale on the next-value label from its start; used after a
                // level-up.
                if (donghua)
                {
                    var tween = mNonPersistenLogicMember.NextAttri[i].transform.GetComponent<TweenScale>();
                    tween.enabled = true;
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }

                // A value of 0 at the current level is drawn as a locked attribute.
                int curNum = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetAttriValue(fuwen.level, int.Parse(fuwen.Cfg.attri[i]));

                // Locked case: the current label shows GetAttriByLvel with false, greyed and
                // without arrow, and the next label turns red with text formatted from
                // GetAttriByLvel with true.
                if (curNum == 0)
                {
                    float value = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetAttriByLvel(int.Parse(fuwen.Cfg.attri[i]), false);
                    mNonPersistenLogicMember.CurAttri[i].text = string.Format("+{0}", AttriValue(int.Parse(fuwen.Cfg.attri[i]), value));
                    mNonPersistenLogicMember.CurAttri[i].transform.FindChild("jiantou").GetComponent<UISprite>().alpha = 0.004f;
                    mNonPersistenLogicMember.CurAttri[i].transform.FindChild("Name").GetComponent<UILabel>().text = attrienum[int.Parse(fuwen.Cfg.attri[i])];
                    BrightGreyLable(mNonPersistenLogicMember.CurAttri[i], false);
                    mNonPersistenLogicMember.NextAttri[i].color = Color.red;
                    mNonPersistenLogicMember.NextAttri[i].text = string.Format(StrTable.getStr(100575u, "Code.txt"), Singleton<FuwenLevelAttriMgr>.GetSingleton().GetAttriByLvel(int.Parse(fuwen.Cfg.attri[i]), true));
                }
                else
                {
                    // Unlocked case: bright label with arrow and a green next label holding the
                    // value at level + 1, both formatted by AttriValue.
                    mNonPersistenLogicMember.CurAttri[i].text = string.Format("+{0}", AttriValue(int.Parse(fuwen.Cfg.attri[i]), curNum));
                    mNonPersistenLogicMember.CurAttri[i].transform.FindChild("Name").GetComponent<UILabel>().text = attrienum[int.Parse(fuwen.Cfg.attri[i])];
                    BrightGreyLable(mNonPersistenLogicMember.CurAttri[i], true);
                    mNonPersistenLogicMember.CurAttri[i].transform.FindChild("jiantou").GetComponent<UISprite>().alpha = 1f;
                    mNonPersistenLogicMember.NextAttri[i].color = Color.green;
                    int nextnum = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetAttriValue(fuwen.level + 1, int.Parse(fuwen.Cfg.attri[i]));
                    mNonPersistenLogicMember.NextAttri[i].text = string.Format("+{0}", AttriValue(int.Parse(fuwen.Cfg.attri[i]), nextnum));
                }

                // At or past the table size the rune counts as max level: arrows and next values
                // are hidden, the rows shift right by 100 and the next header is hidden.
                if (PlayState.mainPlayer.mCompleteMember.FuWenData[fuwenindex].level >= Singleton<FuwenLevelAttriMgr>.GetSingleton().FuwenLevelAttriDic.Count)
                {
                    mNonPersistenLogicMember.CurAttri[i].transform.FindChild("jiantou").GetComponent<UISprite>().alpha = 0.004f;
                    mNonPersistenLogicMember.NextAttri[i].alpha = 0;
                    mNonPersistenLogicMember.AttTrans.localPosition = new Vector3(100, 0, 0);
                    mNonPersistenLogicMember.AttTrans.FindChild("next").GetComponent<UILabel>().alpha = 0;
                }
                else
                {
                    mNonPersistenLogicMember.AttTrans.localPosition = Vector3.zero;
                    mNonPersistenLogicMember.AttTrans.FindChild("next").GetComponent<UILabel>().alpha = 1;
                }
            }
            // Same max-level test for the bottom block: level-up controls are faded and the
            // max-level text shown.
            if (PlayState.mainPlayer.mCompleteMember.FuWenData[fuwenindex].level >= Singleton<FuwenLevelAttriMgr>.GetSingleton().FuwenLevelAttriDic.Count)
            {
                mNonPersistenLogicMember.LevelUp.alpha = 0.004f;
                mNonPersistenLogicMember.MaxLevel.alpha = 1f;
            }
            else
            {
                mNonPersistenLogicMember.LevelUp.alpha = 1f;
                mNonPersistenLogicMember.MaxLevel.alpha = 0.004f;
                // Player level too low: costs are hidden, the limit text shows the required level,
                // and the method returns before touching the cost labels.
                if (PlayState.mainPlayer.Attribute.mLevel < Info.nextPlayerLevel)
                {
                    mNonPersistenLogicMember.EnergyTrans.alpha = 0.004f;
                    mNonPersistenLogicMember.JinghuaTrans.alpha = 0.004f;
                    mNonPersistenLogicMember.LevelLimit.alpha = 1f;
                    mNonPersistenLogicMember.LevelLimit.text = string.Format(StrTable.getStr(100576u, "Code.txt"), Info.nextPlayerLevel);
                    return;
                }
                else
                {
                    // Alphas are set back to full on every call, so hiding done for a zero cost on
                    // an earlier call does not stick.
                    mNonPersistenLogicMember.EnergyTrans.alpha = 1f;
                    mNonPersistenLogicMember.JinghuaTrans.alpha = 1f;
                    mNonPersistenLogicMember.LevelLimit.alpha = 0.004f;
                }

                mNonPersistenLogicMember.Energy.text = Info.nextEnergy.ToString();
                if (PlayState.mainPlayer.Attribute.FuWenPow < Info.nextEnergy)
                {

                    mNonPersistenLogicMember.Energy.color = Color.red;
                }
                else
                {
                    mNonPersistenLogicMember.Energy.color = Color.white;
                }
                // A zero essence cost hides the essence box and moves the energy box to the
                // single-cost spot at x 289.1; otherwise energy sits at 198.5 beside essence.
                if (Info.nextEssence == 0)
                {
                    mNonPersistenLogicMember.JinghuaTrans.alpha = 0.004f;
                    mNonPersistenLogicMember.EnergyTrans.transform.localPosition = new Vector3(289.1f, -184.5f, 0);
                }
                else
                {
                    if (PlayState.mainPlayer.Attribute.FuWenJingHua < Info.nextEssence)
                    {
                        mNonPersistenLogicMember.Jinghua.color = Color.red;
                    }
                    else
                    {
                        mNonPersistenLogicMember.Jinghua.color = Color.white;
                    }
                    mNonPersistenLogicMember.Jinghua.text = Info.nextEssence.ToString();
                    mNonPersistenLogicMember.EnergyTrans.transform.localPosition = new Vector3(198.5f, -184.5f, 0);
                }

                // A zero energy cost hides it and moves essence to the single-cost spot; otherwise
                // essence sits at 433.5. Because this runs after the essence block, these
                // positions override the ones set there.
                if (Info.nextEnergy == 0)
                {
                    mNonPersistenLogicMember.EnergyTrans.alpha = 0.004f;
                    mNonPersistenLogicMember.JinghuaTrans.transform.localPosition = new Vector3(289.1f, -184.5f, 0);
                }
                else
                {
                    if (PlayState.mainPlayer.Attribute.FuWenPow < Info.nextEnergy)
                    {
                        mNonPersistenLogicMember.Energy.color = Color.red;
                    }
                    else
                    {
                        mNonPersistenLogicMember.Energy.color = Color.white;
                    }
                    mNonPersistenLogicMember.Energy.text = Info.nextEnergy.ToString();
                    mNonPersistenLogicMember.JinghuaTrans.transform.localPosition = new Vector3(433.5f, -184.5f, 0);
                }
            }

        }

        //不同属性显示
        private string AttriValue(int type, float value)
        {
            switch (type)
            {
                   
                case 1:
                   
                    return value.ToString();
                case 2:
                    return value.ToString();
                case 3:
                    return value.ToString();
                case 4:
                    return value.ToString();
                case 5:
                    return value.ToString();
                case 6:
                    return (value / 10000f * 100).ToString() + "%";
                case 7:
                    return (value / 10000f * 100).ToString() + "%";
                case 8:
                    return (value / 10000f * 100).ToString() + "%";
                case 9:
                    return (value / 10000f * 100).ToString() + "%";
                case 10:
                    return (value / 10000f * 100).ToString() + "%";
                case 11:
                    return value.ToString();
                case 12:
                    return (value / 10000f * 100).ToString() + "%";
                case 13:
                    return value.ToString();
                case 14:
                    return (value / 10000f * 100).ToString() + "%";
                case 15:
                    return value.ToString();
                case 16:
                    return value.ToString();
                case 34:
                    return value.ToString();

            }
            return (value / 10000f * 100).ToString() + "%";
        }

        //符文加速
        private void JiasuClick(GameObject obj)
        {

            // Opens the speed-up screen on top of this one; this screen is refreshed only if a
            // rune update event follows.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FuwenJiasuUI>().Open();

        }

        //符文配置
        private void FwPeizhiClick(GameObject button)
        {
            // Ends any guide step on the setup button before opening the setup screen.
            GuideUI.Instance().GuideEnd(button.GetInstanceID());
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().Open(eFormationType.FORMATION_TYPE_ARENA_1, 5, PyxAndFuWenConfigUI.ConfigName.OnlyFuWen);
        }

        private void mBaoDianTiShiOnClick(GameObject go)
        {
            // Opens the shared help screen with the rune key and section name.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Rune", "PlayingInstrution");
        }

        //公会互助
        private void GongHuiHuZhu(GameObject obj)
        {
            // Without a union a short prompt is posted and nothing opens.
            if (PlayState.mainPlayer.Attribute.mHaveUnion == false)
            {
                Event tempEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                tempEvt.AddParam("MSG", StrTable.getStr(100577u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(tempEvt);
                return;
            }
            else
            {
                // A Guid of 0 is taken as union details not loaded yet, so they are requested; the
                // help screen opens right away without waiting for the reply.
                if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Guid == 0)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null);
                }

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionHuZhu>().Open();
            }
        }

        //点击符文收获
        private void SendGet(GameObject button)
        {
            // When the harvest count has reached the VIP allowance, shows a prompt and ends the
            // guide step, sending nothing.
            if (PlayState.mainPlayer.Attribute.GetFWPowCount >= Singleton<VipManager>.GetSingleton().FuWenShouHuoCount)
            {
                BoxMsg(StrTable.getStr(100565u, "Code.txt"));
                GuideUI.Instance().GuideEnd(button.GetInstanceID());
                return;
            }
            // Marks a pending harvest so OnEvent can end the guide and play the effect when the
            // update arrives.
            mDianJi = 1;
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_045");
            MsgFuWenPowOpt msgfuwenopt = new MsgFuWenPowOpt();
            msgfuwenopt.opt = 4;


            // The screen changes only when the server answers with EN_UPDATE_FUWEN.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgrequestFuWenPowOpt, msgfuwenopt);
        }

        //升级符文
        private void SendFuwenLevlup(GameObject button)
        {
            // Checks the selected slot against its level row: player level first, then both costs,
            // each failure showing its own prompt.
            FuwenLevelAttri Info = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetInfo(PlayState.mainPlayer.mCompleteMember.FuWenData[FuwenIndex].level);
            if (PlayState.mainPlayer.Attribute.mLevel < Info.nextPlayerLevel)
            {
                BoxMsg(StrTable.getStr(100578u, "Code.txt"));
                 GuideUI.Instance().GuideEnd(button.GetInstanceID());
                return;
            }

            if (PlayState.mainPlayer.Attribute.FuWenPow < Info.nextEnergy || PlayState.mainPlayer.Attribute.FuWenJingHua < Info.nextEssence)
            {
                BoxMsg(StrTable.getStr(100579u, "Code.txt"));
                // Each rejected path ends the guide step here, since no update event will follow
                // to end it in OnEvent.
                GuideUI.Instance().GuideEnd(button.GetInstanceID());
                return;
            }
            // Marks a pending level-up for OnEvent.
            mDianJi = 2;
            MsgFuWenLevelUp msgFuwenLevelUp = new MsgFuWenLevelUp();
            // Slot number is cast straight to EFuWenPos, so the enum values must match slots 1 to
            // 6.
            msgFuwenLevelUp.Pos = (EFuWenPos)FuwenIndex;

            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgrequestFuWenLevelup, msgFuwenLevelUp);
        }

        public void SendInitHelpedList()
        {
            // Sends the request with a null body.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgrequestKenWeiFuWenAttr, null);
        }

        /// <summary>
        /// Posts a short on-screen prompt event carrying the given text under the key "MSG".
        /// </summary>
        private void BoxMsg(string msg)
        {
            Event tempEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            tempEvt.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(tempEvt);
        }

        /// <summary>
        /// Sets a label to a warm bright tone for unlocked attributes or dark grey for locked ones.
        /// </summary>
        private void BrightGreyLable(UILabel sprite, bool bright)
        {
            if (bright)
            {
                sprite.color = new Color(0.9f, 0.86f, 0.57f, 1);
            }
            else
            {
                sprite.color = new Color(0.32f,0.32f,0.32f,1);
            }
        }

        /// <summary>
        /// Back handler given to TopUI in Open.
        /// </summary>
        private void CloseClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Static check for harvest without the screen: false once the count reaches the VIP
        /// allowance, else true when 12 hours have passed since the start time; that time must
        /// parse in the yyyy-MM-dd HH:mm:ss form.
        /// </summary>
        public static bool FWCanShouHuo()
        {
            if (PlayState.mainPlayer.Attribute.GetFWPowCount >= Singleton<VipManager>.GetSingleton().FuWenShouHuoCount)
            {
                return false;
            }
            TimeSpan time1 =
               DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None) +
                new TimeSpan(12, 0, 0) - CommonUtils.ClientTimeNow;
            if (time1 <= new TimeSpan(0, 0, 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the player level meets the next-level requirement and both energy and essence
        /// cover the costs of the slot's current level row.
        /// </summary>
        public static bool FWCanShengJi(int index)
        {
            FuwenLevelAttri Info = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetInfo(PlayState.mainPlayer.mCompleteMember.FuWenData[index].level);
            if (PlayState.mainPlayer.Attribute.mLevel < Info.nextPlayerLevel)
            {
                return false;
            }
            if (PlayState.mainPlayer.Attribute.FuWenPow >= Info.nextEnergy && PlayState.mainPlayer.Attribute.FuWenJingHua >= Info.nextEssence)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Red point test: false if opening condition 10 is not reached, there is no main player or
        /// the start time is empty; true if a harvest is available or any rune can be upgraded.
        /// </summary>
        public static bool IsShowRedPointByFuwen()
        {
            if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(10), true))
            {
                return false;
            }
            if (PlayState.mainPlayer == null)
            {
                return false;
            }
            // An empty start time returns before ParseExact, which would throw on it.
            if (PlayState.mainPlayer.Attribute.FuWenPowStartTime == "")
            {
                return false;
            }
            TimeSpan time1 =
             DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None) +
              new TimeSpan(12, 0, 0) - CommonUtils.ClientTimeNow;
            if (PlayState.mainPlayer.Attribute.GetFWPowCount < Singleton<VipManager>.GetSingleton().FuWenShouHuoCount && time1 <= new TimeSpan(0, 0, 0))
            {
                return true;
            }
            bool NeedKey = false;
            int maxlevel = 0;
            // Takes the last key enumerated as the max level, so the table must enumerate in
            // ascending level order.
            foreach (var item in Singleton<FuwenLevelAttriMgr>.GetSingleton().FuwenLevelAttriDic.Keys)
            {
                maxlevel = item;
            }
            // FuWenData must hold keys 1 to Count; a rune qualifies when below the max level and
            // the level, energy and essence tests all pass.
            for (int i = 1; i <= PlayState.mainPlayer.mCompleteMember.FuWenData.Count; i++)
            {
                FuwenLevelAttri Info = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetInfo(PlayState.mainPlayer.mCompleteMember.FuWenData[i].level);
                if (maxlevel > PlayState.mainPlayer.mCompleteMember.FuWenData[i].level && PlayState.mainPlayer.Attribute.mLevel >= Info.nextPlayerLevel && PlayState.mainPlayer.Attribute.FuWenPow >= Info.nextEnergy && PlayState.mainPlayer.Attribute.FuWenJingHua >= Info.nextEssence)
                {
                    NeedKey = true;
                }
            }
            if (NeedKey)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Widget references and lists for one open of the screen, created in Open and dropped in
        /// Close.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public Transform Fuwen1;
            public Transform Fuwen2;
            public Transform Fuwen3;
            public Transform Fuwen4;
            public Transform Fuwen5;
            public Transform Fuwen6;

            /// <summary>
            /// Selection marker, re-parented under the selected slot by CutFuWen.
            /// </summary>
            public Transform XunzhongFW;

            public UISprite FuwenIcon;
            public UILabel FuwenName;
            public UILabel FuwenLevel;
            public UILabel Energy;
            public UILabel Jinghua;
            public UILabel LevelLimit;
            public UILabel Attri1;
            public UILabel Attri2;
            public UILabel Attri3;
            public UILabel Attri4;
            public UILabel Attri5;
            public UILabel Attri6;
            public UISprite FuwenYeTi;
            public UILabel NextAttri1;
            public UILabel NextAttri2;
            public UILabel NextAttri3;
            public UILabel NextAttri4;
            public UILabel NextAttri5;
            public UILabel NextAttri6;

            public UILabel GetTimeLable;
            public UILabel MaxLevel;

            public GameObject ShouhuoBtn;
            public GameObject JiasuBtn;

            public UIWidget LevelUp;

            public NGUIParticle YeTiPar;
            public NGUIParticle ShouHuoPar;

            public UISprite EnergyTrans;
            public UISprite JinghuaTrans;

            public Transform AttTrans;

            /// <summary>
            /// Slot transforms indexed by 1-based slot number, with Fuwen1 also at index 0.
            /// </summary>
            public List<Transform> FuwenList = new List<Transform>();
            /// <summary>
            /// Current-value labels; CurAttri[i] and NextAttri[i] form row i of the detail panel.
            /// </summary>
            public List<UILabel> CurAttri = new List<UILabel>();
            public List<UILabel> NextAttri = new List<UILabel>();

            /// <summary>
            /// Selection counter that keeps the first, automatic selection silent.
            /// </summary>
            public int count1 = 0;

            /// <summary>
            /// Called from Close just before the reference is set to null.
            /// </summary>
            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {

        }
    }
}
