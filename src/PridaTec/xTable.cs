/*
 * Holds the daily sign-in rewards sent by the server, one entry per sign-in day, and decides for
 * each entry whether it pays goods, RMB or gold and how many. The manager replaces entries by day
 * as server lists arrive, and lookups return null for days never received.
 */
using UnityEngine;
using PridaTec;
using System.Collections.Generic;

namespace PridaTec
{
public class SignInPropertyCfg
{
    public uint mMonth;                   //几月
    public uint mNumberOfDay;              //签到天数
    public string mGoodsOrWeaponOriName;                 //物品OriName or 武器OriName
    public uint mGoodsCount;               //物品个数
	public uint mRMB;               //奖励人民币数目
    public uint mGold;                   //奖励金币数目
    public int mDoubleGetVIPLimit;               //vip多倍领取

    public SignInPropertyCfg(NetProto.QianDaoPrize item)
    {
        mNumberOfDay = System.Convert.ToUInt32(item.day);
        mGoodsOrWeaponOriName = System.Convert.ToString(item.OriName);
        mGoodsCount = System.Convert.ToUInt32(item.Count);
        mRMB = System.Convert.ToUInt32(item.ZuanShi);
        mGold = System.Convert.ToUInt32(item.JinBi);
        mDoubleGetVIPLimit = System.Convert.ToInt32(item.VipLimit);
    }

    /// <summary>
    /// Goods win only when a count is set and the name resolves to a goods config. A set count with
    /// an unknown name falls through to Gold without checking RMB. With no goods count, a nonzero
    /// RMB gives RMB, else Gold; for example count 0 and RMB 50 gives RMB.
    /// </summary>
    public RewardType GetRewardType()
    {
        if (mGoodsCount != 0)
        {
            GoodsPropertyCfg good = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mGoodsOrWeaponOriName);
            if (good != null)
                return RewardType.Goods;
        }     
        else if (mRMB != 0)
        {
            return RewardType.RMB;
        }

        return RewardType.Gold;
    }
    
    /// <summary>
    /// Reads the amount field that matches GetRewardType; for example goods count 0, RMB 0 and gold
    /// 200 gives Gold and returns 200.
    /// </summary>
    public uint GetPrizeCount()
    {
        switch(GetRewardType())
        {
            case RewardType.Goods:
                return mGoodsCount;
            case RewardType.Gold:
                return mGold;
            case RewardType.RMB:
                return mRMB;
        }    
        return 0;
    }

    /// <summary>
    /// Any positive VIP limit marks the reward as multiple-claimable; zero or a negative value does
    /// not.
    /// </summary>
    public bool IsDouble()
    {
        return mDoubleGetVIPLimit > 0;   
    }
}

public class SignInPropertyCfgMgr : Singleton<SignInPropertyCfgMgr>
{
    Dictionary< uint, SignInPropertyCfg > propertyCfgList = new Dictionary<uint, SignInPropertyCfg>();

    public SignInPropertyCfg GetPropertyCfg(uint index)
    {
        SignInPropertyCfg cfg;
        if (propertyCfgList.TryGetValue(index, out cfg))
        {
            return cfg;
        }
        return null;
    }

    public void UpdateInfoFromServer(List<NetProto.QianDaoPrize> infoList)
    {
        foreach (NetProto.QianDaoPrize item in infoList)
        {
            SignInPropertyCfg cfg = new SignInPropertyCfg(item);
            // Keyed by day number; a later item for the same day replaces the earlier one, and
            // entries from earlier calls stay in place.
            propertyCfgList[cfg.mNumberOfDay] = cfg;
        }
    }
}
}
