/*
 * Builds three NGUI item views for reward and top-up screens. ViewMagicCardUI reads the magic box
 * prize list from ActivityPropertyMgr when it opens. It creates one JiangPingItem per prize under
 * a UITable and destroys them all through NonPersistenLogicMember when it closes, with mState
 * stopping a repeated Open or Close. VIPChongZhiItem builds a top-up entry from a UserPayCfg,
 * choosing labels by first-charge status and by whether a matching double-charge card is still in
 * its window, and starts a countdown that calls UpdateTime when it ends. VIPTeQuanCardItem builds
 * a privilege-card entry, and both pay items post EN_ClICK_CHONG_ZHI_ITEM with their pay ID when
 * clicked.
 */
using ResourceControl;
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;


namespace PridaTec
{
  //魔法卡牌奖品界面

  public class ViewMagicCardUI
  {
      //控件是否需要缓存二次查找
      public class NonPersistenLogicMember
      {
          /// <summary>
          /// Destroys each item's GameObject and then empties the list, so a second call finds
          /// nothing to destroy.
          /// </summary>
          public void Destory()
          {
              for (int i = 0; i < mAllJiangPingItems.Count; ++i)
              {
                  mAllJiangPingItems[i].Destory();
              }
              mAllJiangPingItems.Clear();
          }
          //-------------
          public List<JiangPingItem> mAllJiangPingItems = new List<JiangPingItem>();
      }

