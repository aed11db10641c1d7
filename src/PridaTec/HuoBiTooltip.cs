/*
 * Shows a currency tooltip near a screen point. Show opens the panel, fills the quality frame,
 * icon, name and description from the currency list entry for the parsed money type, then places
 * the tooltip. Update must be driven each frame while the panel is open: it keeps repositioning
 * the tooltip, holds it near-invisible for a short delay, and closes it once no touch is down and
 * no mouse is present. CaculatePos converts the stored screen point into a viewport position that
 * keeps the tooltip on screen, moving it below the point when it would pass the top edge.
 */
using PublicEnum;
using UnityEngine;

namespace PridaTec
{
    public class HuoBiTooltip
    {
        private string mUIName = "WuPingTips";
        private string mTooltip = "XianShi_5_20/Tooltip";
        private string mIconKuang = "XianShi_5_20/Tooltip/IconKuang";
        private string mIcon = "XianShi_5_20/Tooltip/IconKuang/Icon";
        private string mSuiPianIcon = "XianShi_5_20/Tooltip/IconKuang/SuiPianIcon";
        private string mName = "XianShi_5_20/Tooltip/Name";
        private string mNumHave = "XianShi_5_20/Tooltip/NumHave";
        private string mPrice = "XianShi_5_20/Tooltip/Price";
        private string mPriceIcon = "XianShi_5_20/Tooltip/PriceIcon";
        private string mDesc = "XianShi_5_20/Tooltip/Description";
        private string mExtraInfo = "XianShi_5_20/Tooltip/ExtraInfo";

        private UIModulesState mState;
        private EventReceiver mEventHandle;
        private Vector3 mPos;

        /// <summary>
        /// This field is read once, when the object is constructed, so UIManager must already exist
        /// then. If the camera is missing, CaculatePos skips positioning and only activates the
        /// tip.
        /// </summary>
        private Camera mUiCamera = Singleton<UIManager>.GetSingleton()._2DCamera;
        private float mOffsetY = 0.1f;
        private float mCurFadeTime = 0f;
        /// <summary>
        /// Seconds the panel stays at near-zero alpha after Show, before Update sets it fully
        /// opaque.
        /// </summary>
        private float mFadeTime = 0.05f;

        private UI2DBase mUI2DBase;
        
