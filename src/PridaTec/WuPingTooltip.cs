/*
 * Shows an item tooltip panel near a screen point and keeps it there while a touch or pointer is
 * present. Show opens a panel, or reuses the one already open. It fills the icon, name, owned
 * count, price, description and optional extra line from the goods config for the given item name,
 * then sizes and places the background. Update, called each frame while open, repositions the
 * panel and fades it in after a short delay. It closes the panel once there is no touch and no
 * mouse. mState guards Open and Close, so a second Open creates no second panel, and Close does
 * nothing unless the panel is open.
 */
using UnityEngine;

namespace PridaTec
{
   public class WuPingTooltip
    {
       private UIModulesState mState;
       private EventReceiver mEventHandle;
       private string mUIName = "WuPingTips"; //界面名称
       /// <summary>
       /// Child paths under the created panel's root, looked up with FindChild each time Show or
       /// CaculatePos runs.
       /// </summary>
       private string mTooltip = "XianShi_5_20/Tooltip";
       private string mIconKuang = "XianShi_5_20/Tooltip/IconKuang";
       private string mIcon = "XianShi_5_20/Tooltip/IconKuang/Icon";
       private string mSuiPianIcon = "XianShi_5_20/Tooltip/IconKuang/SuiPianIcon";
       private string mName = "XianShi_5_20/Tooltip/Name";
       private string mNumHave = "XianShi_5_20/Tooltip/NumHave";
       private string mPrice = "XianShi_5_20/Tooltip/Price";
       private string mDesc = "XianShi_5_20/Tooltip/Description";
       private string mExtraInfo = "XianShi_5_20/Tooltip/ExtraInfo";
     
       private Vector3 mPos;
       /// <summary>
       /// Read once when the object is constructed; if it is null, CaculatePos skips placement and
       /// only activates the background.
       /// </summary>
       private Camera mUiCamera = Singleton<UIManager>.GetSingleton()._2DCamera;


       /// <summary>
       /// Viewport fraction of screen height added between the point and the tooltip, so 0.1 means
       /// a tenth of the screen.
       /// </summary>
       private float mOffsetY = 0.1f;
       /// <summary>
       /// Counts up from zero after each Show until it reaches mFadeTime.
       /// </summary>
       private float mCurFadeTime;
       private float mFadeTime = 0.05f;
       private UI2DBase mUI2DBase;

