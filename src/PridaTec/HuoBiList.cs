/*
 * Builds one currency row from split text tokens and, while the game is running, swaps its name,
 * description and source text for string-table entries; it can then copy itself into an
 * AnyItemInfo.
 */
using UnityEngine;
using System;
using PublicEnum;
using static PridaTec.RewardLibrary;

namespace PridaTec
{
    public class HuoBiList
    {
        public int Id;
        public string StrName;
        public string Des;
        public string mIconAtlasName;
        public string mIconSpriteName;
        //特别注意这里的枚举与其他地方定义的不一样  NetProto.PinZhi
        public int mPinZhi;
        public string mOutPutLocation;
        public int mYouXianJi;
        public MoneyType  mMoneyType ;
        public HuoBiList(string[] items)
        {
            int index = 1;
            // Parsed as unsigned before the cast, so a negative Id in the file throws instead of
            // loading.
            Id = (int)System.Convert.ToUInt32(items[index++]);
            StrName = items[index++];
            Des = items[index++];
            mIconAtlasName = items[index++];
            mIconSpriteName = items[index++];
            mPinZhi =(int)System.Convert.ToUInt32(items[index++]);
            mOutPutLocation = items[index++];
            mYouXianJi = (int)System.Convert.ToUInt32(items[index++]);
            mMoneyType=GetTypeByID(Id);
            // Localization applies only when there are at least five tokens and "|...|" sits
            // fourth from the end; the last three tokens are string-table ids for name,
            // description and source text, and an id of 0 keeps the file text.
            if (Application.isPlaying)
                if (items.Length - 4 > 0 && items[items.Length - 4] == "|...|")
                {
                    uint[] strIdList = new uint[3];
                    strIdList[0] = System.Convert.ToUInt32(items[items.Length - 3]);
                    strIdList[1] = System.Convert.ToUInt32(items[items.Length - 2]);
                    strIdList[2] = System.Convert.ToUInt32(items[items.Length - 1]);

                    if (strIdList[0] != 0)
                        StrName = StrTable.getStr(strIdList[0], "HuoBiList.txt");
                    if (strIdList[1] != 0)
                        Des = StrTable.getStr(strIdList[1], "HuoBiList.txt");
                    if (strIdList[2] != 0)
                        mOutPutLocation = StrTable.getStr(strIdList[2], "HuoBiList.txt");

                }
        }
        /// <summary>
        /// The money type is the Id cast directly, so Id 3 becomes MoneyType value 3.
        /// </summary>
        public MoneyType GetTypeByID(int id)
        {            
            //特别注意这里的转换当前依赖于 HuoBiList.txt的配置
            return (MoneyType)id;
        }

        /// <summary>
        /// Overwrites fields of the given info, including Icon[0] and Icon[1]; mID holds the money
        /// type number as text.
        /// </summary>
        public void ConvertBaseInfoToAnyItemInfo(AnyItemInfo info)
        {
            info.mType = AnyItemType.DaiBi;
            info.mID = ((int)mMoneyType).ToString();
            info.mTipsName = StrName;
            info.mPinZhi = (NetProto.PinZhi)mPinZhi;
            info.Icon[0] = mIconAtlasName;
            info.Icon[1] = mIconSpriteName;
            info.mIsSuiPian = false;
        }
    }
}