        public void Init()
        {
            mEventHandle = new EventReceiver(new LogicEventHandler(onEvent));

            mUI2DBase = null;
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
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_8000000 , UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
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

        private bool onEvent(Event evt)
        {
            return false;
        }

        public void Update(float fDeltaTime)
        {
            if (UIModulesState.open == mState)
            {
                CaculatePos();

                // With frame deltas of about 0.0167 s, mCurFadeTime reaches 0.05 after roughly
                // three frames. Until then alpha is 0.001; the next Update sets it to 1.
                if (mCurFadeTime >= mFadeTime)
                {
                    mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 1f;
                }
                else
                {
                    mCurFadeTime += fDeltaTime;
                    mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 0.001f;
                }

                // On touch devices without a mouse, the tip closes on the first frame with no
                // finger down. Where a mouse is present, this check never closes it, leaving that
                // to Hide or Close.
                if (Input.touchCount == 0 && !Input.mousePresent)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// oriName holds the money type as a decimal integer, and int.Parse throws on anything
        /// else. pos is in screen pixels and is kept for every later reposition. A non-null
        /// strExInfo turns on the extra info label.
        /// </summary>
        public void Show(string oriName, Vector2 pos, string strExInfo = null)
        {
            Open();

            // Restarting the timer and zeroing alpha makes every Show, even on an already open
            // panel, go through the fade delay again.
            mCurFadeTime = 0f;

            mPos = pos;

            mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 0f;

            UISprite tip = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
            UISprite iconKuang = mUI2DBase.GameObject.transform.FindChild(mIconKuang).GetComponent<UISprite>();
            UISprite icon = mUI2DBase.GameObject.transform.FindChild(mIcon).GetComponent<UISprite>();
            GameObject suiPianIcon = mUI2DBase.GameObject.transform.FindChild(mSuiPianIcon).gameObject;
            UILabel name = mUI2DBase.GameObject.transform.FindChild(mName).GetComponent<UILabel>();
            UILabel numHave = mUI2DBase.GameObject.transform.FindChild(mNumHave).GetComponent<UILabel>();
            UILabel price = mUI2DBase.GameObject.transform.FindChild(mPrice).GetComponent<UILabel>();
            UILabel desc = mUI2DBase.GameObject.transform.FindChild(mDesc).GetComponent<UILabel>();
            UILabel extraInfo = mUI2DBase.GameObject.transform.FindChild(mExtraInfo).GetComponent<UILabel>();
            UISprite priceIcon = mUI2DBase.GameObject.transform.FindChild(mPriceIcon).GetComponent<UISprite>();

            int type = int.Parse(oriName);
            HuoBiList huoBiList = Singleton<HuoBiListMgr>.GetSingleton().GetInfo((MoneyType)type);
            // If no list entry exists for the type, the icons, name and description keep whatever
            // the previous Show set.
            if (huoBiList != null)
            {
                string[] pinJieIcon = Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName((uint)(huoBiList.mPinZhi));
                CommonUtils.SetIcon(iconKuang, pinJieIcon[0], pinJieIcon[1]);
                CommonUtils.SetIcon(icon, huoBiList.mIconAtlasName, huoBiList.mIconSpriteName);

                suiPianIcon.SetActive(false);
                string strQualityColor = CommonUtils.QualityTextColor(huoBiList.StrName
                    , (NetProto.PinZhi)huoBiList.mPinZhi);
                name.text = strQualityColor;
                numHave.gameObject.SetActive(false);
                priceIcon.gameObject.SetActive(false); price.gameObject.SetActive(false);

                // numHave is hidden but still positioned, and the tip width is derived from it.
                // With the name at x 20 and width 100, numHave sits at 164; a numHave width of 60
                // then makes the tip 235 wide.
                Vector3 nameLocalPos = name.transform.localPosition;
                Vector3 numHaveLocalPos = numHave.transform.localPosition;
                numHave.transform.localPosition = new Vector3(nameLocalPos.x + name.width + 44
                    , numHaveLocalPos.y, numHaveLocalPos.z);

                tip.width = (int)(numHave.transform.localPosition.x
                    + numHave.width + 11);
                desc.text = huoBiList.Des;
            }
            // With extra info, the tip's bottom edge is anchored to the extra label with an
            // absolute offset of -13. Without it, the bottom copies the extra label's own top
            // anchor, so the tip ends where that label would have begun.
            if (strExInfo != null)
            {
                extraInfo.gameObject.SetActive(true);
                extraInfo.text = strExInfo;
                tip.bottomAnchor.target = extraInfo.transform;
                tip.bottomAnchor.absolute = -13;
            }
            else
            {
                extraInfo.gameObject.SetActive(false);
                tip.bottomAnchor.target = extraInfo.topAnchor.target;
                tip.bottomAnchor.relative = extraInfo.topAnchor.relative;
                tip.bottomAnchor.absolute = extraInfo.topAnchor.absolute;
            }
            CaculatePos();
        }

        /// <summary>
        /// Works in viewport space, where (0,0) is the bottom-left and (1,1) the top-right of the
        /// camera view, then converts back to a world position.
        /// </summary>
        private void CaculatePos()
        {
            UISprite tip = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();

            if (mUiCamera)
            {
                Vector3 vInPos = mPos;
                Vector2 viewSize = tip.localSize;
                Vector3 resPos = Vector3.zero;
                float offset = 0f;

                // screenRatio and screenhalfheight scale the tip's local size into viewport
                // fractions. With orthographicSize 1, a parent scale of 1/360 and a 1280x720
                // screen, screenRatio is 360 and screenhalfheight is 1, so a 235x100 tip covers
                // about 0.18 by 0.14 of the view.
                float screenRatio = mUiCamera.orthographicSize / tip.transform.parent.lossyScale.y;
                float screenhalfheight = Screen.height * 0.5f / screenRatio;

                Vector2 normalizedViewSize = new Vector2(screenhalfheight * viewSize.x / Screen.width,
                    screenhalfheight * viewSize.y / Screen.height);

                // x centres the tip on the point, and y places it one tip height above the point.
                resPos.x = (vInPos.x / Screen.width) - normalizedViewSize.x / 2;
                resPos.y = (vInPos.y / Screen.height) + normalizedViewSize.y;
                offset = mOffsetY;

                //clamp the viewport position to the min and max
                resPos.x = Mathf.Clamp(resPos.x, 0, 1 - normalizedViewSize.x);

                // mOffsetY lifts the tip a further 0.1 of the view height.
                resPos.y += offset;
                float oldY = resPos.y;
                resPos.y = Mathf.Clamp(resPos.y, normalizedViewSize.y, 1);

                // resPos.y ends below oldY only when oldY passed 1, meaning the tip would leave
                // the top; the tip then goes below the point. For a point at 0.9 and a tip height
                // of 0.14, oldY is 1.14 and the new y is 1.14 - 0.14 - 0.2 = 0.8.
                if (resPos.y < oldY)
                {
                    //if we had to clamp it up we should adjust it down to take the clamp up out of the picture
                    resPos.y = oldY - normalizedViewSize.y - offset * 2;
                }
                tip.transform.position = mUiCamera.ViewportToWorldPoint(resPos);
                vInPos = tip.transform.localPosition;
                tip.transform.localPosition = vInPos;
            }

            if (!tip.gameObject.activeSelf)
            {
                tip.gameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            Close();
        }
    }
}
