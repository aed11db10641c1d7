/*
 * Drives a queued popup that announces newly unlocked hero skills, plus the lobby widgets for
 * player info, stamina, gold, RMB, hero and task entries. The popup keeps one static list shared
 * by all instances. Open shows the entry at index 0 by looking up its skill config and building a
 * 2D UI. Close removes that entry and calls Open again while entries remain. Each lobby module
 * gets its widgets in its constructor: Init registers event names, hooks the click and fills
 * labels or prompts from PlayState.mainPlayer, and UnInit undoes the same registrations.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 技能开启提示界面
    /// </summary>
    public class SkillOpenTiShiUISystem
    {
         /// <summary>
         /// 技能开启提示系统状态
         /// </summary>
        public UIModulesState mState;

        /// <summary>
        /// Widget references are fetched again from the newly created UI on every successful Open,
        /// and they point into a destroyed UI after Close.
        /// </summary>
        private UISprite mSkillIcon;
        private UILabel mSkillName;
        private UILabel mSkillName_1;
        private UILabel mYinXiongName;
        private UILabel mSkillMiaoSu1;
        private UILabel mSkillMiaoSu2;

        //UI的GameObject名
        private string mSkillOpenTiShiUIName = "SkillOpenTiShi";
        /// <summary>
        /// Null until Open succeeds, and set back to null by Close. Init also sets it to null
        /// without destroying a UI that may still exist.
        /// </summary>
        public UI2DBase mSkillOpenTiShiUI;
        //关闭按钮名字
        private string mCloseButtonStr = "CloseButton";
        //技能名字外面那个关闭按钮的名字
        private string mCloseButton1Str = "CloseButton1";
        /// <summary>
        /// Paths are relative to the created UI's root transform. A slash steps into a child, so
        /// "SkillName/SkillName" is a label nested under the SkillName object.
        /// </summary>
        private string mSkillIconStr = "Sprite/SkillIcon";
        private string mSkillNameStr = "SkillName";
        private string mSkillName_1Str = "SkillName/SkillName";
        private string mYinXiongNameStr = "YinXiongName";
        private string mSkillMiaoSu1Str = "SkillMiaoSu1";
        private string mSkillMiaoSu2Str = "SkillMiaoSu2";

        /// <summary>
        /// Static, so every instance shares these pending entries and they outlive Init and unInit.
        /// Open always displays index 0, so entries appear in list order.
        /// </summary>
        private static List<SkillOpenTiShiItem> mSkillOpenTiShiItems = new List<SkillOpenTiShiItem> ();
        /// <summary>
        /// Assigned before the config lookup, so Close removes this entry even when Open returned
        /// false because no config was found.
        /// </summary>
        private SkillOpenTiShiItem mCurSkillOpenTiShiItem;

        public void Init()
        {
            mSkillOpenTiShiUI = null;

            mState = UIModulesState.init;
        }

        public void unInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public bool Open()
        {
            // A second Open while the popup is shown returns false instead of creating another UI.
            // The queued entry then waits for Close to advance it.
            if(UIModulesState.open == mState)
            {
                return false;
            }

            SkillBeiDongPropertyCfg skillBeiDongPropertyCfg = null;
            SkillPropertyCfg skillPropertyCfg = null;
            // With an empty queue nothing is created and mCurSkillOpenTiShiItem keeps its previous
            // value.
            if(mSkillOpenTiShiItems.Count == 0)
            {
                return false;
            }
            mCurSkillOpenTiShiItem = mSkillOpenTiShiItems[0];
            WuJiangInfo wuJiangInfo = mCurSkillOpenTiShiItem.mWujiangInfo;
            EUNIT_SKILL_INDEX eSkillIndex = mCurSkillOpenTiShiItem.mSkillIndex;

            // Only the first ID of each config array is used, so the chosen array must hold at
            // least one element. For an index outside the four cases, skillID stays 0 and is
            // passed to the active-skill manager below.
            uint skillID = 0;
            switch(eSkillIndex)
            {
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG:
                    skillID = wuJiangInfo.WuJiangCfg.mMingJiang[0];
                    break;
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA:
                    skillID = wuJiangInfo.WuJiangCfg.mSkillA[0];
                    break;
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB:
                    skillID = wuJiangInfo.WuJiangCfg.mSkillB[0];
                    break;
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG:
                    skillID = wuJiangInfo.WuJiangCfg.mBeiDongs[0];
                    break;
                default:
                    break;
            }

            // Passive skills come from a separate config manager and all other indices from
            // SkillPropertyCfgMgr, so at most one of the two config variables is non-null
            // afterward.
            if(eSkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG)
            {
                skillBeiDongPropertyCfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillID);
            }
            else
            {
                skillPropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillID);
            }

            // A failed lookup returns before any UI is created, so mState and mSkillOpenTiShiUI
            // are unchanged.
            if(skillBeiDongPropertyCfg == null && skillPropertyCfg == null)
            {
                return false;
            }

            // A new UI is created on every successful Open at depth Level_10000. Close destroys it
            // again through Destory2DUI.
            mSkillOpenTiShiUI = Singleton<UIManager>.GetSingleton().Create2DUI(mSkillOpenTiShiUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            // FindChild returns null for a missing path, and the chained gameObject access then
            // throws, so every path string must exist in the prefab.
            mSkillIcon = mSkillOpenTiShiUI.GameObject.transform.FindChild(mSkillIconStr).gameObject.GetComponent<UISprite>();
            mSkillName = mSkillOpenTiShiUI.GameObject.transform.FindChild(mSkillNameStr).gameObject.GetComponent<UILabel>();
            mSkillName_1 = mSkillOpenTiShiUI.GameObject.transform.FindChild(mSkillName_1Str).gameObject.GetComponent<UILabel>();
            mYinXiongName = mSkillOpenTiShiUI.GameObject.transform.FindChild(mYinXiongNameStr).gameObject.GetComponent<UILabel>();
            mSkillMiaoSu1 = mSkillOpenTiShiUI.GameObject.transform.FindChild(mSkillMiaoSu1Str).gameObject.GetComponent<UILabel>();
            mSkillMiaoSu2 = mSkillOpenTiShiUI.GameObject.transform.FindChild(mSkillMiaoSu2Str).gameObject.GetComponent<UILabel>();
            // Both close buttons call OnCloseClick, which calls Close(false). One click removes
            // the current entry and shows the next one, if any.
            UIEventListener.Get(mSkillOpenTiShiUI.GameObject.transform.FindChild(mCloseButtonStr).gameObject).onClick += OnCloseClick;
            UIEventListener.Get(mSkillOpenTiShiUI.GameObject.transform.FindChild(mCloseButton1Str).gameObject).onClick += OnCloseClick;


            // This branch must use the same test as the lookup above, because only that config is
            // non-null here. The two config types name their fields differently (mIconSpriteName
            // and mStrSkillName versus uIconSpriteName and strSkillName).
            if(eSkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG)
            {
                CommonUtils.SetIcon(mSkillIcon, skillBeiDongPropertyCfg.GetIconAtlasName(), skillBeiDongPropertyCfg.mIconSpriteName);
                mSkillName.text = skillBeiDongPropertyCfg.mStrSkillName;
                mSkillName_1.text = skillBeiDongPropertyCfg.mStrSkillName;
                mYinXiongName.text = wuJiangInfo.WuJiangCfg.strName;

                // The first description label gets the base description and the second gets the
                // other effects. The boolean flags are passed through as written.
                mSkillMiaoSu1.text = SkillItem.GetSkillOnlyBaseDescription(wuJiangInfo, skillBeiDongPropertyCfg, true);
                mSkillMiaoSu2.text = SkillItem.GetSkillOtherEffectDescription(wuJiangInfo, skillBeiDongPropertyCfg, false, false);
            }
            else
            {
                CommonUtils.SetIcon(mSkillIcon, skillPropertyCfg.GetIconAtlasName(), skillPropertyCfg.uIconSpriteName);
                mSkillName.text = skillPropertyCfg.strSkillName;
                mSkillName_1.text = skillPropertyCfg.strSkillName;
                mYinXiongName.text = wuJiangInfo.WuJiangCfg.strName;

                mSkillMiaoSu1.text = SkillItem.GetSkillOnlyBaseDescription(wuJiangInfo, skillPropertyCfg, true);
                mSkillMiaoSu2.text = SkillItem.GetSkillOtherEffectDescription(wuJiangInfo, skillPropertyCfg, false, false);
            }


            


            // mState becomes open only after every lookup and widget binding has succeeded.
            mSkillOpenTiShiUI.Show("");
            mState = UIModulesState.open;
            return true;
        }

        /// <summary>
        /// Trace: the queue holds [A, B] and A is shown. Close(false) destroys A's UI, removes A to
        /// leave [B], and then Open shows B. Close(true) clears the queue after removing A, so
        /// nothing reopens.
        /// </summary>
        public void Close(bool realClose = false)
        {
            // When the popup is not open, for example after a failed Open, the teardown is skipped
            // but the current entry is still removed below.
            if(mState == UIModulesState.open)
            {
                mSkillOpenTiShiUI.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mSkillOpenTiShiUI);
                mSkillOpenTiShiUI = null;
            
                mState = UIModulesState.close;
            }

            // List.Remove drops only the first matching entry. It does nothing when
            // mCurSkillOpenTiShiItem is null or no longer in the list.
            mSkillOpenTiShiItems.Remove(mCurSkillOpenTiShiItem);
            if(realClose )
            {
                mSkillOpenTiShiItems.Clear();
            }
            if(mSkillOpenTiShiItems.Count > 0)
            {
                // Open's result is ignored. If the next entry has no config, nothing is shown, the
                // entry stays queued and mState remains close.
                Open();
            }


        }

        private void OnCloseClick(GameObject go)
        {
            Close(false);
        }

        public static void AddOpenTiShiUI(WuJiangInfo wuJiangInfo, int startJieDuan, int endJieDuan)
        {
        }

    }

    /// <summary>
    /// 大厅主界面玩家信息模块
    /// </summary>
    public class MainPlayerUIModule
    {
        /// <summary>
        /// Clicking this object posts EN_OPEN_MAINPLAYER_UI, and UnInit removes the listener from
        /// the same object.
        /// </summary>
        private GameObject mBoxColliderGameObject;
        //玩家头像图片
        private UISprite mHeadIcon;
        //VIP等级
        private UILabel mVIPLevel;
        //玩家等级
        private UILabel mLevel;
        //玩家名称
        private UILabel mName;
        private UIParticle mEffect;
        private UITexture mTexture;
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Only stores references. No player data is read until Init.
        /// </summary>
        public MainPlayerUIModule(GameObject boxCollider
                                  , UISprite headIcon
                                  , UILabel vipLevel
                                  , UITexture texture
                                  , UILabel level
                                  , UILabel name)
        {
            mBoxColliderGameObject = boxCollider;
            mHeadIcon = headIcon;
            mVIPLevel = vipLevel;
            mLevel = level;
            mName = name;
            mTexture = texture;
        }

        public void Init()
        {
            // The EventReceiver routes the registered names to OnEvent. UnInit must unregister the
            // same two names.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_UPDATE_RES);

            BindEvent();

            // The initial fill needs PlayState.mainPlayer to be set, because UpdateVip,
            // UpdateLevel and UpdateHeadIcon dereference it without a check.
            UpdateVip();
            UpdateLevel();
            UpdateHeadIcon();
            UpdateName();
            // Creates a UI particle from UIManager's mDaTingVIP with the numeric arguments given
            // here, and shows its render texture through mTexture.
            mEffect = Singleton<UIModelManager>.GetSingleton().CreateUIParticle(Singleton<UIManager>.GetSingleton().mDaTingVIP, 64, 5, 0, 1);
            mTexture.mainTexture = mEffect.renderTexture;
        }

        public void UnInit()
        {
            // Detaches the render texture from mTexture before the particle render is removed,
            // then drops the reference.
            mTexture.mainTexture = null;
            Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mEffect);
            mEffect = null;
            UnBindEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_UPDATE_RES);
            mEventReceiver = null;
        }

        private void BindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick += BoxColliderOnClick;
        }

        private void UnBindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick -= BoxColliderOnClick;
        }

        /// <summary>
        /// Attribute updates refresh the VIP level, level and name. Resource updates refresh the
        /// head icon. Every other name is ignored, and the method returns true in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();
            switch(eEventName)
            {
                case EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE:
                    UpdateVip();
                    UpdateLevel();
                    UpdateName();
                    break;
                case EEventName.EN_MAINPLAYER_UPDATE_RES:
                    UpdateHeadIcon();
                    break;
                default:
                    break;
            }

            return true;
        }

        private void UpdateVip()
        {
            mVIPLevel.text = PlayState.mainPlayer.Attribute.mVIPLevel.ToString();
        }

        private void UpdateLevel()
        {
            mLevel.text = PlayState.mainPlayer.Attribute.mLevel.ToString();
        }

        private void UpdateHeadIcon()
        {
            // The small head image supplies the atlas name and sprite name that SetIcon applies to
            // the head sprite.
            PlayerHeadImg playerHeadImg = PlayState.mainPlayer.GetSmallHeadImg();
            CommonUtils.SetIcon(mHeadIcon, playerHeadImg.headImgAltas, playerHeadImg.headImg);
        }

        private void UpdateName()
        {
            // The only update here that checks for a null player or label. It writes the label
            // only when the name has actually changed.
            if(PlayState.mainPlayer != null && mName != null)
            {
                if(mName.text != PlayState.mainPlayer.Attribute.mName)
                {
                    mName.text = PlayState.mainPlayer.Attribute.mName;
                }
            }
        }

        private void BoxColliderOnClick(GameObject obj)
        {
            // The event is created and then queued with PostEvent. This module does no further
            // work on click.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_MAINPLAYER_UI);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }
    }

    /// <summary>
    /// 大厅主界面体力模块
    /// </summary>
    public class TiLiUIModule
    {
        private GameObject mBoxColliderGameObject;
        private UILabel mCount;
        private TweenScale mTweenScale;
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Skips the scale tween on the first text change, which is the fill done by Init. It flips
        /// only when the text actually differs, so if the label already showed that string, the
        /// next real change still won't animate.
        /// </summary>
        private bool mFirstUpdate = true; 

        /// <summary>
        /// Only stores the click target, the count label and its tween.
        /// </summary>
        public TiLiUIModule(GameObject boxCollider
                            , UILabel count
                            , TweenScale tweenScale)
        {
            mBoxColliderGameObject = boxCollider;
            mCount = count;
            mTweenScale = tweenScale;

      
        }

        public void Init()
        {
            // Listens only for stamina updates, and UnInit unregisters the same name.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
            BindEvent();
            UpdateCount();
        }

        public void UnInit()
        {
            UnBindEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
            mEventReceiver = null;
        }

        private void BindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick += BoxColliderOnClick;
        }

        private void UnBindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick -= BoxColliderOnClick;
        }

        private bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();
            switch(eEventName)
            {
                case EEventName.EN_MAINPLAYER_VP_UPDATE:
                    UpdateCount();
                    break;
                default:
                    break;
            }

            return true;
        }

        private void UpdateCount()
        {
            if(mCount != null && PlayState.mainPlayer != null)
            {
                // Shows the current value over the configured limit. For example, a current value
                // of 45 and a limit of 120 give "45/120".
                string tempString = PlayState.mainPlayer.Attribute.mCurTiLi.ToString() + "/" + Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit.ToString();
                // An unchanged string is skipped entirely, so repeated events with the same value
                // neither rewrite the label nor restart the tween.
                if(mCount.text != tempString)
                {
                    mCount.text = tempString;
                    // A child named "Shadow" with a UILabel must exist under the count label. It
                    // gets the same text, and a missing child throws here.
                    mCount.transform.FindChild("Shadow").GetComponent<UILabel>().text = tempString;
                    if(!mFirstUpdate)
                    {
                        // Resetting before PlayForward restarts the scale animation from its
                        // start, even if an earlier run is still playing.
                        mTweenScale.ResetToBeginning();
                        mTweenScale.PlayForward();
                    }
                    else
                    {
                        mFirstUpdate = false;
                    }
                }
            }
        }

        private void BoxColliderOnClick(GameObject obj)
        {
            // Opens the buy-stamina dialog directly instead of raising an event.
            Singleton<UIModulesManager>.GetSingleton().BuyTiLiZhiDialog.Open();
        }
    }

    /// <summary>
    /// 大厅主界面金币模块
    /// </summary>
    public class JinBiUIModule
    {
        private GameObject mBoxColliderGameObject;
        private UILabel mCount;
        private TweenScale mTweenScale;
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Has the same role as in TiLiUIModule: only the first text change after construction
        /// skips the tween.
        /// </summary>
        private bool mFirstUpdate = true; 

        /// <summary>
        /// Stores the click target, the count label and the tween.
        /// </summary>
        public JinBiUIModule(GameObject boxCollider
                             , UILabel count
                             , UITexture texture
                             , TweenScale tweenScale)
        {
            mBoxColliderGameObject = boxCollider;
            mCount = count;
            mTweenScale = tweenScale;
        }

        public void Init()
        {
            // Listens only for gold updates, and UnInit unregisters the same name.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
        
            BindEvent();
        
            UpdateCount();
        }

        public void UnInit()
        {
            UnBindEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver = null;
        }

        private void BindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick += BoxColliderOnClick;
        }

        private void UnBindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick -= BoxColliderOnClick;
        }

        private bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();
            switch(eEventName)
            {
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                    {
                        UpdateCount();
                        break;
                    }
                default:
                    break;
            }
        
            return true;
        }

        private void UpdateCount()
        {
            if(mCount != null && PlayState.mainPlayer != null)
            {
                // "N0" gives group separators and no decimals in the current culture. For example,
                // 1234567 becomes "1,234,567" when the separator is a comma.
                string tempString = PlayState.mainPlayer.Attribute.mCurJinBi.ToString("N0");
                if(mCount.text != tempString)
                {
                    // The tween is restarted before the text is set. Both happen in the same call,
                    // so the label shows the new value while it scales.
                    if(!mFirstUpdate)
                    {
                        mTweenScale.ResetToBeginning();
                        mTweenScale.PlayForward();
                    }
                    else
                    {
                        mFirstUpdate = false;
                    }
                    mCount.text = tempString;
                    mCount.transform.FindChild("Shadow").GetComponent<UILabel>().text = tempString;
                }
            }
        }
        private void BoxColliderOnClick(GameObject obj)
        {
            // Opens the buy-gold dialog directly.
            Singleton<UIModulesManager>.GetSingleton().BuyJinBiDialog.Open();
        }
    }

    /// <summary>
    /// 大厅主界面RMB模块
    /// </summary>
    public class RMBUIModule
    {
        private GameObject mBoxColliderGameObject;
        private UILabel mCount;
        private TweenScale mTweenScale;
        private EventReceiver mEventReceiver;
        private bool mFirstUpdate = true; 

        public RMBUIModule(GameObject boxCollider
                           , UILabel count
                           , UITexture texture
                           , TweenScale tweenScale)
        {
            mBoxColliderGameObject = boxCollider;
            mCount = count;
            mTweenScale = tweenScale;
        }

        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            // Listens only for RMB updates, and UnInit unregisters the same name.
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
        
            BindEvent();
        
            UpdateCount();
        }

        public void UnInit()
        {
            UnBindEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
            mEventReceiver = null;
        }

        private void BindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick += BoxColliderOnClick;
        }

        private void UnBindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick -= BoxColliderOnClick;
        }

        private bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();
            switch(eEventName)
            {
                case EEventName.EN_MAINPLAYER_RMB_UPDATE:
                    UpdateCount();
                    break;
                default:
                    break;
            }
        
            return true;
        }
         
        private void UpdateCount()
        {
            if(mCount != null && PlayState.mainPlayer != null)
            {
                // Formatted like the gold count with "N0", but reads mCurRMB.
                string tempString = PlayState.mainPlayer.Attribute.mCurRMB.ToString("N0");
                if(mCount.text != tempString)
                {
                    if(!mFirstUpdate)
                    {
                        mTweenScale.ResetToBeginning();
                        mTweenScale.PlayForward();
                    }
                    else
                    {
                        mFirstUpdate = false;
                    }
                    mCount.text = tempString;
                    mCount.transform.FindChild("Shadow").GetComponent<UILabel>().text = tempString;
                }
            }
        }

        private void BoxColliderOnClick(GameObject obj)
        {
            // Adds a "type" parameter set to VIPUIType.PAY and dispatches with SendEvent, while
            // the other modules here use PostEvent.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
            evt.AddParam("type", VIPUIType.PAY);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
        }
    }

    /// <summary>
    /// 角色主界面模块
    /// </summary>
    public class JiaoSeUIMoudle
    {
        private GameObject mBoxColliderGameObject;
        private GameObject mPromptGameObject;
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Optional parent handed to UIPromptManager.Register, so this prompt is registered under
        /// it when one is given.
        /// </summary>
        private UIPrompt mParentPrompt;
        private UIPrompt mPrompt;

        public JiaoSeUIMoudle(GameObject boxCollider, GameObject promptGameObject, UIPrompt parentPrompt = null)
        {
            mBoxColliderGameObject = boxCollider;
            mPromptGameObject = promptGameObject;
            mParentPrompt = parentPrompt;
        }

        public void Init()
        {
            // UnInit must unregister exactly this set of names.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_GOODS_SUIPIAN_ADD);
            mEventReceiver.RegisterEvent(EEventName.EN_GOODS_SUIPIAN_SET);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);

            BindEvent();
            // RegisterPrompt reads PlayState.mainPlayer, so the player must exist before Init.
            RegisterPrompt();
        }

        public void UnInit()
        {
            // Releases the prompt, unhooks the click, and then drops every event name registered
            // in Init.
            UnRegisterPrompt();
            UnBindEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_GOODS_SUIPIAN_ADD);
            mEventReceiver.UnregisterEvent(EEventName.EN_GOODS_SUIPIAN_SET);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver = null;
        }

        private void BindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick += BoxColliderOnClick;
        }

        private void UnBindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick -= BoxColliderOnClick;
        }

        private void RegisterPrompt()
        { 
            mPrompt = Singleton<UIPromptManager>.GetSingleton().Register(mPromptGameObject, mParentPrompt);
            // Sets both sub-states right away, so the prompt is correct before any event arrives.
            mPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_COMPOSED, PlayState.mainPlayer.HasCanComposedWuJiang());
            mPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_UPGRADESTAR, PlayState.mainPlayer.HasCanUpgradeStar());
        }

        private void UnRegisterPrompt()
        {
            Singleton<UIPromptManager>.GetSingleton().UnRegister(mPrompt);
        }

        private bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();
            switch(eEventName)
            {
                // Any goods add, remove or set clears the WUJIANG_JINENG sub-state to false rather
                // than recomputing it.
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                case EEventName.EN_MAINPLAYER_REMOVE_GOODS:
                case EEventName.EN_MAINPLAYER_SET_GOODS:
                    mPrompt.ChangeSubState(UIPromptSubName.WUJIANG_JINENG, false);
                    break;
                // A gold change re-evaluates only the star-upgrade sub-state.
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                    mPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_UPGRADESTAR, PlayState.mainPlayer.HasCanUpgradeStar());
                    break;
                // Fragment changes re-evaluate both the compose sub-state and the star-upgrade
                // sub-state.
                case EEventName.EN_GOODS_SUIPIAN_ADD:
                case EEventName.EN_GOODS_SUIPIAN_SET:
                    mPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_COMPOSED, PlayState.mainPlayer.HasCanComposedWuJiang());
                    mPrompt.ChangeSubState(UIPromptSubName.DATING_WUJIANGCONTAINER_UPGRADESTAR, PlayState.mainPlayer.HasCanUpgradeStar());
                    break;
                default:
                    break;
            }
            return true;
        }

        private void BoxColliderOnClick(GameObject obj)
        { 
            // A click only posts the event to open the hero container UI.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WUJIANGCONTAINER_UI);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }
    }

    /// <summary>
    /// 任务主界面模块
    /// </summary>
    public class TaskUIMoudle
    {
        private GameObject mBoxColliderGameObject;
        private GameObject mPromptGameObject;
        private EventReceiver mEventReceiver;
        private UIPrompt mParentPrompt;
        private UIPrompt mPrompt;

        public TaskUIMoudle(GameObject boxCollider, GameObject promptGameObject, UIPrompt parentPrompt = null)
        {
            mBoxColliderGameObject = boxCollider;
            mPromptGameObject = promptGameObject;
            mParentPrompt = parentPrompt;
        }

        public void Init()
        {
            // UnInit must unregister exactly these names.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_FIRSTUPDATE_ONCETASK);
            mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_ONCETASK);
            mEventReceiver.RegisterEvent(EEventName.EN_GOODS_SUIPIAN_SET);
            mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_DAILYTASK);

            BindEvent();
            RegisterPrompt();
        }

        public void UnInit()
        {
            UnRegisterPrompt();
            UnBindEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_FIRSTUPDATE_ONCETASK);
            mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_ONCETASK);
            mEventReceiver.UnregisterEvent(EEventName.EN_GOODS_SUIPIAN_SET);
            mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_DAILYTASK);
            mEventReceiver = null;
        }

        private void BindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick += BoxColliderOnClick;
        }

        private void UnBindEvent()
        {
            UIEventListener.Get(mBoxColliderGameObject).onClick -= BoxColliderOnClick;
        }

        private void RegisterPrompt()
        {
            mPrompt = Singleton<UIPromptManager>.GetSingleton().Register(mPromptGameObject, mParentPrompt);
            // Sets both task sub-states from the player at registration, so this also needs
            // PlayState.mainPlayer to exist.
            mPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_ONCETASK, PlayState.mainPlayer.OnceTaskPromptState());
            mPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_DAILYTASK, PlayState.mainPlayer.DailyTaskPromptState());
        }

        private void UnRegisterPrompt()
        {
            Singleton<UIPromptManager>.GetSingleton().UnRegister(mPrompt);
        }

        private bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();
            switch(eEventName)
            {
                // Once-task events refresh only the once-task sub-state, and the daily-task cases
                // below refresh only the daily one.
                case EEventName.EN_FIRSTUPDATE_ONCETASK:
                case EEventName.EN_REFRESH_ONCETASK:
                    mPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_ONCETASK, PlayState.mainPlayer.OnceTaskPromptState());
                    break;
                case EEventName.EN_FIRSTUPDATE_DAILYTESK:
                case EEventName.EN_REFRESH_DAILYTASK:
                    mPrompt.ChangeSubState(UIPromptSubName.DATING_TASK_DAILYTASK, PlayState.mainPlayer.DailyTaskPromptState());
                    break;
                default:
                    break;
            }
            return true;
        }

        private void BoxColliderOnClick(GameObject obj)
        {
            // A click only posts the event to open the task UI.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_TASK_UI);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }
    }
}
