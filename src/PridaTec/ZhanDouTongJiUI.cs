using System;
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class ZhanDouTongJiUI : BaseUI
    {

                public ZhanDouTongJiUI()
                {
                    
                }


                string[] mStateTex = { "shenglitu", "shibaitu", "pingju" };

                string[] mStateTex_Alpha = { "shenglitu_Alpha", "shibaitu_Alpha", "pingju_Alpha" };

                string mUIName = "ZhanDouTongJi";

                string mWinFailMarkName = "WinFailMark";

                string mContinueBtnName = "Continue";

                string mXiangXiTongJiBtn = "XiangXiTongJi"; 

                string mLeftCenterLabel = "LeftCenter/Label";

                string mRightCenterLabel = "RightCenter/Label";

                #region 数据

                public enum WinFailType
                {
                    win ,
                    fail ,
                    dogfall ,
                }

                /// <summary>
                /// This state is created in Open and released in Close, and it lives only while the
                /// view is open.
                /// </summary>
                class NonPersistenLogicMember
                {
                    public ShuChuContainer mLeftShuChuContainer;

                    public ShuChuContainer mRightShuChuContainer;

                    public List<BattleUnitStatItem> mbattleUnitStatList = new List<BattleUnitStatItem>();

                    public UIEventListener.VoidDelegate mContinueDelegate;

                    public void Destory()
                    {
                        if (mLeftShuChuContainer != null)
                        {
                            mLeftShuChuContainer.Destory();
                            mLeftShuChuContainer = null;
                        }

                        if (mRightShuChuContainer != null)
                        {
                            mRightShuChuContainer.Destory();
                            mRightShuChuContainer = null;
                        }
                        
                    }
                }

                NonPersistenLogicMember mNonPersistenLogicMember;
                class PersistenLogicMember
                {

                }

                PersistenLogicMember mPersistenLogicMember;

                EventReceiver mEventReceiver;

                /// <summary>
                /// This class fills one side's scrolling list. It creates at most 6 item objects
                /// and reuses them through UIWrapContent.
                /// </summary>
                class ShuChuContainer
                {
                    
                    string mItemName = "ZhanDouTongJiItem";

                    string mHeadIconName = "HeadIcon";
                    string mName = "Name";
                    string mJob = "Job";
                    string mProgress = "Progress";
                    string mValue = "Value";
                    string mPingJie = "PingJie";
                    string mStarNode = "Star";
                    string mStarValue = "Star/Label";

                    int mUnitStatCount;
                    int itemCountEveryLine;
                    List<BattleUnitStatItem> mAllUnitStats;
                    int mMaxAttackValue;
                    List<GameObject> mItems = new List<GameObject>();

                    static string[] JobSpriteName = new string[] { "BZ_GJ", "BZ_FY", "BZ_FZ", "BZ_SJ" };

                    /// <summary>
                    /// mHasRefresh holds one flag per stat entry, not per item object. The grow
                    /// animation therefore plays only the first time an entry is shown, and a
                    /// recycled item that shows the entry again just sets its final values.
                    /// </summary>
                    int[] mHasRefresh;

                    BaseUI mBaseUI;
                    UNIT_TEAM mUNIT_TEAM;

                    public ShuChuContainer(BaseUI baseUI, UNIT_TEAM type, List<BattleUnitStatItem> allUnitStats, int maxAttackValue)
                    {
                        mBaseUI = baseUI;
                        mUNIT_TEAM = type;
                        mAllUnitStats = allUnitStats;
                        mHasRefresh = new int[mAllUnitStats.Count];

                        // The player's team goes in the left list and every other team goes in the
                        // right one.
                        string strParentPath = UNIT_TEAM.MAINPLAYER_TEAM == type ? "LeftRongQi/Wrap" : "RightRongQi/Wrap";

                        mMaxAttackValue = maxAttackValue;

                        mUnitStatCount = allUnitStats.Count;
                        itemCountEveryLine = 1;
                        // This is a ceiling division. With 7 stats and 1 item per line it gives 7
                        // lines. With 0 stats it still gives 1 line, though no entry exists to
                        // fill it.
                        int lineCount = (mUnitStatCount - 1) / itemCountEveryLine + 1;

                        GameObject parent = mBaseUI.mUI2DBase.GetTransform(mBaseUI.mUI2DBase.GameObject.transform, strParentPath).gameObject;
                        UIWrapContent wrapCom = mBaseUI.mUI2DBase.GetComponent<UIWrapContent>(mBaseUI.mUI2DBase.GameObject.transform, strParentPath);
                        // The wrap scrolls through negative indices, from 0 down to
                        // -(lineCount-1). With 8 lines, minIndex is -7 and maxIndex is 0. When
                        // there is only one line, minIndex 1 is above maxIndex 0.
                        wrapCom.minIndex = lineCount > 1 ? -lineCount + 1 : 1;
                        wrapCom.maxIndex = 0;
                        wrapCom.onInitializeItem = WrapCallBack;
                        GameObject goOne = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemName);

                        // At most 6 item objects are created. The wrap content reuses them as the
                        // list scrolls, and WrapCallBack refills each one with the entry that now
                        // sits in its slot.
                        int itemCount = lineCount > 6 ? 6 : lineCount;

                        for (int i = 0; i < itemCount; i++)
                        {
                            var item = GameObject.Instantiate(goOne) as GameObject;

                            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, item, 16, null);

                            CommonUtils.AddChild(parent, item);


                            mItems.Add(item);
                        }
                    }

                    public void Update()
                    {

                    }

                    void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
                    {
                        for (int i = 0; i < itemCountEveryLine; ++i)
                        {
                            // realIndex runs from 0 down to minIndex, so it is negated to give the
                            // list index; with one item per line, realIndex -3 maps to entry 3.
                            int index = -realIndex * itemCountEveryLine + i;
                            // Slots past the last stat are skipped, so the item keeps whatever it
                            // showed before.
                            if (index < mUnitStatCount)
                            {
                                // A flag of 0 means the entry has never been drawn, so it gets the
                                // animated first-time path.
                                RefreshItem(go, mAllUnitStats[index], mHasRefresh[index] == 1 ? false : true);
                                mHasRefresh[index] = 1;
                            }
                        }
                    }

                    void RefreshItem(GameObject  obj, BattleUnitStatItem cfg, bool firstTime)
                    {
                        // The background sprite marks the unit's side, and within the player's own
                        // side it also marks whether the unit is the selected one.
                        CommonUtils.SetIcon(obj.GetComponent<UISprite>(), cfg.UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM ? (cfg.mSelectSelf ? "ZDTJ_di4" : "ZDTJ_di3") : "ZDTJ_di5");

                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(mBaseUI, CommonUtils.GetComponent<UISprite>(obj, mHeadIconName), cfg.strUnitHeadAtlas, cfg.strUnitHeadSprite, 2);

                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(obj, mPingJie), AnyItemUI.GetPinJieAltasName(cfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(cfg.mPinZhi));

                        // The owner's name is added in white brackets only when it is not empty.
                        // The unit name itself keeps its grade colour.
                        CommonUtils.GetComponent<UILabel>(obj, mName).text = CommonUtils.QualityTextColor(string.Format("{0}{1}{2}{3}", cfg.Name, cfg.mPlayerName.Equals("") ? "" : " [ffffff](", cfg.mPlayerName, cfg.mPlayerName.Equals("") ? "" : ")[-]"), cfg.mPinZhi);

                        if (cfg.mHeroJob != -1)
                        {
                             // Job ids start at 1 and index JobSpriteName from 0, so valid values
                             // are 1 to 4. The value -1 means no job, and the old job icon is then
                             // left as it was.
                             CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(obj, mJob), "JiChuTuBiao", JobSpriteName[cfg.mHeroJob - 1]);
                        }

                        CommonUtils.GetGameObject(obj, mStarNode).SetActive(cfg.UnitStarLevel > 0);
                        CommonUtils.GetComponent<UILabel>(obj, mStarValue).text = cfg.UnitStarLevel.ToString();

                        float allAttackDamage = cfg.GetAllSkillDamage();

                        if (firstTime == true)
                        {

                            AutoGrowSlider tempSlider = CommonUtils.GetComponent<AutoGrowSlider>(obj, mProgress);

                            tempSlider.Reset();
                            tempSlider.mLastZeroValueInTopNeedReset = false;

                            // The fill is damage divided by the largest damage of any unit on
                            // either side, capped at 1. A unit with 1500 against a top value of
                            // 3000 fills half the bar. If every unit did 0 damage the top value is
                            // 0, and the division has a zero divisor.
                            tempSlider.AddValue(allAttackDamage / mMaxAttackValue > 1.0f ? 1.0f : allAttackDamage / mMaxAttackValue);

                            NumberTextGrowScript tempNumberTextGrow = CommonUtils.GetGameObject(obj, mValue).GetComponent<NumberTextGrowScript>();
                            
                            if(null == tempNumberTextGrow)
                            {
                                tempNumberTextGrow = CommonUtils.GetGameObject(obj, mValue).AddComponent<NumberTextGrowScript>();
                            }

                            tempNumberTextGrow.Reset();
                            tempNumberTextGrow.value = cfg.GetAllSkillDamage();
                        }
                        else
                        {
                            AutoGrowSlider tempSlider = CommonUtils.GetComponent<AutoGrowSlider>(obj, mProgress);
                           // On a later refresh the values are written directly, but only once any
                           // running grow animation has finished, so a scroll back does not cut
                           // the animation short.
                           if (null == tempSlider || tempSlider.isOver())
                            {
                                // Same capped ratio as the first-time path, set straight on the
                                // sprite fill.
                                CommonUtils.GetComponent<UISprite>(obj, mProgress).fillAmount = allAttackDamage / mMaxAttackValue > 1.0f ? 1.0f : allAttackDamage / mMaxAttackValue;
                                CommonUtils.GetComponent<UILabel>(obj, mValue).text = cfg.GetAllSkillDamage().ToString();
                            }
                        }

                        CommonUtils.GetComponent<UISprite>(obj, mProgress).spriteName = mUNIT_TEAM == UNIT_TEAM.MAINPLAYER_TEAM ? "TY_jindutiao02" : "TY_jindutiao01";

                    }

                    public void Destory()
                    {
                        for(int i=0;i<mItems.Count;++i)
                        {
                            UnityEngine.GameObject.DestroyImmediate(mItems[i]);
                        }
                        mItems.Clear();
                        // This clears the list the caller passed in, which is one of the per-side
                        // lists built in Open.
                        mAllUnitStats.Clear();
                        mAllUnitStats = null;

                    }
                }

                #endregion
        
                #region 生命周期

                #region 事件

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

                public void Open(WinFailType winfailType, List<BattleUnitStatItem> battleUnitStatList, UIEventListener.VoidDelegate continueDelegate = null, UI2DBase.DepthLevel depthType=UI2DBase.DepthLevel.Level_1000,string selfPlayerName =null,string otherPlayerName = null)
                {
                    if (mState == UIModulesState.open)
                    {
                        // Opening again while already open changes nothing; the first call's lists
                        // and delegate stay in place.
                        return;
                    }
                
                    Singleton<UIPostDrawManager>.GetSingleton().Hide();

                    mNonPersistenLogicMember = new NonPersistenLogicMember();
                    mNonPersistenLogicMember.mContinueDelegate = continueDelegate;
                    // The 2D UI has to exist before HideAll, because it is passed in as the one
                    // view to keep visible.
                    mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, depthType, UI2DBase.IntractiveWhitSceneType.Default);

                    //打开的时候暂时隐藏其他的UI
                    Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);

                    // The enum value is used as an index, so the order win, fail, dogfall must
                    // match the order of mStateTex and mStateTex_Alpha.
                    CommonUtils.SetUIMainTexture(mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mWinFailMarkName), mStateTex[(int)winfailType]);
                    CommonUtils.SetUIAlphaTexture(mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, mWinFailMarkName), mStateTex_Alpha[(int)winfailType]);

                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinueBtnName).gameObject, 9, new UIEventListener.VoidDelegate[] { ContinueOnClick });
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXiangXiTongJiBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { mXiangXiTongJiBtnOnClick });

                    mNonPersistenLogicMember.mbattleUnitStatList = battleUnitStatList;
                    int maxAttackValue = 0;


                    List<BattleUnitStatItem> mineList = new List<BattleUnitStatItem>();
                    List<BattleUnitStatItem> otherList = new List<BattleUnitStatItem>();
                    for(int i=0;i<battleUnitStatList.Count;++i)
                    {
                        BattleUnitStatItem t = battleUnitStatList[i];
                        // The top damage is taken over the whole list, including entries that are
                        // filtered out of the left side below. All bars on both sides share this
                        // one scale.
                        if(t.GetAllSkillDamage() > maxAttackValue )
                        {
                            // Damage is cut to an int for the shared maximum, while each bar uses
                            // its own unrounded damage. A slightly higher fraction is why the
                            // ratio is capped at 1.
                            maxAttackValue = (int)t.GetAllSkillDamage();
                        }

                        if(t.UnitTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                        {
                            if(t.mWuJiangCfg != null)
                            {
                                // On the player's side, units with a config are listed only when
                                // uId is below 1000. Units without a config are always listed.
                                if(t.mWuJiangCfg.uId <1000)
                                {
                                    mineList.Add(t);
                                }
                            }
                            else
                            {
                                mineList.Add(t);
                            }
                        }
                        else
                        {
                            otherList.Add(t);
                        }
                    }

                    mNonPersistenLogicMember.mLeftShuChuContainer = new ShuChuContainer(this, UNIT_TEAM.MAINPLAYER_TEAM, mineList, maxAttackValue);
                    mNonPersistenLogicMember.mRightShuChuContainer = new ShuChuContainer(this, UNIT_TEAM.NONE, otherList, maxAttackValue);

                    // In the arena region types, the labels default to the main player's name and
                    // the first matched player's name.
                    if (Region.getRegionType (PlayState.regionResId) == PublicEnum.ERegionType.ERT_ARENA
                        || Region.getRegionType (PlayState.regionResId) == PublicEnum.ERegionType.ERT_ARENA_FOR_FUN
                       ||Region.getRegionType (PlayState.regionResId) == PublicEnum.ERegionType.ETR_OFFLINE_ARENA)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mLeftCenterLabel).text = PlayState.mainPlayer.Attribute.mName +"：";
                        if (Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count > 0)
                        {
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, mRightCenterLabel).text =Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].Attribute.mName + "：";
                        }
                    }
                    // Names passed in by the caller take precedence over the arena defaults
                    // because they are written afterwards.
                    if (selfPlayerName != null)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mLeftCenterLabel).text = selfPlayerName + "：";
                    }
                    if (otherPlayerName != null)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mRightCenterLabel).text = otherPlayerName + "：";
                    }

                    mUI2DBase.Show("");

                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_067", UISoundManager.UISoundType._force, 0f);

                    mState = UIModulesState.open;

                    RegistNonPersistenEvent();

                    OpenPost();	// 执行打开后处理函数
                }

                public override void Close()
                {
                    if (mState == UIModulesState.open)
                    {
                        UnRegistNonPersistenEvent();

                        // The containers destroy their item objects before the UI root is
                        // destroyed below.
                        mNonPersistenLogicMember.Destory();
                        mNonPersistenLogicMember = null;

                        mUI2DBase.Hide();

                        Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);

                        mUI2DBase = null;

                        mState = UIModulesState.close;

                        // This restores the views hidden by HideAll in Open, and it runs only
                        // after this view has been destroyed.
                        Singleton<UIManager>.GetSingleton().RestoreHideAll();

                        Singleton<UIPostDrawManager>.GetSingleton().Show();

                        ClosePost("");	// 执行关闭后处理函数
                    }
                }

                #endregion

                #region 事件响应

                bool OnEvent(Event evt)
                {
                    return false;
                }

                public override void Update(float deltaTime)
                {
                    // Update assumes the view is open. After Close, mNonPersistenLogicMember is
                    // null.
                    mNonPersistenLogicMember.mLeftShuChuContainer.Update();
                    mNonPersistenLogicMember.mRightShuChuContainer.Update();
                }

                private void ContinueOnClick(GameObject obj)
                {
                    // When a continue delegate is given it replaces the default close, so closing
                    // this view becomes the delegate's job.
                    if (mNonPersistenLogicMember.mContinueDelegate != null)
                    {
                        mNonPersistenLogicMember.mContinueDelegate(obj);
                    }
                    else
                    {
                        this.Close();
                    }
                }


                private void mXiangXiTongJiBtnOnClick(GameObject go)
                {
                    // The detail view gets the full unfiltered list, including units that were
                    // left out of the left side here.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouXiangXiUI>().Open(mNonPersistenLogicMember.mbattleUnitStatList, ZhanDouXiangXiUI.TongJiType.ShuJu);
                }

                #endregion
        
    }
}
