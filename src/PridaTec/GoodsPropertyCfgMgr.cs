/*
 * Describes items (goods) and keeps two catalogues of them. One is loaded from
 * GameData/GoodsList.txt when its manager is built; the other holds event items and is replaced
 * whenever the server sends an update. Both paths build the same item class, either from a
 * whitespace-split file row or from a network message. In both cases the two free-form custom
 * parameters are decoded according to the item's attribute into experience-bar shop data, MoYin
 * data, or a shard id with its merge count. Items are looked up by original name; the fixed
 * catalogue can also be searched by hero shard index or grouped by attribute, and any item can
 * fill a generic reward-display record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NetProto;
using ProtoBuf;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 道具表定义
    /// </summary>
    public class GoodsPropertyCfg
    {
        /// <summary>
        /// Reward kinds as prize lists send them, the RewardLibrary.AnyItemType numbers.
        /// </summary>
        public enum EType
        {
            Hero = (int)RewardLibrary.AnyItemType.WuJiang,
            Material = (int)RewardLibrary.AnyItemType.Goods,
        }

        //原始名称
        public string mOriginalName;
        //显示名字
        public string mDisplayName;
        //描述
        public string mDescribe;
        //图集名称
        public string mIconAtlasName;
        //图片名称
        public string mIconSpriteName;
        //品质
        public uint mQuality;
        //金币价格
        public uint mPrice;
        //道具类型
        public PublicEnum.EGoodsType mType;
        //出典
        public List<uint> mOutPutLocation = new List<uint>();
        //属性
        public PublicEnum.EGoodsPropertyType mAttribute;
        //自定义参数1
        public string mCustomParam1;
        //自定义参数2
        public string mCustomParam2;
        //拍卖底价
        public int PaimaiDijia;
        public uint mLevelLimt;
        public uint mMoneyType;
        public uint mShopPrice;
        //碎片ID
        public string SuiPianID;
        //合成所需要的碎片数量
        public int HeChengNeedSum;
        /// <summary>
        /// 魔印道具特有数据
        /// </summary>
        public MoYinPropertyCfg mMoYinCfg;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GoodsPropertyCfg(string[] items)
        {
            // items[0] is the "#" marker, so 13 columns are read in fixed order from position 1,
            // before the custom parameters are decoded.
            int nIndex = 1;
            mOriginalName = items[nIndex++];
            mDisplayName = items[nIndex++];
            mDescribe = items[nIndex++];
            mIconAtlasName = items[nIndex++];
            mIconSpriteName = items[nIndex++];
            mQuality = Convert.ToUInt32(items[nIndex++]);
            mPrice = Convert.ToUInt32(items[nIndex++]);
            mType = (PublicEnum.EGoodsType) Convert.ToUInt32(items[nIndex++]);
            // The output-location column is a '|' list of numbers: "3|7" gives {3, 7}, and every
            // piece must parse as a uint.
            string[] temp = items[nIndex++].Split(new[] {'|'});
            for (int i = 0; i < temp.Length; i++)
            {
                mOutPutLocation.Add(Convert.ToUInt32(temp[i]));
            }
            mAttribute = (PublicEnum.EGoodsPropertyType) Convert.ToUInt32(items[nIndex++]);
            mCustomParam1 = items[nIndex++];
            mCustomParam2 = items[nIndex++];
            // The auction floor price is parsed as a uint and then cast to int.
            PaimaiDijia = (int) Convert.ToUInt32(items[nIndex++]);
            // A custom parameter of "0" means unused. For experience-bar items param2 is
            // level_moneyType_price, so "30_1_500" sets mLevelLimt to 30, mMoneyType to 1 and
            // mShopPrice to 500. For MoYin items, param2 and param1 together build mMoYinCfg; with
            // any other attribute mMoYinCfg stays null and the three shop fields stay 0.
            if (mCustomParam2 != "0" && mAttribute == PublicEnum.EGoodsPropertyType.EPT_EXP_BAR)
            {
                string[] param2 = mCustomParam2.Split(new[] {'_'});
                mLevelLimt = Convert.ToUInt32(param2[0]);
                mMoneyType = Convert.ToUInt32(param2[1]);
                mShopPrice = Convert.ToUInt32(param2[2]);
            }
            else if (mCustomParam2 != "0" && mAttribute == PublicEnum.EGoodsPropertyType.EPT_MOYIN)
            {
                mMoYinCfg = new MoYinPropertyCfg(mCustomParam2, mCustomParam1);
            }
            // For the two shard attributes param1 is id_count: "1005_30" gives SuiPianID "1005"
            // and HeChengNeedSum 30, the number of shards needed to combine.
            if (mCustomParam1 != "0")
            {
                if (mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN ||
                    mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                {
                    string[] param1 = mCustomParam1.Split(new[] {'_'});
                    SuiPianID = param1[0];
                    HeChengNeedSum = Convert.ToInt32(param1[1]);
                }
            }

            // During play, a row with "|...|" third from last replaces the display name and
            // description with entries from the GoodsList.txt string table; an index of 0 keeps
            // the inline text.
            if (Application.isPlaying && items.Length - 3 > 0 && items[items.Length - 3] == "|...|")
            {
                uint[] texIndex = new uint[2];
                texIndex[0] = Convert.ToUInt32(items[items.Length - 2]);
                texIndex[1] = Convert.ToUInt32(items[items.Length - 1]);
                if (texIndex[0] != 0)
                {
                    mDisplayName = StrTable.getStr(texIndex[0], "GoodsList.txt");
                }
                if (texIndex[1] != 0)
                {
                    mDescribe = StrTable.getStr(texIndex[1], "GoodsList.txt");
                }
            }
        }
        /// <summary>
        /// Builds an event item from a server message using the same custom-parameter rules as the
        /// file constructor, but with no string-table step; the message's RmbPrice fills
        /// PaimaiDijia.
        /// </summary>
        public GoodsPropertyCfg(MsgActGoodsProperty info)
        {
            mOriginalName = info.OriName;
            mDisplayName = info.Name;
            mDescribe = info.Describe;
            mIconAtlasName = info.IconIDSet;
            mIconSpriteName = info.IconIDSetSprit;
            mQuality = (uint)info.pinzhi;
            mPrice = (uint)info.jinbiprice;
            mType = (PublicEnum.EGoodsType)(info.goodstype);
            string[] temp = info.OutPutType.Split(new[] {'|'});
            for (int i = 0; i < temp.Length; i++)
            {
                mOutPutLocation.Add(Convert.ToUInt32(temp[i]));
            }
            mAttribute = (PublicEnum.EGoodsPropertyType)info.PropertyType;
            mCustomParam1 = info.para1;
            mCustomParam2 = info.para2;
            PaimaiDijia = info.RmbPrice;
            if (mCustomParam2 != "0" && mAttribute == PublicEnum.EGoodsPropertyType.EPT_EXP_BAR)
            {
                string[] param2 = mCustomParam2.Split(new[] { '_' });
                mLevelLimt = Convert.ToUInt32(param2[0]);
                mMoneyType = Convert.ToUInt32(param2[1]);
                mShopPrice = Convert.ToUInt32(param2[2]);
            }
            else if (mCustomParam2 != "0" && mAttribute == PublicEnum.EGoodsPropertyType.EPT_MOYIN)
            {
                mMoYinCfg = new MoYinPropertyCfg(mCustomParam2, mCustomParam1);
            }
            if (mCustomParam1 != "0")
            {
                if (mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN ||
                    mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                {
                    string[] param1 = mCustomParam1.Split(new[] { '_' });
                    SuiPianID = param1[0];
                    HeChengNeedSum = Convert.ToInt32(param1[1]);
                }
            }
        }
        /// <summary>
        /// Copies the fields needed to show this item as a generic reward entry. info.Icon must
        /// already have at least two slots (atlas, then sprite). mIsSuiPian is true only for the
        /// two shard attributes.
        /// </summary>
        public void ConvertBaseInfoToAnyItemInfo(AnyItemInfo info)
        {
            info.mType = RewardLibrary.AnyItemType.Goods;
            info.mID = mOriginalName;
            info.mPinZhi = (PinZhi)mQuality;
            info.Icon[0] = mIconAtlasName;
            info.Icon[1] = mIconSpriteName;
            info.mIsSuiPian = (mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN ||
                               mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN);
        }
    }
    /// <summary>
    /// 道具配置表管理器
    /// </summary>
    public class GoodsPropertyCfgMgr : Singleton<GoodsPropertyCfgMgr>
    {
        private Dictionary<string, GoodsPropertyCfg> propertyCfgList = new Dictionary<string, GoodsPropertyCfg>();
        public Dictionary<string, GoodsPropertyCfg> PropertyCfgList
        {
            get { return propertyCfgList; }
        }
        //所有副本三个宝箱
        public Dictionary<string, GoodsPropertyCfg> mAllFBSGSCfgList = new Dictionary<string, GoodsPropertyCfg>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public GoodsPropertyCfgMgr()
        {
            // Every "#" row becomes an item keyed by original name, and a later row with the same
            // name replaces the earlier one in propertyCfgList. Chests whose name contains "FBSGS"
            // are also collected in mAllFBSGSCfgList.
            using (Stream streamReader = ResourceManager.Open("GameData/GoodsList.txt"))
            {
                using (StreamReader sr = new StreamReader(streamReader, Encoding.UTF8))
                {
                    string szString = sr.ReadLine();

                    while (szString != null)
                    {
                        StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries;
                        string[] items = szString.Split(new Char[] { ' ', '\t' }, options);
                        if (items.Length != 0 && "#" == items[0])
                        {
                            GoodsPropertyCfg info = new GoodsPropertyCfg(items);
                            propertyCfgList[info.mOriginalName] = info;
                            if (info.mOriginalName.Contains("FBSGS") && PublicEnum.EGoodsPropertyType.EPT_BAO_XIANG == info.mAttribute)
                            {
                                mAllFBSGSCfgList.Add(info.mOriginalName, info);
                            }
                        }
                        szString = sr.ReadLine();
                    }
                    sr.Close();
                    sr.Dispose();
                }
                streamReader.Close();
                streamReader.Dispose();
            }
        }
        /// <summary>
        /// 获取属性信息
        /// </summary>
        public GoodsPropertyCfg GetPropertyCfg(string oriName)
        {
            // A missing name logs an error and yields null, so callers must check the result.
            GoodsPropertyCfg propertyCfg = null;
            if (propertyCfgList.TryGetValue(oriName, out propertyCfg))
            {
                return propertyCfg;
            }
            Debug.LogError("当前道具不存在GoodsList表里,已被策划删除，请用新号或检测其他地方是否正在用此道具，道具ID：" + oriName);
            return null;
        }
        /// <summary>
        /// 通过武将索引获取武将碎片属性
        /// </summary>
        public GoodsPropertyCfg GetSuiPianPropertyByWuJiangIndex(uint wjIndex)
        {
            // Linear scan over all items: it returns the first hero shard whose SuiPianID parses
            // to wjIndex, or null if none does. Hero shard ids must be numeric text, because
            // Convert.ToUInt32 throws on anything else.
            GoodsPropertyCfg property = null;
            foreach (KeyValuePair<string, GoodsPropertyCfg> goods in propertyCfgList)
            {
                // Compares the shard id parsed from param1 by the constructor; an unset id counts as 0.
                if ((PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN == goods.Value.mAttribute) &&
                    Convert.ToUInt32(goods.Value.SuiPianID) == wjIndex)
                {
                    property =  goods.Value;
                    break;
                }
            }
            return property;
        }
        /// <summary>
        /// Static cache shared by all instances. The list for an attribute is built on the first
        /// request and then returned unchanged, so it does not follow later changes to
        /// propertyCfgList, and callers receive the cached list itself.
        /// </summary>
        static Dictionary<PublicEnum.EGoodsPropertyType,List<GoodsPropertyCfg>> mGoodsByAttribute  = new Dictionary<PublicEnum.EGoodsPropertyType,List<GoodsPropertyCfg>>();
        public List<GoodsPropertyCfg> GetPropertyCfgsByAttri(PublicEnum.EGoodsPropertyType attribute)
        {
            if (!mGoodsByAttribute.ContainsKey(attribute))
            {
                List<GoodsPropertyCfg> newCfgByAttri = new List<GoodsPropertyCfg>();
                foreach (var item in propertyCfgList)
                {
                    if (item.Value.mAttribute == attribute)
                    {
                        newCfgByAttri.Add(item.Value);
                    }
                }
                mGoodsByAttribute.Add(attribute, newCfgByAttri);
            }
            return mGoodsByAttribute[attribute];
        }
    }
    //活动下所使用的道具
    public class ActGoodsPropertyCfgMgr:Singleton<ActGoodsPropertyCfgMgr>
    {
        public int mActgoodsversion = 0;//本地存储的活动需求物品版本
        public Dictionary<string, GoodsPropertyCfg> propertyCfgList = new Dictionary<string, GoodsPropertyCfg>();
        /// <summary>
        /// Registers OnNET_S2CMsgUpdateActGoods with the global message handler for
        /// NET_S2CMsgUpdateActGoods, with MsgActGoods as the payload type. The catalogue stays
        /// empty until such a message arrives or Refresh is called.
        /// </summary>
        public ActGoodsPropertyCfgMgr()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgUpdateActGoods, OnNET_S2CMsgUpdateActGoods, typeof(MsgActGoods));
        }

        #region 网络接口
        public bool OnNET_S2CMsgUpdateActGoods(object inputStream)
        {
            // Refreshes from the message's ActGoods list and reports the message as handled by
            // returning true.
            MsgActGoods info = inputStream as MsgActGoods;
            Refresh(info.ActGoods);
            return true;
        }
        #endregion
        //存储刷新活动道具
        public void Refresh(List<MsgActGoodsProperty> actGoods )
        {
            // Clearing first makes each refresh a full replacement. Items absent from the new list
            // are dropped, and of two entries with the same original name the later one wins.
            propertyCfgList.Clear();
            for (int i = 0; i < actGoods.Count; i++)
            {
                GoodsPropertyCfg info = new GoodsPropertyCfg(actGoods[i]);
                propertyCfgList[info.mOriginalName] = info;
            }
        }
        /// <summary>
        /// Only records the version number; the item list is left unchanged.
        /// </summary>
        public void Refresh(int version)
        {
            mActgoodsversion = version;
        }
        public void UploadVersion()
        {
            // The outgoing message carries only the stored version.
            MsgActGoods SendVersion = new MsgActGoods();
            SendVersion.version = mActgoodsversion;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyJinBi, SendVersion, ENetSession.ENS_C2S);
        }
    }
}
