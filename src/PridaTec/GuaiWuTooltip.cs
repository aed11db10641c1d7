/*
 * Shows a popup describing a monster, filled from its MonsterPropertyCfg and placed near a screen
 * position. Show opens the UI if needed, resets the tooltip frame and grows it to fit the
 * description, then converts the position to viewport coordinates clamped to the screen. Update
 * closes the popup once there are no touches and no mouse is present, and Hide closes it directly.
 * Init and UnInit only set state, and the handler created in Init returns false for every event.
 */
using UnityEngine;

namespace PridaTec
{
    public class GuaiWuTooltip
    {
        private UIModulesState mState;
        private EventReceiver mEventHandle;
        private Vector3 mPos;
        private UI2DBase mUI2DBase = null;

        private string mUIName = "GuaiWuTips";
        private string mTooltip = "XianShi_5_20/Tooltip";
        private string mTouXiangKuang = "XianShi_5_20/Tooltip/TouXiangKuang";
        private string mTouXiangMark = "XianShi_5_20/Tooltip/TouXiangKuang/Mark";
        private string mTouXiang = "XianShi_5_20/Tooltip/TouXiangKuang/TouXiang";
        private string mName = "XianShi_5_20/Tooltip/Name";
        private string mLevel = "XianShi_5_20/Tooltip/Level";
        private string mTitle = "XianShi_5_20/Tooltip/Title";
        private string mDesc = "XianShi_5_20/Tooltip/Description";

        /// <summary>
        /// Height of the frame as the prefab defines it, captured on the first Show; -1 means it
        /// has not been read yet.
        /// </summary>
        private int mToolTipHeight = -1;

        /// <summary>
        /// Captured once, when this object is constructed; later changes to UIManager's camera are
        /// not seen here.
        /// </summary>
        private Camera mUiCamera = Singleton<UIManager>.GetSingleton()._2DCamera;
        /// <summary>
        /// Extra viewport-fraction gap added above the point; it is used twice when the tooltip is
        /// flipped below the point.
        /// </summary>
        private float mOffsetY = 0.1f;

        public void Init()
        {
            mEventHandle = new EventReceiver(onEvent);

            mUI2DBase = null;
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }


        /// <summary>
        /// Returns early when already open, which lets Show call it every time and reuse the
        /// existing UI.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open == mState)
                return ;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_8000000, UI2DBase.IntractiveWhitSceneType.Default);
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

        /// <summary>
        /// Closes on touch release only. While Input.mousePresent is true this never closes the
        /// popup, and only Hide or Close does.
        /// </summary>
        public void Update()
        {
            if (UIModulesState.open == mState)
            {
                //触控释放
                if (Input.touchCount == 0 && Input.mousePresent == false)
                {
                    Close();
                }
            }
        }

