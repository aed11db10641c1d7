/*
 * Shows a hero's introduction panel for a given hero index. ShowHeroIntro opens the panel if
 * needed, slides its view plane from the center anchor to the left anchor, and fills the head icon
 * and text labels from that hero's property config. Open and Close pair up through mState:
 * repeated Open calls reuse the panel, and Close only tears it down while it is open. Clicking the
 * close button or the full-screen blocker sends a close event for another UI, then closes this
 * one.
 */
using UnityEngine;
using PublicEnum;

namespace PridaTec
{
    public class HeroIntroUI
    {
        /// <summary>
        /// Child paths below are relative to the created UI's root and are looked up with FindChild
        /// each time they are needed, so a renamed node makes the lookup return null.
        /// </summary>
        private string mUIName = "HeroIntro";
        private string mQPZD = "QuanPingZhuDang";
        private string mClose = "XianShi_5_20/Close";
        private string mViewPlane = "XianShi_5_20";
        private string mLocationCenter = "DingWei/Zhong";
        private string mLocationLeft = "DingWei/Zuo";
        private string mHeadIcon = "XianShi_5_20/Intro/Scroll View/HeadIcon";
        private string mStars = "XianShi_5_20/Intro/Scroll View/Stars";
        private string mIntroHeroDingWei = "XianShi_5_20/Intro/Scroll View/HeroDingWei";
        private string mIntroMinJie = "XianShi_5_20/Intro/Scroll View/MinJie";
        private string mIntroZhiLi = "XianShi_5_20/Intro/Scroll View/ZhiLi";
        private string mIntroLiLiang = "XianShi_5_20/Intro/Scroll View/LiLiang";
        private string mIntroHeroDesc = "XianShi_5_20/Intro/Scroll View/HeroDesc";
        private string mIntroViewRoot = "XianShi_5_20/Intro/Scroll View";
        
        private UIModulesState mState;
        private UI2DBase mUI2DBase;

        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {

            mState = UIModulesState.unInit;
        }

       
        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }
            // Each Open creates the UI afresh after Close has destroyed the previous one, so the
            // click handlers are attached here on every successful Open.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += OnClickClose;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQPZD).gameObject).onClick += OnClickClose;
            
            mState = UIModulesState.open;
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Sends EN_CLOSE_GETWUJIANGFRAGMENT_UI before closing, so whatever listens for that event
        /// is told before this panel is destroyed.
        /// </summary>
        public void OnClickClose(GameObject go)
        {
            Singleton<EventManager>.GetSingleton().SendEvent(
                Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CLOSE_GETWUJIANGFRAGMENT_UI));

            Close();
        }

        public void ShowHeroIntro(uint wjIndex)
        {
            Open();

            // The plane tweens over 0.3 seconds from the center anchor's transform to the left
            // anchor's, reusing the UITweener on the plane on every call.
            GameObject heroIntroViewPlane = mUI2DBase.GameObject.transform.FindChild(mViewPlane).gameObject;

            Transform centerLoc = mUI2DBase.GameObject.transform.FindChild(mLocationCenter);
            Transform leftLoc = mUI2DBase.GameObject.transform.FindChild(mLocationLeft);

            TweenTransform.Begin(heroIntroViewPlane, 0.3f, centerLoc.gameObject.transform, leftLoc.gameObject.transform);

            //移动结束后 显示。否则，是界面先显示到中心位置，然后才平移进来。
            heroIntroViewPlane.GetComponent<UITweener>().SetOnFinished(() => {
                // ResetPosition runs only after the slide ends, so the scroll view is reset with
                // the plane already in its final place. SetOnFinished replaces any earlier
                // callback, so repeated calls do not stack.
                UIScrollView sv = mUI2DBase.GameObject.transform.FindChild(mIntroViewRoot).GetComponent<UIScrollView>();
                sv.ResetPosition();
            });
           
            // The config fields are read without a null check, so wjIndex must have a property
            // config.
            WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(wjIndex);
            UISprite headIcon = mUI2DBase.GameObject.transform.FindChild(mHeadIcon).GetComponent<UISprite>();
            CommonUtils.SetIcon(headIcon, propertyCfg.uBigHeadAtalsName, propertyCfg.uBigHeadSpriteName);
            Transform stars = mUI2DBase.GameObject.transform.FindChild(mStars);    

            CommonUtils.SetLabel(mUI2DBase.GameObject, mIntroHeroDingWei, propertyCfg.mDingWeiDesc);

            // Replace turns the two-character sequence backslash-n stored in the config text into
            // a real line break. For example, "a\\nb" shows as two lines.
            CommonUtils.SetLabel(mUI2DBase.GameObject, mIntroHeroDesc, propertyCfg.mLifeDesc.Replace("\\n", "\n"));
        }

        private bool onEvent(Event evt)
        {
            return false;
        }
    }
}