      /// <summary>
      /// One prize cell: the constructor instantiates the prefab, fills it according to prize.type,
      /// and hooks a press handler for tooltips.
      /// </summary>
      public class JiangPingItem
      {
          //界面上要删除对象，这里一定这么整！不然没Destory函数可以使用AddComponent()添加需要的队形！
          public GameObject mGameObject = null;
          /// <summary>
          /// Kept so OnPress can pick a tooltip from the same prize that built the cell.
          /// </summary>
          private CCMsgMagicBoxPrize mPrize = null;
          /// <summary>
          /// posID is the prize's index in the prize list, and it is compared with CardPos RealPos
          /// values to set the taken marker.
          /// </summary>
          public JiangPingItem(CCMsgMagicBoxPrize prize, int posID)
          {
              mPrize = prize;
              mGameObject = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal("MagicViewCardItem")) as GameObject;
              // onPress fires with true on press and false on release; OnPress shows a tooltip for
              // the first and hides both tooltips for the second.
              UIEventListener.Get(mGameObject).onPress = OnPress;
              switch (prize.type)
              {
                  // Types 1 and 3 are drawn as goods, with the icon resolved from goodsname.
                  case 1:
                  case 3:
                      {
                          string iconAtlas = "";
                          string iconSprite = "";
                          uint strengthenLevel = 0;
                          bool isClear = false;
                          string strName = "";
                          // Of the ref outputs, only iconAtlas and iconSprite are read below.
                          CommonUtils.GetGoodsInfoCareHuoBi(prize.goodsname, ref iconAtlas, ref iconSprite, ref strengthenLevel, ref isClear, ref strName);

                          //物品特效
                          CommonUtils.SetGoodsQualityIcon(CommonUtils.GetComponent<UISprite>(mGameObject, "Goods"), prize.goodsname);
                          //物品icon
                          CommonUtils.GetGameObject(mGameObject, "Goods/Icon").SetActive(true);
                          CommonUtils.GetGameObject(mGameObject, "Goods/Role").SetActive(false);
                          CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mGameObject, "Goods/Icon"), iconAtlas, iconSprite);
                          CommonUtils.UpdateSuiPianIcon(prize.goodsname, CommonUtils.GetGameObject(mGameObject, "Goods/SuiPianIcon"));
                          //UI
                          CommonUtils.GetGameObject(mGameObject, "Goods/SanXingXiaoGuo").SetActive(false);
                          // The high-quality effect shows when quality is 2 or lower, e.g. quality
                          // 1 or 2 shows it and quality 3 hides it.
                          CommonUtils.GetGameObject(mGameObject, "Goods/GaoPingZhiZhuangBeiXiaoGuo").SetActive(prize.quality <= 2);
                          //星级
                          for (int i = 1; i <= 5; ++i)
                          {
                              // Five fixed slots, where slot i is visible when prize.star >= i;
                              // e.g. star 3 lights slots 1 to 3 and hides 4 and 5.
                              CommonUtils.GetGameObject(mGameObject, string.Format("Goods/Star/{0}", i)).SetActive(prize.star >= i);
                          }
                      }
                      break;
                  // For type 2, goodsname holds a numeric config ID parsed with Convert.ToUInt32,
                  // which throws FormatException on a non-numeric name.
                  case 2:
                      {
                          WuJiangPropertyCfg WuJiangPropertyCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(Convert.ToUInt32(prize.goodsname));
                          // The quality frame uses the fixed value 1u here, not a value from the
                          // prize.
                          CommonUtils.SetGoodsQualityIcon(CommonUtils.GetComponent<UISprite>(mGameObject, "Goods"), 1u);
                          CommonUtils.GetGameObject(mGameObject, "Goods/Icon").SetActive(false);
                          CommonUtils.GetGameObject(mGameObject, "Goods/Role").SetActive(true);
                          //物品icon
                          CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mGameObject, "Goods/Role"), WuJiangPropertyCfg.uBigHeadAtalsName, WuJiangPropertyCfg.uBigHeadSpriteName);
                          CommonUtils.GetGameObject(mGameObject, "Goods/SuiPianIcon").SetActive(false);
                          // With star 0 the label is just the config name; otherwise it is the
                          // star number, then a table string, then the name, e.g. star 4 gives "4"
                          // followed by that string and the name.
                          CommonUtils.SetLabel(mGameObject, "Goods/Name", (prize.star == 0 ? "" : (prize.star + StrTable.getStr(101218, "Code.txt"))) + WuJiangPropertyCfg.strName);
                          CommonUtils.SetLabel(mGameObject, "Goods/Count", "X" + prize.count);
                          CommonUtils.GetGameObject(mGameObject, "Goods/GaoPingZhiZhuangBeiXiaoGuo").SetActive(false);
                          CommonUtils.GetGameObject(mGameObject, "Goods/SanXingXiaoGuo").SetActive(true);
                          //星级
                          for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewUpper(); ++i)
                          {
                              // Every slot up to GetStarViewUpper is hidden first, then the next
                              // loop lights GetStarViewCount(prize.star) slots. Without this pass,
                              // slots past that count would keep whatever state the prefab loaded
                              // with.
                              CommonUtils.GetGameObject(mGameObject, string.Format("Goods/Star/{0}", i)).SetActive(false);
                          }
                          for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewCount(prize.star); ++i)
                          {
                              // Each lit slot gets its sprite from UpdateWuJiangStarIcon for this
                              // star value before it is activated.
                              WuJiangUpStarProperty.UpdateWuJiangStarIcon(prize.star, i, CommonUtils.GetGameObject(mGameObject, string.Format("Goods/Star/{0}", i)).GetComponent<UISprite>(), false);
                              CommonUtils.GetGameObject(mGameObject, string.Format("Goods/Star/{0}", i)).SetActive(true);
                          }
                      }
                      break;
                  // Other types leave the prefab as loaded; only the taken marker below is set.
                  default:
                      break;
              }
              // The taken marker shows when any CardPos entry has a RealPos equal to posID.
              CommonUtils.GetGameObject(mGameObject, "Goods/Taked").SetActive(Singleton<ActivityPropertyMgr>.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.CardPos.Find(x => x.RealPos == posID) != null);
          }

          /// <summary>
          /// Press handler: the tooltip chosen depends on the stored prize's type.
          /// </summary>
          public void OnPress(GameObject obj, bool state)
          {
              if (state)
              {
                  switch (mPrize.type)
                  {
                      case 2:
                          {
                              WuJiangPropertyCfg WuJiangPropertyCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(Convert.ToUInt32(mPrize.goodsname));
                              // The tooltip is placed at the current mouse position in screen
                              // coordinates.
                              Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(WuJiangPropertyCfg.strName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                          }
                          break;
                      // Only types 2 and 3 show a tooltip on press; type 1 and others show
                      // nothing.
                      case 3:
                          Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mPrize.goodsname, new Vector2(Input.mousePosition.x, Input.mousePosition.y), null);
                          break;
                      default: break;
                  }
              }
              else
              {
                  // Release hides both tooltips whatever the type, so whichever one the press
                  // showed is cleared.
                  Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                  Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
              }
          }

          //删除对象
          public void Destory()
          {
              // The GameObject was created by Instantiate in the constructor and belongs to this
              // item, so it is removed here.
              CommonUtils.DestoryGameObjectImmediate(ref mGameObject);
          }
      }

      //状态
      private UIModulesState mState;
      /// <summary>
      /// The 2D UI root, created in Open and handed back to UIManager in Close.
      /// </summary>
      private UI2DBase mUI2DBase;
      /// <summary>
      /// Created anew on every Open and set to null on Close, so items never carry over between
      /// openings.
      /// </summary>
      private NonPersistenLogicMember mNonPersistenLogicMember = null;

      //----------UIPath------------//
      private string mUIName = "MagicCardView";
      /// <summary>
      /// Paths are relative to the UI root and are looked up with CommonUtils.GetGameObject.
      /// </summary>
      private string mClose = "XianShi_5_20/closeBtn";                      //关闭按钮
      private string mQuanPingZhuDang = "QuanPingZhuDang";                  //全屏遮挡
      /// <summary>
      /// Parent of the prize cells; its UITable lays them out.
      /// </summary>
      private string mTable = "XianShi_5_20/Scroll View/Table";
      //--------------------------------//

      //构造函数
      public ViewMagicCardUI()
      {
        
      }
      //Module基类函数  初始化
      public void Init()
      {
          // Init and UnInit only set the state flag; they create and release nothing.
          mState = UIModulesState.init;
      }
       //Module基类函数  反初始化
      public void UnInit()
      {
          // Sets the unInit state; Open checks only for the open state.
          mState = UIModulesState.unInit;
      }
      //打开
      public void Open()
      {
          // Returns early when already open, so a second call cannot create a second UI or a
          // duplicate item list.
          if (mState == UIModulesState.open)
          {
              return;
          }
          // A fresh holder for this opening's cells, emptied and dropped in Close.
          mNonPersistenLogicMember = new NonPersistenLogicMember();


          //创建UI
          mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
          // The close button, the full-screen blocker and the confirm button all route to Close.
          UIEventListener.Get(CommonUtils.GetGameObject(mUI2DBase, mClose)).onClick = delegate(GameObject obj)
          {
              Close();
          };
          UIEventListener.Get(CommonUtils.GetGameObject(mUI2DBase, mQuanPingZhuDang)).onClick = delegate(GameObject obj)
          {
              Close();
          };
          UIEventListener.Get(CommonUtils.GetGameObject(mUI2DBase, "XianShi_5_20/Confirm")).onClick = delegate(GameObject obj)
          {
              Close();
          };

          //子项
          GameObject parenGo = CommonUtils.GetGameObject(mUI2DBase, mTable);
          // Each prize index i is passed as posID, so the cell order matches the prize order.
          for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.prize.Count; ++i)
          {
              JiangPingItem item = new JiangPingItem(Singleton<ActivityPropertyMgr>.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.prize[i], i);
              mNonPersistenLogicMember.mAllJiangPingItems.Add(item);
              // Each cell is parented under the table before Reposition runs.
              CommonUtils.AddChild(parenGo, item.mGameObject);
          }
          // Reposition runs only after all cells are added, so the table lays out the full set
          // once.
          CommonUtils.GetComponent<UITable>(mUI2DBase, mTable).Reposition();

          //显示UI
          mUI2DBase.Show("");
          // The state is set only after the UI is shown, which lets Close act from here on.
          mState = UIModulesState.open;
      }
      //关闭
      public void Close()
      {
          // Does nothing unless the UI is open, so clicking several of the close controls does not
          // destroy twice.
          if (mState != UIModulesState.open)
          {
              return;
          }
          //清理非持久控件缓存
          if (null != mNonPersistenLogicMember)
          {
              // Cells are destroyed before the UI root is hidden and destroyed.
              mNonPersistenLogicMember.Destory();
              mNonPersistenLogicMember = null;
          }
          //隐藏UI
          mUI2DBase.Hide();
          //删除UI
          Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
          // Once in the close state, Open can build the UI again.
          mState = UIModulesState.close;
      }
  }

  /// <summary>
  /// One top-up entry built from a UserPayCfg, whose labels depend on first-charge status and on a
  /// matching double-charge card.
  /// </summary>
  public class VIPChongZhiItem
  {
      /// <summary>
      /// Prefab name, followed by child node names that are looked up with FindChild under the item
      /// or its icon.
      /// </summary>
      private static string mChongZhiItem = "VIPChongZhiItem";
      private static string mIcon = "icon";
      private static string mDoubleFlag = "double";
      private static string mTuiJian = "tuiJian";
      private static string mJiaGe = "jiaGe";
      private static string mZuanShi = "zuanShi";
      private static string mAddZuanShi = "addZuanShi";
      private static string mSiBeiStr = "sibei";
      private static string mTimeDescStr = "TimeDesc";
      private static string mTimeStr = "Time";
      private static string mDoubleLabelStr = "doubleLabel";
      private static string mAddZuanShi_Double = "addZuanShi_double";

      /// <summary>
      /// Set from cfg.ID; DestroySelf and OnClick use it to find the config and to tag the click
      /// event.
      /// </summary>
      public uint mPayID { get; private set; }      //支付ID

      public GameObject mChongZhiItemBase;
      private UILabel mTimeLabel;
      /// <summary>
      /// Delegate handed to the countdown; UpdateTime is added to it when a double window is
      /// running.
      /// </summary>
      CountDownManager.VoidDelegate timeEndHandler;
      /// <summary>
      /// Kept so UpdateTime can delete this countdown when it ends.
      /// </summary>
      public CountDownManager.CountDownWithLabel countDownLabel;

      public VIPChongZhiItem(UITable parent, UserPayCfg cfg)
      {
          mPayID = cfg.ID;
          userCfg = cfg;
          // NGUITools.AddChild instantiates the prefab as a child of the table.
          mChongZhiItemBase = NGUITools.AddChild(parent.gameObject, ResourceControl.ResourceManager.LoadPrefabCareLocal(mChongZhiItem));
          mTimeLabel = mChongZhiItemBase.transform.FindChild(mTimeStr).GetComponent<UILabel>();
          // itemTexture is static, so after this line it points at the icon of the item built most
          // recently, for all instances.
          itemTexture = mChongZhiItemBase.transform.FindChild(mIcon).GetComponent<UITexture>();

          //首充
          is1stCharge = !PlayState.mainPlayer.Attribute.mHas1stChongZhi;

          //翻倍卡
          isHasDoubleCard = false;
          // After the loop this holds the last config checked, which is the matching one when a
          // match was found.
          GoodsPropertyCfg getDoubleCardCfg = null;
          // The first double-charge card whose goods mCustomParam1, read as uint, equals
          // cfg.rmbCount wins; the break stops at that card.
          for(int i = 0;i<Singleton<ActivityPropertyMgr>.GetSingleton().mDoubleChargeCardInfo.Count;++i)
          {
              getDoubleCardCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(Singleton<ActivityPropertyMgr>.GetSingleton().mDoubleChargeCardInfo[i].oriName);
              if(Convert.ToUInt32(getDoubleCardCfg.mCustomParam1) == cfg.rmbCount)
              {
                  isHasDoubleCard = true;
                  doubleCardInfo = Singleton<ActivityPropertyMgr>.GetSingleton().mDoubleChargeCardInfo[i];
                  break;
              }
          }

          //有翻倍卡
          if (isHasDoubleCard)
          {
              //可以翻倍
              DateTime dateTime = DateTime.ParseExact(doubleCardInfo.getTime, "yyyy-MM-dd HH:mm:ss", null).AddDays(Convert.ToDouble(getDoubleCardCfg.mCustomParam2));
              // The window ends mCustomParam2 days after getTime (parsed in the exact format
              // shown), and timeSpan is the time left; e.g. a card got 3 days ago with 4 days
              // allowed leaves 1 day.
              TimeSpan timeSpan = dateTime - CommonUtils.TimeNow;
              // Enters the double branch only if some component is positive; a zero or negative
              // span, or one under a second, counts as expired.
              if (timeSpan.Days > 0 || timeSpan.Hours > 0 || timeSpan.Minutes > 0 || timeSpan.Seconds > 0)
              {
                  // On a first charge the sibei tag shows with a table string; otherwise the
                  // double flag shows.
                  if (is1stCharge)
                  {
                      itemTexture.transform.FindChild(mSiBeiStr).gameObject.SetActive(true);
                      itemTexture.transform.FindChild(mSiBeiStr + "/Label").GetComponent<UILabel>().text = StrTable.getStr(101153, "Code.txt");
                      itemTexture.transform.FindChild(mDoubleFlag).gameObject.SetActive(false);
                  }
                  else
                  {
                      itemTexture.transform.FindChild(mDoubleFlag).gameObject.SetActive(true);
                      itemTexture.transform.FindChild(mSiBeiStr).gameObject.SetActive(false);
                  }
                  // The plain bonus label is swapped for its double variant.
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi).gameObject.SetActive(false);
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi_Double).gameObject.SetActive(true);
                  mChongZhiItemBase.transform.FindChild(mDoubleLabelStr).gameObject.SetActive(true);
                  //额外赠送
                  uint timeLeft = cfg.GetExtAwardTimeLeft();
                  if (timeLeft > 0)
                  {
                      mChongZhiItemBase.transform.FindChild(mAddZuanShi_Double).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101154, "Code.txt"), cfg.ZuanShiExtAward.ToString("N0"), timeLeft);
                  }
                  else if (cfg.ZuanShiAward > 0)
                  {
                      mChongZhiItemBase.transform.FindChild(mAddZuanShi_Double).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101155, "Code.txt"), cfg.ZuanShiAward.ToString("N0"));
                  }
                  else
                  {
                      mChongZhiItemBase.transform.FindChild(mAddZuanShi_Double).gameObject.SetActive(false);
                  }
                  string doubleLabelValue = StrTable.getStr(101156, "Code.txt");
                  if (is1stCharge)
                  {
                      // On a first charge the shown amount is doubled, e.g. a ZuanShiCount of 300
                      // gives "600".
                      doubleLabelValue = string.Format(doubleLabelValue, (cfg.ZuanShiCount * 2).ToString());
                      mChongZhiItemBase.transform.FindChild(mDoubleLabelStr).GetComponent<UILabel>().text = doubleLabelValue;
                  }
                  else
                  {
                      doubleLabelValue = string.Format(doubleLabelValue, cfg.ZuanShiCount.ToString());
                      mChongZhiItemBase.transform.FindChild(mDoubleLabelStr).GetComponent<UILabel>().text = doubleLabelValue;
                  }
                  // The time description and time label appear only while a double window runs;
                  // UpdateTime hides them again.
                  mChongZhiItemBase.transform.FindChild(mTimeDescStr).gameObject.SetActive(true);
                  mChongZhiItemBase.transform.FindChild(mTimeStr).gameObject.SetActive(true);

                  timeEndHandler += UpdateTime;
                  // The countdown starts from the components of timeSpan, writes into mTimeLabel,
                  // and calls UpdateTime when it ends.
                  countDownLabel = Singleton<CountDownManager>.GetSingleton().CreateCountDownLabelHasDay(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, mTimeLabel, null, timeEndHandler);
              }
              else
              {
                  //翻倍时间到
                  if (is1stCharge)
                  {
                      // With the window over, the display matches the no-card branch below.
                      itemTexture.transform.FindChild(mSiBeiStr).gameObject.SetActive(false);
                      itemTexture.transform.FindChild(mDoubleFlag).gameObject.SetActive(true);
                  }
                  else
                  {
                      itemTexture.transform.FindChild(mDoubleFlag).gameObject.SetActive(false);
                      itemTexture.transform.FindChild(mSiBeiStr).gameObject.SetActive(false);
                  }
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi).gameObject.SetActive(true);
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi_Double).gameObject.SetActive(false);
                  mChongZhiItemBase.transform.FindChild(mDoubleLabelStr).gameObject.SetActive(false);
                  //额外赠送
                  uint timeLeft = cfg.GetExtAwardTimeLeft();
                  if (timeLeft > 0)
                  {
                      mChongZhiItemBase.transform.FindChild(mAddZuanShi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101154, "Code.txt"), cfg.ZuanShiExtAward.ToString("N0"), timeLeft);
                  }
                  else if (cfg.ZuanShiAward > 0)
                  {
                      mChongZhiItemBase.transform.FindChild(mAddZuanShi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101155, "Code.txt"), cfg.ZuanShiAward.ToString("N0"));
                  }
                  else
                  {
                      mChongZhiItemBase.transform.FindChild(mAddZuanShi).gameObject.SetActive(false);
                  }
              }
          }
          //无翻倍卡
          else
          {
              // With no card, the double flag shows only on a first charge and the sibei tag stays
              // hidden.
              if (is1stCharge)
              {
                  itemTexture.transform.FindChild(mSiBeiStr).gameObject.SetActive(false);
                  itemTexture.transform.FindChild(mDoubleFlag).gameObject.SetActive(true);
              }
              else
              {
                  itemTexture.transform.FindChild(mDoubleFlag).gameObject.SetActive(false);
                  itemTexture.transform.FindChild(mSiBeiStr).gameObject.SetActive(false);
              }
              mChongZhiItemBase.transform.FindChild(mAddZuanShi).gameObject.SetActive(true);
              mChongZhiItemBase.transform.FindChild(mAddZuanShi_Double).gameObject.SetActive(false);
              mChongZhiItemBase.transform.FindChild(mDoubleLabelStr).gameObject.SetActive(false);
              //额外赠送
              uint timeLeft = cfg.GetExtAwardTimeLeft();
              if (timeLeft > 0)
              {
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101154, "Code.txt"), cfg.ZuanShiExtAward.ToString("N0"), timeLeft);
              }
              else if (cfg.ZuanShiAward > 0)
              {
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101155, "Code.txt"), cfg.ZuanShiAward.ToString("N0"));
              }
              else
              {
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi).gameObject.SetActive(false);
              }
          }

          // Added with +=, so this handler joins any others already on the listener.
          UIEventListener.Get(mChongZhiItemBase).onClick += OnClick;

          // The recommend tag shows only when this is not a first charge and cfg.IsRecommand is
          // set.
          itemTexture.transform.FindChild(mTuiJian).gameObject.SetActive(!is1stCharge && cfg.IsRecommand);
          // Loaded immediately by cfg.icon; DestroySelf unloads it by the same name.
          itemTexture.mainTexture = (ResourceControl.ResourceManager.loadImmediate(cfg.icon, typeof(Texture2D), ResourceControl.ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1).Asset as Texture);
          // N0 adds group separators in the current culture, e.g. 1000 becomes "1,000".
          mChongZhiItemBase.transform.FindChild(mJiaGe).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101157, "Code.txt"), cfg.rmbCount.ToString("N0"));
          mChongZhiItemBase.transform.FindChild(mZuanShi).GetComponent<UILabel>().text = cfg.ZuanShiCount.ToString("N0");
      }

      /// <summary>
      /// The config is found again through mPayID; if none is found, the icon is not unloaded but
      /// the GameObject is still destroyed.
      /// </summary>
      public void DestroySelf()
      {
          UserPayCfg cfg = UserPayCfg.GetPayCfg(mPayID);
          if (null != cfg)
          {
              ResourceControl.ResourceManager.unLoadImmediate(cfg.icon, typeof(Texture2D), "Resources");
          }

          // GameObject.Destroy takes effect at the end of the frame; the reference is cleared at
          // once.
          GameObject.Destroy(mChongZhiItemBase);
          mChongZhiItemBase = null;
      }

      /// <summary>
      /// Posts the click event with the pay ID under the payIDParam key, so listeners know which
      /// item was clicked.
      /// </summary>
      public void OnClick(GameObject go)
      {
          Event newEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ClICK_CHONG_ZHI_ITEM);
          newEvent.AddParam(payIDParam, mPayID);
          Singleton<EventManager>.GetSingleton().PostEvent(newEvent);
      }

      /// <summary>
      /// Countdown-end callback: moves the item to the non-double display and removes its
      /// countdown.
      /// </summary>
      public void UpdateTime()
      {
          // First-charge status is read again, because it may have changed while the countdown
          // ran.
          is1stCharge = !PlayState.mainPlayer.Attribute.mHas1stChongZhi;
          if (mChongZhiItemBase != null)
          {
              // Fetched again from this item because the static field may point at another item's
              // icon.
              itemTexture = mChongZhiItemBase.transform.FindChild(mIcon).GetComponent<UITexture>();
          }
          else
          {
              return;
          }
          // Only the double flag is set here; the sibei tag is left as the constructor set it.
          if (is1stCharge)
          {
              itemTexture.transform.FindChild(mDoubleFlag).gameObject.SetActive(true);
          }
          else
          {
              itemTexture.transform.FindChild(mDoubleFlag).gameObject.SetActive(false);
          }
          if (mChongZhiItemBase != null)
          {
              mChongZhiItemBase.transform.FindChild(mAddZuanShi).gameObject.SetActive(true);
              mChongZhiItemBase.transform.FindChild(mAddZuanShi_Double).gameObject.SetActive(false);
              mChongZhiItemBase.transform.FindChild(mDoubleLabelStr).gameObject.SetActive(false);
              //额外赠送
              uint timeLeft = userCfg.GetExtAwardTimeLeft();
              if (timeLeft > 0)
              {
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101154, "Code.txt"), userCfg.ZuanShiExtAward.ToString("N0"), timeLeft);
              }
              else if (userCfg.ZuanShiAward > 0)
              {
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101155, "Code.txt"), userCfg.ZuanShiAward.ToString("N0"));
              }
              else
              {
                  mChongZhiItemBase.transform.FindChild(mAddZuanShi).gameObject.SetActive(false);
              }
          }

          // The Transform from FindChild is tested through Unity's implicit bool, so the hiding is
          // skipped if the node is absent.
          if (mChongZhiItemBase != null && mChongZhiItemBase.transform.FindChild(mTimeStr))
          {
              mChongZhiItemBase.transform.FindChild(mTimeStr).gameObject.SetActive(false);
              mChongZhiItemBase.transform.FindChild(mTimeDescStr).gameObject.SetActive(false);
          }
          // Removes the countdown that invoked this callback.
          Singleton<CountDownManager>.GetSingleton().Delete(countDownLabel);
      }

      /// <summary>
      /// Parameter key under which OnClick stores the pay ID.
      /// </summary>
      public static string payIDParam = "PayID";

      /// <summary>
      /// Static, so it is shared by every VIPChongZhiItem.
      /// </summary>
      private static UITexture itemTexture = null;
      /// <summary>
      /// Stored so UpdateTime can rebuild the bonus text after construction.
      /// </summary>
      private UserPayCfg userCfg = null;

      public bool isHasDoubleCard;
      public bool is1stCharge;
      DoubleChargeCardInfo doubleCardInfo;
  }

  /// <summary>
  /// One privilege-card entry, with its title, bonus and notice taken from the TeQuanCardCfg that
  /// matches the pay type.
  /// </summary>
  public class VIPTeQuanCardItem
  {
      private static string mTeQuanCardItem = "VIPTeQuanCardItem";
      private static string mIcon = "icon";
      private static string mTuiJian = "tuiJian";
      private static string mJiaGe = "jiaGe";
      private static string mZuanShi = "zuanShi";
      private static string mDesc = "desc";
      private static string mTitle = "title";
      private static string mNotice = "notice";
      public static string payIDParam = "PayID";

      public uint mPayID { get; private set; }      //支付ID

      public GameObject mTeQuanCardItemBase;
      public VIPTeQuanCardItem(UITable parent, UserPayCfg cfg)
      {
          mPayID = cfg.ID;

          // The card config is looked up by the pay goods type cast to uint.
          PublicEnum.UserPayGoodsType type = cfg.Type;
          TeQuanCardCfg teQuanCfg = TeQuanCardCfg.GetCardCfg((uint)type);

          mTeQuanCardItemBase = NGUITools.AddChild(parent.gameObject, ResourceControl.ResourceManager.LoadPrefabCareLocal(mTeQuanCardItem));
          UITexture itemTexture = mTeQuanCardItemBase.transform.FindChild(mIcon).GetComponent<UITexture>();
          // isOldUser is true when mCurBuyZuanShi is zero, and the recommend tag then stays
          // hidden.
          bool isOldUser = PlayState.mainPlayer.Attribute.mCurBuyZuanShi == 0;

          // Added with +=, so this handler joins any others already on the listener.
          UIEventListener.Get(mTeQuanCardItemBase).onClick += OnClick;

          itemTexture.transform.FindChild(mTuiJian).gameObject.SetActive(!isOldUser && cfg.IsRecommand);
          // Loaded immediately by cfg.icon; DestroySelf unloads it by the same name.
          itemTexture.mainTexture = (ResourceControl.ResourceManager.loadImmediate(cfg.icon, typeof(Texture2D), ResourceControl.ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1).Asset as Texture);
          mTeQuanCardItemBase.transform.FindChild(mTitle).GetComponent<UILabel>().text = teQuanCfg.Name;
          mTeQuanCardItemBase.transform.FindChild(mJiaGe).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101157, "Code.txt"), cfg.rmbCount.ToString("N0"));
          mTeQuanCardItemBase.transform.FindChild(mDesc).GetComponent<UILabel>().text = cfg.desc;
          // The diamond amount shown comes from the card config's LiJiFanZuan, not from
          // cfg.ZuanShiCount.
          mTeQuanCardItemBase.transform.FindChild(mZuanShi).GetComponent<UILabel>().text = teQuanCfg.LiJiFanZuan.ToString("N0");

          //只有至尊卡，漫画东东
          if (type == PublicEnum.UserPayGoodsType.UPT_ZHIZUNKA)
          {
              // UPT_ZHIZUNKA gets one notice string and every other type gets another.
              mTeQuanCardItemBase.transform.FindChild(mNotice).GetComponent<UILabel>().text = StrTable.getStr(101158, "Code.txt");
          }
          else
          {
              mTeQuanCardItemBase.transform.FindChild(mNotice).GetComponent<UILabel>().text = StrTable.getStr(101159, "Code.txt");
          }
      }

      /// <summary>
      /// The icon is unloaded only if the config is still found by mPayID; the GameObject is
      /// destroyed either way.
      /// </summary>
      public void DestroySelf()
      {
          UserPayCfg cfg = UserPayCfg.GetPayCfg(mPayID);
          if (null != cfg)
          {
              ResourceControl.ResourceManager.unLoadImmediate(cfg.icon, typeof(Texture2D), "Resources");
          }

          GameObject.Destroy(mTeQuanCardItemBase);
          mTeQuanCardItemBase = null;
      }

      /// <summary>
      /// Posts the same event with the same key as VIPChongZhiItem, so only the pay ID tells the
      /// two apart.
      /// </summary>
      public void OnClick(GameObject go)
      {
          Event newEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ClICK_CHONG_ZHI_ITEM);
          newEvent.AddParam(payIDParam, mPayID);
          Singleton<EventManager>.GetSingleton().PostEvent(newEvent);
      }
  }

}