       public WuPingTooltip()
       {
       }
       public void Init()
       {
           mEventHandle = new EventReceiver(new LogicEventHandler(onEvent));     //事件初始化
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
           // Only reached when not already open, so each open state owns exactly one created
           // panel, which Close destroys.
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

       public void Update(float fDeltaTime)
       {
           if (UIModulesState.open == mState)
           {
               CaculatePos();
               // Show resets the timer to 0, so the panel stays at alpha 0.001 for the first few
               // frames; at 60 frames per second, 1/60 s per frame reaches 0.05 after about three
               // frames, and then alpha becomes 1.
               if (mCurFadeTime >= mFadeTime)
               {
                   mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 1;
               }
               else
               {
                   mCurFadeTime += fDeltaTime;
                   mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = .001f;
               }
               // On touch-only devices this closes the tooltip as soon as the finger lifts; with a
               // mouse present it stays until Hide or Close is called.
               if (Input.touchCount == 0 && Input.mousePresent == false)
               {
                   Close();
               }              
            }
       }

       public void Show(string oriName,Vector2 pos,string strExInfo = null)
       {
           Open();
           mCurFadeTime = 0;
           mPos = pos;
           // Hidden until Update's fade timer runs out, so filling and layout happen out of sight.
           mUI2DBase.GameObject.transform.GetComponent<UIPanel>().alpha = 0;


           UISprite tooltipBg = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
           UISprite uiIconKuang = mUI2DBase.GameObject.transform.FindChild(mIconKuang).GetComponent<UISprite>();
           UISprite uiIcon = mUI2DBase.GameObject.transform.FindChild(mIcon).GetComponent<UISprite>();
           GameObject uiSuipianIcon = mUI2DBase.GameObject.transform.FindChild(mSuiPianIcon).gameObject;
           UILabel uiName = mUI2DBase.GameObject.transform.FindChild(mName).GetComponent<UILabel>();
           UILabel uiNumHave = mUI2DBase.GameObject.transform.FindChild(mNumHave).GetComponent<UILabel>();        
           UILabel uiPrice = mUI2DBase.GameObject.transform.FindChild(mPrice).GetComponent<UILabel>();
           UILabel uiDesc = mUI2DBase.GameObject.transform.FindChild(mDesc).GetComponent<UILabel>();
           UILabel uiExtraInfo = mUI2DBase.GameObject.transform.FindChild(mExtraInfo).GetComponent<UILabel>();

           // When no config is found, the icon, name, count, price, description and width keep
           // whatever the panel already held.
           GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
           if (cfg != null)
           {
               CommonUtils.SetGoodsQualityIcon(uiIconKuang, cfg);
               CommonUtils.SetIcon(uiIcon, cfg.mIconAtlasName, cfg.mIconSpriteName);
               CommonUtils.UpdateSuiPianIcon(cfg, uiSuipianIcon, false);

               uiName.text = CommonUtils.GoodsOrEquipColorText(cfg.mOriginalName);
               uiNumHave.text = "";

               //更新拥有的数量
               if (PlayState.mainPlayer != null)
               {
                   int count = 0;
                   MainPlayerGoodsInfo playerGoodsInfo=null;
                   PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(oriName, out playerGoodsInfo);
                   if (playerGoodsInfo!=null)
                   {
                       count = playerGoodsInfo.mCount;
                   }
                   // count stays 0 when the item is missing from the player's goods list.
                   uiNumHave.text = string.Format(StrTable.getStr(101355, "Code.txt"), count.ToString());
               }
               Vector3 namePos=uiName.transform.localPosition;
               Vector3 numHavePos=uiNumHave.transform.localPosition;
               // Places the count 44 units past the name's right end, for example a name at x=-100
               // with width 120 puts the count at x=64.
               uiNumHave.transform.localPosition = new Vector3(namePos.x + uiName.width + 44,numHavePos.y,numHavePos.z);

               uiPrice.text = cfg.mPrice.ToString();
               // Width reaches the count's right edge plus 11, for example 64 + 50 + 11 = 125.
               tooltipBg.width = (int)(uiNumHave.transform.localPosition.x + uiNumHave.width + 11);
               uiDesc.text = cfg.mDescribe;
           }

           if (strExInfo != null)
           {
               uiExtraInfo.gameObject.SetActive(true);
               uiExtraInfo.text = strExInfo;
               // The background's bottom follows the extra line with a fixed -13 offset.
               tooltipBg.bottomAnchor.target = uiExtraInfo.transform;
               tooltipBg.bottomAnchor.absolute = -13;
              
           }
           else
           {
               uiExtraInfo.gameObject.SetActive(false);
               // Copies the hidden extra line's top anchor, so the background ends where the extra
               // line would begin.
               tooltipBg.bottomAnchor.target = uiExtraInfo.topAnchor.target;
               tooltipBg.bottomAnchor.relative = uiExtraInfo.topAnchor.relative;
               tooltipBg.bottomAnchor.absolute = uiExtraInfo.topAnchor.absolute;
           }

           CaculatePos();
       }

       private void CaculatePos()
       {
           UISprite tooltipBg = mUI2DBase.GameObject.transform.FindChild(mTooltip).GetComponent<UISprite>();
           if (mUiCamera)
           {
               Vector3 position = mPos;
               Vector2 tooltipSize = tooltipBg.localSize;
               Vector3 newPos = Vector3.zero;

               float offsetY = 0;

               // sizeY is the camera's half-height in the parent's local units, and screenYScale
               // is pixels per local unit. Example: orthographicSize 1 and lossyScale.y 1/360 give
               // 360, and a 720-pixel screen gives 2; a 200x100 tooltip on 1280x720 becomes
               // (0.3125, about 0.278) of the viewport.
               float sizeY = mUiCamera.orthographicSize / tooltipBg.transform.parent.lossyScale.y;
               float screenYScale = (Screen.height * 0.5f) / sizeY;
               Vector2 pivotStartPosInViewPort = new Vector2((screenYScale * tooltipSize.x) / Screen.width, (screenYScale * tooltipSize.y) / Screen.height);

               //新算法坐标是按照屏幕大小处理的
               newPos.x = position.x / Screen.width- pivotStartPosInViewPort.x / 2;
               // Converts the pixel point to viewport fractions, moving x left by half the tooltip
               // width and y up by its full height.
               newPos.y = position.y / Screen.height +pivotStartPosInViewPort.y;

               offsetY = mOffsetY;

              // Keeps the whole tooltip width inside the screen horizontally.
              newPos.x = Mathf.Clamp(newPos.x, 0, 1 - pivotStartPosInViewPort.x);
              newPos.y += offsetY;
              float tempY = newPos.y;
              newPos.y = Mathf.Clamp(newPos.y, pivotStartPosInViewPort.y, 1);
              // If clamping pulled y down, the tooltip is flipped below the point instead.
              // Example: 0.8 + 0.278 + 0.1 = 1.178 becomes 1.178 - 0.278 - 0.2 = 0.7, one offset
              // under the point.
              if (newPos.y < tempY)
              {
                  newPos.y = tempY - pivotStartPosInViewPort.y - offsetY * 2;
              }

               tooltipBg.transform.position = mUiCamera.ViewportToWorldPoint(newPos);
               position = tooltipBg.transform.localPosition;
               tooltipBg.transform.localPosition = position;
           }          
           if (!tooltipBg.gameObject.activeSelf)
           {
               tooltipBg.gameObject.SetActive(true);
           }
       }

       /// <summary>
       /// Same as Close.
       /// </summary>
       public void Hide()
       {
           Close();
       }
    }
}
