/*
 * Plain data records for in-game activity rewards: daily sign-in, recharge and spending tiers,
 * rankings, exchanges, the opening fund, graded gift packs and popup offers. Other code fills
 * these records and reads them back. Most classes are field bags, and many give their list or
 * array fields a starting instance so callers can add or index without allocating first. Several
 * offer Reset or Clear to blank a record before it is reused. ActivityGoodsAward is the shared
 * reward entry and can post its own short prompt through the EventManager singleton. MagicBoxInfo
 * wraps a CCMsgMagicBoxInfo and maps a clicked card position to a real prize position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec {
    // 活动奖品
    public class ActivityGoodsAward{
        public string mOriName;
        public int mCount;
        public ActivityGoodsAward(string oriName, int count)
        {
            mOriName = oriName;
            mCount = count;
        }

        /// <summary>
        /// Builds an EN_SHORTPROMPT_SHOW_MSG event with one "MSG" parameter holding the name and
        /// count as colored text from CommonUtils, then posts it through the same EventManager
        /// singleton that created it.
        /// </summary>
        public void ShowShortPrompt()
        {
            var ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            ev.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(mOriName, mCount));
            Singleton<EventManager>.GetSingleton().PostEvent(ev);
        }
    }

    // 签到奖品
    public class C7SignInAwards{
        public string OriName;
        public int nCount;
        public int Stars;
    }
    
    // 每日签到item
    public class C7SignInItem{
        public int DayCnt;

        // 每日签到奖励 
        public int RMB;
        public int JinBi;

        // 每日签到 4类奖励
        public C7SignInAwards[] Awards = new C7SignInAwards[4];

        /// <summary>
        /// Fills all four award slots so readers can use Awards[i] for i in 0..3 without a null
        /// check.
        /// </summary>
        public C7SignInItem()
        {
            for (int i = 0; i < 4; ++i)
            {
                Awards[i] = new C7SignInAwards();
            }
        }
    }

    // 每日签到
    public class C7DaySignIn{
        // 7天签到 
        public C7SignInItem[] SignInContext = new C7SignInItem[7];

        /// <summary>
        /// Creates all seven day entries up front, and each entry creates its own four award slots,
        /// giving 28 award objects per instance.
        /// </summary>
        public C7DaySignIn()
        {
            for (int i = 0; i < 7; ++i)
            {
                SignInContext[i] = new C7SignInItem();
            }
        }
    }

    // 关卡vp
    public class VpAward {
        public int nType;
        public string name;             // 文字
        public DateTime beginTime;      // 开始日期
        public DateTime endTime;        // 结束日期
        public int awardVp;             // 奖励vp
    }


    // 支付项
    public class C1stChongZhiAward
    {
        // 累计充值
        public int mJE;
        // 奖金币
        public int mJinBi;
        // 奖励钻石
        public int mRmb;

        // 奖励(奖品、装备等)
        public string[] oriName = new string[4];
        /// <summary>
        /// Parallel to oriName: index i in mStart, count and isShining describes the same reward as
        /// oriName[i].
        /// </summary>
        public int[] mStart = new int[4];
        public int[] count = new int[4];
        public bool   [] isShining = new bool[4];

        /// <summary>
        /// Clears the totals and every reward slot. Names become empty strings rather than null.
        /// The loop is bounded by oriName.Length, so the other three arrays must be at least as
        /// long as oriName.
        /// </summary>
        public void Reset()
        {
            mJE = 0;
            mJinBi = 0;
            mRmb = 0;
            for(int i = 0; i < oriName.Length; ++i)
            {
                oriName[i] = "";
                mStart[i] = 0;
                count[i] = 0;
                isShining[i] = false;
            }
        }
    }

    //三日充值项
    public class C3DayChongZhiLimitAward
    {
        public int ID;
        public int chongZhiRMB;
        public int jinbiAward;
        /// <summary>
        /// The two slots start as null because arrays of a class type are not filled; whoever loads
        /// this record must assign them before they are read.
        /// </summary>
        public MainPlayerGoodsInfo []goodsAward = new MainPlayerGoodsInfo[2];
    }
    //VIP购买项
    public class VipBuyCfg
    {
        public int mID;
        public int mVipLevel;
        public int mCount;
        public int mNeedRMB;
        public string mOriName = "";
    }
    //多日充值项
    public class MulitDayChongZhiLimitAward
    {
        public int subID;
        public int chongZhiRMB;
        public int jinbiAward;
        public int rmbAward;
        /// <summary>
        /// Starts empty rather than null so awards can be appended directly.
        /// </summary>
        public List<ActivityGoodsAward> goodsAward = new List<ActivityGoodsAward>();
    }

    //多日消费项
    public class JiTianFanLiLimitAward
    {
        public int subID;
        public int day;
        public int jinbiAward;
        public int rmbAward;
        public List<ActivityGoodsAward> goodsAward = new List<ActivityGoodsAward>();
    }

    //充值或钻石消费排行榜
    public class RankPayOrChargeInfo {
        public int subID;
        public int limitZuanShi;
        public int upRank;
        public int rank;
        public int jinbiAward;
        public int rmbAward;
        public List<ActivityGoodsAward> goodsAward = new List<ActivityGoodsAward>();
    }
    //召唤武将奖励项
    public class CallWuJiangGetAwardInfo {
        public int subID;
        public int wuJiangIndex;
        public string ContanctActType = "";
        public string describe = "";
        public int mMaxCount;
        public int jinbiAward;
        public int rmbAward;
        public List<ActivityGoodsAward> goodsAward = new List<ActivityGoodsAward>();

        /// <summary>
        /// Resets the tier to zeros and an empty reward list. describe keeps its current value.
        /// </summary>
        public void Clear() {
            subID = 0;
            wuJiangIndex = 0;
            ContanctActType = "";
            mMaxCount = 0;
            jinbiAward = 0;
            rmbAward = 0;
            goodsAward.Clear();
        }
    }

    //vip奖励
    public class VIPAwardInfo {
        public int subID;
        public int vip;
        public int jinbiAward;
        public int rmbAward;
        public List<ActivityGoodsAward> goodsAward = new List<ActivityGoodsAward>();
    }

    //单笔大于等于元宝可选
    public class SingleChargeSelectAwardGoodsInfo
    {
        public int awardSubId;
        public int jinbiAward;
        public int rmbAward;
        /// <summary>
        /// One selectable reward per choice; unlike the list-based records, this starts as null
        /// until assigned.
        /// </summary>
        public ActivityGoodsAward goodsAward;
    }

    public class SingleChargeSelectAwardInfo
    {
        public int subID;
        public int moneyDeal;
        public int canGetNum;
        /// <summary>
        /// The choices offered for one charge tier; canGetNum sits beside them on the same tier.
        /// </summary>
        public List<SingleChargeSelectAwardGoodsInfo> goodsAward = new List<SingleChargeSelectAwardGoodsInfo>();
    }

    //限购礼包
    public class BuyAppointGoodsInfo
    {
        public int subID;
        //购买物品id
        public string buyGoodId;
        //购买物品数量
        public int buyGoodNum;
        //买？送？
        public string showType;

        public int jinbiAward;
        public int rmbAward;
        public List<ActivityGoodsAward> goodsAward = new List<ActivityGoodsAward>();
    }
    
    //多日消费项
    public class MulitDayXiaoFeiLimitAward
    {
        public int subID;
        public int xiaoFeiRMB;
        public int jinbiAward;
        public int rmbAward;
        public List<ActivityGoodsAward> goodsAward = new List<ActivityGoodsAward>();
    }

    // 魔法宝盒
    public class MagicBoxInfo
    {
        /// <summary>
        /// GetRealPrizeID reads this without a null check, so it must be assigned before that
        /// method is called. UpdateRealPrizeID simply does nothing while it is null.
        /// </summary>
        public CCMsgMagicBoxInfo mCCMsgMagicBoxInfo;
        
        public int mTakeCardCostRMB;
        public int mTakeCardCostGoodsNum;
        public string mTakeCardCostGoodsName = "";

        /// <summary>
        /// Looks up the card whose CardPos equals posID and returns its RealPos; with no match the
        /// position itself is returned. Example: with one entry {CardPos 3, RealPos 7}, passing 3
        /// gives 7 and passing 5 gives 5.
        /// </summary>
        public int GetRealPrizeID(int posID)
        {
            CCMsgMagicBoxCardPos cardPos = mCCMsgMagicBoxInfo.CardPos.Find((CCMsgMagicBoxCardPos x) => x.CardPos == posID);
            if (cardPos != null)
            {
                return cardPos.RealPos;
            }   

            return posID;
        }

        /// <summary>
        /// Records that the card at info.Pos holds prize info.id by appending a new mapping. If a
        /// mapping already exists for that position it is kept unchanged, so the first recorded
        /// prize for a position wins.
        /// </summary>
        public void UpdateRealPrizeID(CCMsgMagicBoxGivePrizeInfo info)
        {
            if(mCCMsgMagicBoxInfo != null)
            {
                CCMsgMagicBoxCardPos cardPos = mCCMsgMagicBoxInfo.CardPos.Find((CCMsgMagicBoxCardPos x) => x.CardPos == info.Pos);
                if (cardPos == null)
                {
                    CCMsgMagicBoxCardPos newCardPos = new CCMsgMagicBoxCardPos();
                    newCardPos.CardPos = info.Pos;
                    newCardPos.RealPos = info.id;
                    mCCMsgMagicBoxInfo.CardPos.Add(newCardPos);
                }
           }
        }
    }

    // 兑换材料
    public class ExchangeMaterial {
        public string materialName;
        public int materialCount;
    }
    // 一个可兑换的物品信息
    public class OneExchangeGoodsInfo {
        public int id;
        public string exchangeGoodsName;
        /// <summary>
        /// Each material lists a name and a required count; the list starts empty for appending.
        /// </summary>
        public List<ExchangeMaterial> exchangeMaterial = new List<ExchangeMaterial>();
        public int count;
    }
    // 兑换物品活动
    public class ExchangeGoodsInfo {
        public int subID;
        public string Title;
        public string Desc;
        public List<OneExchangeGoodsInfo> exchangeGoodsList = new List<OneExchangeGoodsInfo>();
        
        /// <summary>
        /// Resets only the id and the goods list; Title and Desc keep their current text.
        /// </summary>
        public void Clear() {
            subID = 0;
            exchangeGoodsList.Clear();
        }
    }
    // 兑换物品是否成功
    public class ExchangeGoodsIsSucceed {
        public int subID;
        public int ID;
    }

    // 开服购买基金结果
    public class KaiFuBuyFoundResult {
        public bool isSuccessed;
        public void Reset()
        {
            isSuccessed = false;
        }
    }

    // 开服领取基金奖励结果
    public class KaiFuFoundGetAwardResult {
        public bool isGetAwardSuccessed;
        public int getAwardLevel;
        public void Reset()
        {
            // Unlike KaiFuBuyFoundResult, which resets to false, this resets the success flag to
            // true, with the level back to 0.
            isGetAwardSuccessed = true;
            getAwardLevel = 0;           
        }  
    }

    // 开服基金请求信息的考虑结果
    public class KaiFuFoundTableInfo
    {
        public int awardBeiShu;
        public string startTime;
        public string endTime;
        public int needVIP;
        public int needZuanShi;
        public bool isBoughtFound;
        public string title;
        public string descText;

        /// <summary>
        /// Award rows for the fund, one per required level, each built with the
        /// KaiFuFoundAwardColumnInfo constructor.
        /// </summary>
        public List<KaiFuFoundAwardColumnInfo> kaiFuFoundAwardColumnInfo = new List<KaiFuFoundAwardColumnInfo>();
    }

    // 开服基金单条信息
    public class KaiFuFoundAwardColumnInfo
    {
        /// <summary>
        /// Stores the caller's list by reference, replacing the field's initial empty list. Later
        /// changes to that list show up here, and passing null leaves the field null.
        /// </summary>
        public KaiFuFoundAwardColumnInfo(int needLevel, bool isGot, int JinBi, int ZuanShi, List<ActivityGoodsAward> activityGoodsAward)
        {
            this.needLevel = needLevel;
            this.isGot = isGot;
            this.JinBi = JinBi;
            this.ZuanShi = ZuanShi;
            this.activityGoodsAward = activityGoodsAward;
        }


        public int needLevel;
        public bool isGot;
        public List<ActivityGoodsAward> activityGoodsAward = new List<ActivityGoodsAward>();
        public int JinBi;
        public int ZuanShi;    
    }

    // 开服双月卡领取结果
    public class DoubleChargeCardInfo
    {
        public string oriName;
        public string getTime;
    }

    // 礼物奖项（分级礼包详情）
    public class GradeAwardInfoItem
    {
        public int needLevel;
        public bool isGetAward;
        public int GoldCount;
        public int DiamondCount;
        public List<ActivityGoodsAward> goodsAward = new List<ActivityGoodsAward>();
    }

    // 分级礼包主界面信息
    public class GradeAwardInfo
    {
        
        public int vipLevel; //代表VIP N的礼包
        public string endTime;
        public string title;
        public string describeText;
        public List<GradeAwardInfoItem> gradeAwardInfoList = new List<GradeAwardInfoItem>();
        /// <summary>
        /// Blanks the pack: the level becomes 0, the text fields become null rather than empty
        /// strings, and the item list is emptied but keeps the same list instance.
        /// </summary>
        public void Reset() {

            vipLevel = 0;
            endTime = null;
            title = null;
            describeText = null;

            gradeAwardInfoList.Clear();
        }
    }

    // 分级礼包获得奖励结果
    public class GradeAwardGetResultInfo
    {
        public bool isSuccess;
        public int itemID;

        public void Reset()
        {
            isSuccess = false;
            itemID = 0;
        }
    }

    // 活动弹窗
    public class ActivityPopupInfo
    {
        /// <summary>
        /// oldPrice and newPrice are kept side by side so both the original and the offer price can
        /// be shown.
        /// </summary>
        public int oldPrice;
        
        public int newPrice;
        public int diamondCount;
        public int goldCount;
        public int maxNum;
        public int curNum;
        public string picName;
        public string desc;

        public List<ActivityGoodsAward> activityPopupGoodsList = new List<ActivityGoodsAward>();

        /// <summary>
        /// Returns the popup to a blank state. Numbers become 0, picName and desc become null, and
        /// the goods list is emptied in place.
        /// </summary>
        public void Reset()
        {
            oldPrice = 0;

            newPrice = 0;
            diamondCount = 0;
            goldCount = 0;
            maxNum = 0;
            curNum = 0;
            picName = null;
            desc = null;

            activityPopupGoodsList.Clear();
        }
    }
}
