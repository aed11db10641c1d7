/*
 * Builds one entry of a shop list and keeps it up to date. The constructor copies a shop item
 * message into fields, then Initial creates the entry prefab. Initial fills in icon, name,
 * quality, owned count, discount, price, currency icon and sold-out mark, hooks up click handlers
 * and adds the entry to the parent table. Hero data is used when wj_id is nonzero, goods config
 * otherwise. All display data is packed into mDetailStruct, which a click hands to the shop UI.
 * SetSellOut, PlayEffect and DestroySelf work on the same instantiated object; DestroySelf clears
 * the reference, and only SetSellOut checks it for null.
 */
using System;
using ResourceControl;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class GoodsItemAttribute
    {
        //需要在外面赋值的
        public int goodsCount = 0;    //该物品在结构中包含的数量
        /// <summary>
        /// Undiscounted price from the message; the discounted value is written only into
        /// mDetailStruct, so this field keeps the original.
        /// </summary>
        int goodsPrice = 0;
        int moneyType = 0;
        bool isSellOut;            //物品是否卖完
        /// <summary>
        /// Percentage of the original price to charge; 0 means no discount and hides the discount
        /// tag.
        /// </summary>
        int goodsSale = 0;          //折扣

        /// <summary>
        /// A nonzero value marks the item as a hero card and selects the hero branch in both
        /// Initial and RefreshGoodsCount.
        /// </summary>
        public UInt32 wj_id = 0;
        //----

        #region 成员变量

        GameObject mGoodsAttribute = null;
        /// <summary>
        /// Prefab name, followed by child paths resolved with transform.FindChild on the
        /// instantiated entry; a slash in a path addresses a nested child.
        /// </summary>
        string mGoodsItem = "ShangPingItem";
        //物品名称
        string mGoodsName = "MingZhi";
        string mGoodsIconSprite = "ShangPing";
	//头像
        string mTouXiangIcon = "TouXiang";
	//碎片背景
        string mSuiPianIconSprite = "TouXiang/SuiPian";
        //物品价格
        string mPrice = "JiaGei";
        //已售完标志
        string mGoodsSelledSprite = "ShouWan";
        //已售完提示
        string mGoodsSellOutTishi = "ShouWan/heidi";
        /// <summary>
        /// One currency icon child per supported money type; Initial hides all of them and then
        /// shows only the one matching moneyType.
        /// </summary>
        string mGoodsMoneyIcon_JinBi = "HuoBi/JinBi";
        string mGoodsMoneyIcon_CurRMB = "HuoBi/LanZuan";
        string mGoodsMoneyIcon_RealRMB = "HuoBi/HongZuan";
        string mGoodSMoneyIcon_GongHuiBi = "HuoBi/GongHuiBi";
        string mGoodSMoneyIcon_BattleBi = "HuoBi/BattleBi";
        //折扣标签
        string mZheKouLable = "zhekou";
        //进阶标签
        string mJinJieNeed = "Lvdian";
        //首次达成特效
        string mParticle = "DiBan1/Effect";
        /// <summary>
        /// Shown only for unsold MoYin goods whose config limit is above 0; SetSellOut hides it
        /// again.
        /// </summary>
        string mMoYinEffect = "ShangPing/Effect";
        //待显示的信息

        public string goodsName = "";
        //所有详细信息打包到一个结构体中
        GoodsAttributeStrcut mDetailStruct = new GoodsAttributeStrcut();

        #endregion

        #region 代码
        //构造函数
        public GoodsItemAttribute(MsgShopItem msg, UITable parent, int goodsID)
        {
            // Every field Initial reads is assigned here first, so Initial must stay the last call
            // in the constructor.
            goodsName = msg.Field_GoodsOriName;
            goodsCount = msg.Field_GoodsCount;
            goodsPrice = msg.Field_Price;
            moneyType = msg.money_type;
            isSellOut = msg.Field_SellOut;
            goodsSale = msg.zhekou;
            wj_id = (UInt32)msg.wj_index;
            // Stored in the detail struct so the shop UI receives the id together with the display
            // data on click.
            mDetailStruct.mGoodsID = goodsID;
            Initial(parent);
        }

        /// <summary>
        /// Builds the visible entry from the fields set by the constructor, choosing between the
        /// hero, fragment and plain-goods layouts and filling mDetailStruct along the way.
        /// </summary>
        void Initial(UITable parent)
        {
            string atlasName = "";
            string spriteName = "";
            UInt32 pingZhi = 0;
            string displayName = "";
            string description = "";
            
            bool isSuiPian = false;
            bool isHero = false;

            int mineCount = 0;
            // Starts as an empty instance; only the hero branch replaces it with real head image
            // data.
            PlayerHeadImg hero = new PlayerHeadImg();

            // The prefab is instantiated only when no object exists yet; otherwise the existing
            // entry is reused.
            if (mGoodsAttribute == null)
            {
                mGoodsAttribute = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mGoodsItem)) as GameObject;
            }
            // The level-up tag starts hidden; only the goods branch below can switch it on.
            mGoodsAttribute.transform.FindChild(mJinJieNeed).gameObject.SetActive(false); 
            if (wj_id != 0)
            {
                // A null result means the player does not own this hero, and the owned count then
                // stays 0.
                WuJiangInfo AIWuJiang = PlayState.mainPlayer.GetWuJiangDataByID((int)wj_id);
                hero = Player.GetHeadImg(wj_id);
                // The hero config list is indexed by wj_id and supplies the name, quality and
                // description.
                displayName = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine[wj_id].strName;

                atlasName = hero.headImgAltas;
                spriteName = hero.headImg;
                
                isHero = true;
                pingZhi = (UInt32)Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine[wj_id].mPinZhi;
                description = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine[wj_id].mDingWeiDesc;
                if (AIWuJiang != null)
                {
                    mineCount = AIWuJiang.WuJiangCardNum;
                }
                else
                {
                    mineCount = 0;
                }
            }
            else
            {
                //获取Goods图片文字资料
                CommonUtils.GetGoodsInfo(goodsName, ref atlasName, ref spriteName, ref pingZhi, ref displayName, ref description);
                
                // The goods config is looked up by the item's name; either of the two fragment
                // property types makes the entry use the fragment layout.
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsName);
                if (cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                {
                    isSuiPian = true;
                }
                if (cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_MOYIN && (isSellOut == false) && cfg.mMoYinCfg.limit > 0)
                {
                    mGoodsAttribute.transform.FindChild(mMoYinEffect).gameObject.SetActive(true);
                }
                else
                {
                    mGoodsAttribute.transform.FindChild(mMoYinEffect).gameObject.SetActive(false);
                }

                // For goods, the owned count comes from the item name rather than from hero data.
                mineCount = CommonUtils.GetGoodsCount(goodsName);
                #region 进阶 可配外边框
                //进阶标签
                
                if (cfg.mCustomParam1 == "1" && cfg.mCustomParam2.Contains("_"))
                {
                    // The tag is enabled only when the first custom param is "1"; the second param
                    // holds two levels, for example "3_5" gives needBlueLv 3 and needReadLv 5.
                    // Convert.ToInt32 throws if either part is not numeric.
                    string[] strings = cfg.mCustomParam2.Split('_');
                    if (strings.Length == 2)
                    {
                        int needBlueLv = System.Convert.ToInt32(strings[0]);
                        int needReadLv = System.Convert.ToInt32(strings[1]);
                        bool NonExistent = false;

                        // Checks formation jobs 1 through 6; the first slot whose advancement
                        // level equals either needed level shows the tag and ends the loop.
                        for (int index = 1; index < 7; ++index)
                        {
                            KengWeiInfo AIKengwei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)index);
                            if (AIKengwei != null)
                            {
                                if (AIKengwei.mJinJieLevel == needBlueLv || AIKengwei.mJinJieLevel == needReadLv)
                                {
                                    mGoodsAttribute.transform.FindChild(mJinJieNeed).gameObject.SetActive(true);
                                    NonExistent = true;
                                    break;
                                }
                            }
                        }
                        // No slot matched, so the tag is hidden.
                        if (NonExistent == false)
                        {
                            mGoodsAttribute.transform.FindChild(mJinJieNeed).gameObject.SetActive(false); 
                        }
                    }
                    else
                    {
                        // A second param that does not split into exactly two parts only logs a
                        // warning, and the tag stays hidden from earlier.
                        Debug.LogWarning("Goodlist配置有问题，检查 自定义参数2");
                    }
                }
                #endregion
            }
            //打包组装图片和文字
            mDetailStruct.mMineGoodsCount = mineCount;
            mDetailStruct.mDesInfo = description;
            mDetailStruct.mGoodsAtlasName = atlasName;
            mDetailStruct.mGoodsSpriteName = spriteName;
            mDetailStruct.mQulity = pingZhi;
            mDetailStruct.mDisplayName = displayName;
            // goodsCount is the quantity bought in one purchase, not the number the player already
            // owns.
            mDetailStruct.mGoodsCount = goodsCount;
            mDetailStruct.mGoodsPrice = goodsPrice;
            mDetailStruct.isSuiPian = isSuiPian;

            if (goodsSale != 0)
            {
                // Discounted price is truncated by the int cast: a price of 333 at 75 gives
                // 249.75, stored as 249. The tag shows goodsSale divided by 10 with one decimal,
                // so 75 displays as "7.5" inside string 100469.
                mDetailStruct.mGoodsPrice = (int)(goodsPrice * (goodsSale / (double)100));
                mGoodsAttribute.transform.FindChild(mZheKouLable + "/Label").GetComponent<UILabel>().text = string.Format(StrTable.getStr(100469), (goodsSale / 10f).ToString("F1"));
                mGoodsAttribute.transform.FindChild(mZheKouLable).gameObject.SetActive(true);
            }
            else
            {
                mGoodsAttribute.transform.FindChild(mZheKouLable).gameObject.SetActive(false);
            }
            // Heroes and fragments both draw on the TouXiang sprite with a quality frame. They
            // differ only in that fragments also show the SuiPian background, and both hide the
            // plain goods icon.
            if (isHero)
            {
                CommonUtils.SetIcon(mGoodsAttribute.transform.FindChild(mTouXiangIcon).GetComponent<UISprite>(), mDetailStruct.mGoodsAtlasName, mDetailStruct.mGoodsSpriteName);
                // Children named "1" to "5" are quality frames, and only the one equal to mQulity
                // is shown; a quality outside 1 to 5 leaves every frame hidden.
                for (int pzIndex = 1; pzIndex <= 5; ++pzIndex)
                {
                    if (pzIndex == mDetailStruct.mQulity)
                    {
                        mGoodsAttribute.transform.FindChild(mTouXiangIcon + "/" + pzIndex.ToString()).gameObject.SetActive(true);
                    }
                    else
                    {
                        mGoodsAttribute.transform.FindChild(mTouXiangIcon + "/" + pzIndex.ToString()).gameObject.SetActive(false);
                    }
                }
                mGoodsAttribute.transform.FindChild(mTouXiangIcon).gameObject.SetActive(true);
                mGoodsAttribute.transform.FindChild(mSuiPianIconSprite).gameObject.SetActive(false);
                mGoodsAttribute.transform.FindChild(mGoodsIconSprite).gameObject.SetActive(false);
            }
            else if (isSuiPian)
            {
                CommonUtils.SetIcon(mGoodsAttribute.transform.FindChild(mTouXiangIcon).GetComponent<UISprite>(), mDetailStruct.mGoodsAtlasName, mDetailStruct.mGoodsSpriteName);
                for (int pzIndex = 1; pzIndex <= 5; ++pzIndex)
                {
                    if (pzIndex == mDetailStruct.mQulity)
                    {
                        mGoodsAttribute.transform.FindChild(mTouXiangIcon + "/" + pzIndex.ToString()).gameObject.SetActive(true);
                    }
                    else
                    {
                        mGoodsAttribute.transform.FindChild(mTouXiangIcon + "/" + pzIndex.ToString()).gameObject.SetActive(false);
                    }
                }
                mGoodsAttribute.transform.FindChild(mSuiPianIconSprite).gameObject.SetActive(true);
                mGoodsAttribute.transform.FindChild(mGoodsIconSprite).gameObject.SetActive(false);
                mGoodsAttribute.transform.FindChild(mTouXiangIcon).gameObject.SetActive(true);

            }
            else
            {
                // Plain goods use their own icon sprite and hide both the head and fragment
                // sprites.
                CommonUtils.SetIcon(mGoodsAttribute.transform.FindChild(mGoodsIconSprite).GetComponent<UISprite>(), mDetailStruct.mGoodsAtlasName, mDetailStruct.mGoodsSpriteName);
                mGoodsAttribute.transform.FindChild(mGoodsIconSprite).gameObject.SetActive(true);
                mGoodsAttribute.transform.FindChild(mSuiPianIconSprite).gameObject.SetActive(false);
                mGoodsAttribute.transform.FindChild(mTouXiangIcon).gameObject.SetActive(false);
            }
            
            // The whole entry opens the purchase info, while the sold-out overlay child has its
            // own handler that only shows a prompt.
            UIEventListener.Get(mGoodsAttribute).onClick += OnClickGoodsItem;
            UIEventListener.Get(mGoodsAttribute.transform.FindChild(mGoodsSellOutTishi).gameObject).onClick += OnGoodsIsSellOut;

            // Displays the name with the per-purchase quantity, for example "Name x10", colored by
            // quality.
            mGoodsAttribute.transform.FindChild(mGoodsName).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(mDetailStruct.mDisplayName + " x" + mDetailStruct.mGoodsCount.ToString(), (NetProto.PinZhi)mDetailStruct.mQulity);

            string priceString = "";
            // Prices of 1000 and above are shortened to thousands with one decimal, so 1500
            // displays as "1.5k", while 999 stays "999".
            if (mDetailStruct.mGoodsPrice >= 1000)
            {
                priceString = string.Format("{0:F1}k", mDetailStruct.mGoodsPrice / 1000f);
            }
            else
            {
                priceString = mDetailStruct.mGoodsPrice.ToString();
            }

            mGoodsAttribute.transform.FindChild(mPrice).GetComponent<UILabel>().text = priceString;
            //处理物品类型
            mGoodsAttribute.transform.FindChild(mGoodsMoneyIcon_JinBi).gameObject.SetActive(false);
            // All currency icons are hidden first, so the switch below only needs to turn one on.
            mGoodsAttribute.transform.FindChild(mGoodsMoneyIcon_CurRMB).gameObject.SetActive(false);
            mGoodsAttribute.transform.FindChild(mGoodsMoneyIcon_RealRMB).gameObject.SetActive(false);
            mGoodsAttribute.transform.FindChild(mGoodSMoneyIcon_GongHuiBi).gameObject.SetActive(false);
            mGoodsAttribute.transform.FindChild(mGoodSMoneyIcon_BattleBi).gameObject.SetActive(false);
            // Only codes 1, 2, 3, 10 and 12 are mapped; any other code leaves every currency icon
            // hidden and mMoneyType at the struct's default.
            switch (moneyType)
            {
                case 1:
                    {
                        mGoodsAttribute.transform.FindChild(mGoodsMoneyIcon_JinBi).gameObject.SetActive(true);
                        mDetailStruct.mMoneyType = PublicEnum.MoneyType.MT_JinBi;
                        break;
                    }
                case 2:
                    {
                        mGoodsAttribute.transform.FindChild(mGoodsMoneyIcon_CurRMB).gameObject.SetActive(true);
                        mDetailStruct.mMoneyType = PublicEnum.MoneyType.MT_BlueDiamond;
                        break;
                    }
                case 3:
                    {
                        mGoodsAttribute.transform.FindChild(mGoodsMoneyIcon_RealRMB).gameObject.SetActive(true);
                        mDetailStruct.mMoneyType = PublicEnum.MoneyType.MT_RedDiamond;
                        break;
                    }
                case 10:
                    {
                        mGoodsAttribute.transform.FindChild(mGoodSMoneyIcon_GongHuiBi).gameObject.SetActive(true);
                        mDetailStruct.mMoneyType = PublicEnum.MoneyType.MT_UNIONBI;
                        break;
                    }
                case 12:
                    {
                        mGoodsAttribute.transform.FindChild(mGoodSMoneyIcon_BattleBi).gameObject.SetActive(true);
                        mDetailStruct.mMoneyType = PublicEnum.MoneyType.MT_BattlePrize;
                        break;
                    }
                default:break;
            }
            //是否卖完了
            if (isSellOut)
            {
                mGoodsAttribute.transform.FindChild(mGoodsSelledSprite).gameObject.SetActive(true);
            }
            else
            {
                mGoodsAttribute.transform.FindChild(mGoodsSelledSprite).gameObject.SetActive(false);
            }
            // The entry is attached to the table and the table is repositioned, so the new entry
            // is laid out with the others.
            CommonUtils.AddChild(parent.gameObject, mGoodsAttribute);
            parent.Reposition();
        }

        /// <summary>
        /// Any pooled particle attached under the mParticle child is returned to the pool and
        /// unhooked before the object is destroyed. The reference is then cleared, so later
        /// SetSellOut calls do nothing.
        /// </summary>
        public void DestroySelf()
        {
            if (CommonUtils.GetComponent<NGUIParticle>(mGoodsAttribute, mParticle).mInstance != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(mGoodsAttribute, mParticle).mInstance);
                CommonUtils.GetComponent<NGUIParticle>(mGoodsAttribute, mParticle).UnHandleMatche();
            };
            GameObject.Destroy(mGoodsAttribute);
            mGoodsAttribute = null;
        }

        /// <summary>
        /// Changes only what is shown: the sold-out mark appears and the MoYin effect is hidden,
        /// while the isSellOut field is left as it was.
        /// </summary>
        public void SetSellOut()
        {
            if (mGoodsAttribute != null)
            {
                mGoodsAttribute.transform.FindChild(mGoodsSelledSprite).gameObject.SetActive(true);
                mGoodsAttribute.transform.FindChild(mMoYinEffect).gameObject.SetActive(false);
            }
        }
        #region 委托方法
        /// <summary>
        /// Plays the click sound and refreshes the owned count, so the struct is current. The
        /// struct is passed to the shop UI only when that module is open.
        /// </summary>
        void OnClickGoodsItem(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0);
            RefreshGoodsCount();
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().SetGoodsBuyInfo(mDetailStruct);
            }
        }
        /// <summary>
        /// Plays the click sound and posts a short prompt event carrying string 100470 instead of
        /// opening any purchase info.
        /// </summary>
        void OnGoodsIsSellOut(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0);
            Event tempEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            tempEvent.AddParam("MSG", StrTable.getStr(100470));
            Singleton<EventManager>.GetSingleton().PostEvent(tempEvent);
        }
        #endregion

        /// <summary>
        /// Any particle instance already attached is returned to the pool first, so at most one
        /// refresh effect hangs on the mParticle child. A new instance is then taken from the pool
        /// and attached.
        /// </summary>
        public void PlayEffect()
        {
            if (CommonUtils.GetComponent<NGUIParticle>(mGoodsAttribute, mParticle).mInstance != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(mGoodsAttribute, mParticle).mInstance);
                CommonUtils.GetComponent<NGUIParticle>(mGoodsAttribute, mParticle).UnHandleMatche();
            }
            CommonUtils.GetComponent<NGUIParticle>(mGoodsAttribute, mParticle).HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shangdian_shuaxin").ParticleGO);
        }
        /// <summary>
        /// Repeats Initial's owned-count logic, so the count handed to the shop UI reflects cards
        /// or goods gained since the entry was built.
        /// </summary>
        void RefreshGoodsCount()
        {
            if (wj_id != 0)
            {
                WuJiangInfo AIWuJiang = PlayState.mainPlayer.GetWuJiangDataByID((int)wj_id);
                if (AIWuJiang == null)
                {
                    mDetailStruct.mMineGoodsCount = 0;
                    // A hero the player does not own counts as 0 owned.
                    return;
                }
                else
                {
                    mDetailStruct.mMineGoodsCount = AIWuJiang.WuJiangCardNum;
                }
            }
            else
            {
                mDetailStruct.mMineGoodsCount = CommonUtils.GetGoodsCount(goodsName);
            }
        }
        #endregion
    }
}