        public void Show(string oriName, Vector2 pos)
        {
            Open();

            UISprite tooltip = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
            // Resetting to the cached height before adding the description height keeps repeated
            // Show calls from growing the frame each time.
            if (mToolTipHeight < 0)
            {
                mToolTipHeight = tooltip.height;
            }
            //reset to default size
            tooltip.height = mToolTipHeight;

            UISprite tuXiangKuang = mUI2DBase.GameObject.transform.FindChild(mTouXiangKuang).GetComponent<UISprite>();
            UISprite mark = mUI2DBase.GameObject.transform.FindChild(mTouXiangMark).GetComponent<UISprite>();
            UISprite touXiang = mUI2DBase.GameObject.transform.FindChild(mTouXiang).GetComponent<UISprite>();
            UILabel nameText = mUI2DBase.GameObject.transform.FindChild(mName).GetComponent<UILabel>();
            UILabel levelNumber = mUI2DBase.GameObject.transform.FindChild(mLevel).GetComponent<UILabel>();
            UILabel title = mUI2DBase.GameObject.transform.FindChild(mTitle).GetComponent<UILabel>();
            UILabel description = mUI2DBase.GameObject.transform.FindChild(mDesc).GetComponent<UILabel>();

            // If no config is found, the labels and icons keep what the UI already held and the
            // frame stays at its default height.
            MonsterPropertyCfg monsterCfg = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(oriName, true);
            if (monsterCfg != null)
            {
                // iconInfo[0] and iconInfo[1] are used as the atlas and the sprite of the frame
                // icon for monsterCfg.PinJiel.
                string[] iconInfo = Singleton<PublicIconPropertyCfg>.GetSingleton().GetMonsterPingJieIconName(monsterCfg.PinJiel);
                CommonUtils.SetIcon(tuXiangKuang, iconInfo[0], iconInfo[1]);
                mark.enabled = monsterCfg.IsBoss;
                CommonUtils.SetIcon(touXiang, monsterCfg.HeadIconAtlasName, monsterCfg.HeadIconSpriteNmae);
                nameText.text = CommonUtils.MonsterColorText(monsterCfg.OriName);
                levelNumber.text = "Lv." + monsterCfg.Level;
                title.text = monsterCfg.IsBoss ? "BOSS" : "";

                description.text = monsterCfg.Desc;

                int descHeight = description.height;
                tooltip.height += descHeight;
            }

            // Unity's bool conversion skips placement when the camera is null or destroyed, which
            // leaves the tooltip where the prefab put it.
            if (mUiCamera)
            {
                mPos = pos;
                Vector2 tipSizeWorld = tooltip.localSize;
                Vector3 tipPosition = Vector3.zero;
                float offsetY = 0;

                //裁剪点转换
                float tooltipScale = mUiCamera.orthographicSize / tooltip.transform.parent.lossyScale.y;
                // Turns the frame's local size into viewport fractions. With orthographicSize 1,
                // parent lossyScale.y 1/360 and Screen.height 720, tooltipscreenHeight is 1, so a
                // 200x100 frame on a 1280x720 screen becomes 0.156 x 0.139.
                float tooltipscreenHeight = Screen.height * 0.5f / tooltipScale;
                Vector2 tipSizeScreen = new Vector2(tooltipscreenHeight * tipSizeWorld.x / Screen.width, tooltipscreenHeight * tipSizeWorld.y / Screen.height);

                //求UV
                tipPosition.x = mPos.x / Screen.width - tipSizeScreen.x / 2;
                // x centres the frame on the point and y puts it one frame height above. For a
                // point at (640, 360), x is 0.422 and y is 0.639, or 0.739 after the offset is
                // added. x is later clamped into [0, 1 - width].
                tipPosition.y = mPos.y / Screen.height + tipSizeScreen.y;
                //左下角到提示处的偏移
                offsetY = mOffsetY;
                

                //防止屏幕边界溢出处理
                //x坐标
                tipPosition.x = Mathf.Clamp(tipPosition.x, 0, 1 - tipSizeScreen.x);
                //y坐标
                tipPosition.y += offsetY;
                // Clamping y into [tipSizeScreen.y, 1] lowers it only when it exceeded 1. In that
                // case the frame is flipped below the point by its height plus two offsets, so
                // 1.05 becomes 1.05 - 0.139 - 0.2 = 0.711. A value raised to the lower bound is
                // kept.
                float tipPosY = tipPosition.y;
                tipPosition.y = Mathf.Clamp(tipPosition.y, tipSizeScreen.y, 1);
                //y坐标处理  1.向上溢出 2.向下溢出 3.显示异常
                if (tipPosition.y < tipPosY)
                {
                    //向下溢出
                    tipPosition.y = tipPosY - tipSizeScreen.y - offsetY * 2.0f;
                }
                
                //赋值
                tooltip.transform.position = mUiCamera.ViewportToWorldPoint(tipPosition);
                mPos = tooltip.transform.localPosition;
                tooltip.transform.localPosition = mPos;
            }
        }

        public void Hide()
        {
            Close();
        }
    }
}
