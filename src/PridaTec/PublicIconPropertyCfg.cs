/*
 * Loads PublicIcon.txt into fixed icon-name fields, each held as a two-part pair split from one
 * text value at '/'. The constructor first collects up to mCount values, one per line, then hands
 * them out strictly in file order: single fields take one value, and the 2-D and 3-D arrays take
 * one value per row. Adding, removing or reordering a field therefore means changing the file, the
 * assignment sequence and mCount together. The getters map a numeric or enum grade, type or index
 * to one of these pairs.
 */
using System;
using System.IO;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
	public class PublicIconPropertyCfg : Singleton<PublicIconPropertyCfg>
	{
		/// <summary>
		/// Every pair stores the text before the '/' in slot 0 and the text after it in slot 1; for
		/// example "a/b" gives { "a", "b" }.
		/// </summary>
		public string[] mGoldIconName = new string[2];
		public string[] mLanZhuanIconName = new string[2];
		public string[] mHongZhuanIconName = new string[2];
		public string[] mEXPIconName = new string[2];
		public string[] mVPIconName = new string[2];
		public string[] mUnionBiIconName = new string[2];
		public string[] mWeaponResolveIconDataName = new string[2];
		public string[] mJJCIconName = new string[2];
		public string[] mGetRewardIconName = new string[2];
		public string[] mUnionDefaultIconName = new string[2];
		public string[] mPingJieWhiteIconName = new string[2];
		public string[] mPingJieGreenIconName = new string[2];
		public string[] mPingJieBlueIconName = new string[2];
		public string[] mPingJiePurpleIconName = new string[2];
		public string[] mPingJieGoldIconName = new string[2];
		public string[] mPingJieGreyIconName = new string[2];
		public string[] mAtkGongJiIconName = new string[2];
		public string[] mAtkFangYuIconName = new string[2];
		public string[] mAtkFuZhuIconName = new string[2];
		public string[] mGoodsFrameName = new string[2];
		/// <summary>
		/// Rows 0 to 9 are filled from ten consecutive file values, and GetJJCNumberName reads
		/// them.
		/// </summary>
		public string[,] mJJCNumberName = new string[10, 2];
		public string[,] mJJC123 = new string[3, 2];
		public string[,] mJJC321 = new string[3, 2];
		public string[] mJiaoLianIconName = new string[2];
		public string[] mYiShengIconName = new string[2];
		public string[] mChuShiIconName = new string[2];
		public string[,] mTrainRoomIconName = new string[4, 2];
		public string[] mKuangZhanBuleDiBanIcon = new string[2];
		public string[] mKuangZhanRedDiBanIcon = new string[2];
		public string[] mKuangZhanGreenDiBanIcon = new string[2];
		public string[,] mTimeSlotIconName = new string[6, 2];
		public string[] mYinPoIconName = new string[2];
		public string[] mDropDes_JinJie = new string[2];
		public string[] mDropDes_Equip = new string[2];
		public string[] mDropDes_SuiPian = new string[2];
		public string[] mDropDes_TimeStone = new string[2];
		public string[] mZB_PingJieWhiteIconName = new string[2];
		public string[] mZB_PingJieGreenIconName = new string[2];
		public string[] mZB_PingJieBlueIconName = new string[2];
		public string[] mZB_PingJiePurpleIconName = new string[2];
		public string[] mZB_PingJieGoldIconName = new string[2];
		public string[] mZB_PingJieGreyIconName = new string[2];
		public string[] mTiliItem = new string[2];
		/// <summary>
		/// Only index 0 of the first dimension is ever filled; the five rows along the second
		/// dimension take five consecutive values.
		/// </summary>
		public string[,,] mWuJiangJiaZhiIconName = new string[1, 5, 2];
		public string[,] mMonsterAttrDir = new string[4, 2];
		public string[,] mXunZhangIconName = new string[5, 2];
		public string[] mJJCHuoBi = new string[2];
		public string[,] mKFZ123 = new string[3, 2];
		public string[] mWNSP = new string[2];
		public string[] mMoFaChenName = new string[2];
		public string[,] mHeroJobIcon = new string[4, 2];
		public string[] mPyxEmptyIcon = new string[2];

		public PublicIconPropertyCfg()
		{
			Stream s = ResourceManager.Open("GameData/PublicIcon.txt");
			StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8);
			// Holds one raw value per accepted line; entries beyond the lines actually found stay
			// null.
			string[] propList = new string[mCount];
			int iTemp = 0;
			// Reads until end of file or until mCount values are taken, so lines after the 89th
			// accepted one are ignored.
			while (true)
			{
				string line = sr.ReadLine();
				// No '#' check is made here: every line with at least two tokens contributes,
				// including any header line, so the file's line order alone decides which field
				// each value lands in.
				if (null != line && iTemp < mCount)
				{
					char[] deli = { ' ', '\t' };
					string[] items = line.Split(deli, StringSplitOptions.RemoveEmptyEntries);
					// Because Split removes empty entries, the inner test is always true and the
					// loop takes items[1]; a line with one token or none adds nothing and does not
					// advance iTemp.
					for (int i = 1; i < items.Length; ++i)
					{
						if (items[i] != "")
						{
							propList[iTemp] = items[i];
							++iTemp;
							break;
						}
					}
				}
				else
					break;
			}

			sr.Close();
			sr.Dispose();
			s.Close();
			s.Dispose();

			// Restarts the index so the assignments below consume propList from the beginning,
			// each slot taking propList[iTemp++] once.
			iTemp = 0;

			string strTemp = propList[iTemp++];
			char[] chartemp = { '/' };
			// Each value must contain a '/'; without one, strTempList has a single element and
			// reading index 1 throws IndexOutOfRangeException. A value missing because the file
			// had fewer than 89 usable lines is null, and its Split throws NullReferenceException.
			string[] strTempList = strTemp.Split(chartemp);
			mGoldIconName[0] = strTempList[0];
			mGoldIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mLanZhuanIconName[0] = strTempList[0];
			mLanZhuanIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mHongZhuanIconName[0] = strTempList[0];
			mHongZhuanIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mEXPIconName[0] = strTempList[0];
			mEXPIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mVPIconName[0] = strTempList[0];
			mVPIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mUnionBiIconName[0] = strTempList[0];
			mUnionBiIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mWeaponResolveIconDataName[0] = strTempList[0];
			mWeaponResolveIconDataName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mJJCIconName[0] = strTempList[0];
			mJJCIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mGetRewardIconName[0] = strTempList[0];
			mGetRewardIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mUnionDefaultIconName[0] = strTempList[0];
			mUnionDefaultIconName[1] = strTempList[1];

			// Values 10 to 15 feed the six grade pairs, in the order white, green, blue, purple,
			// gold, grey.
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mPingJieWhiteIconName[0] = strTempList[0];
			mPingJieWhiteIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mPingJieGreenIconName[0] = strTempList[0];
			mPingJieGreenIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mPingJieBlueIconName[0] = strTempList[0];
			mPingJieBlueIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mPingJiePurpleIconName[0] = strTempList[0];
			mPingJiePurpleIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mPingJieGoldIconName[0] = strTempList[0];
			mPingJieGoldIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mPingJieGreyIconName[0] = strTempList[0];
			mPingJieGreyIconName[1] = strTempList[1];

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mAtkGongJiIconName[0] = strTempList[0];
			mAtkGongJiIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mAtkFangYuIconName[0] = strTempList[0];
			mAtkFangYuIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mAtkFuZhuIconName[0] = strTempList[0];
			mAtkFuZhuIconName[1] = strTempList[1];

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mGoodsFrameName[0] = strTempList[0];
			mGoodsFrameName[1] = strTempList[1];

			// Values 20 to 29 fill mJJCNumberName rows 0 to 9.
			for (int i = 0; i < 10; ++i)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mJJCNumberName[i, 0] = strTempList[0];
				mJJCNumberName[i, 1] = strTempList[1];
			}

			// Values 30 to 32 go to mJJC123 and 33 to 35 to mJJC321, row 0 first in each.
			for (int i = 0; i < 3; i++)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mJJC123[i, 0] = strTempList[0];
				mJJC123[i, 1] = strTempList[1];
			}
			for (int i = 0; i < 3; i++)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mJJC321[i, 0] = strTempList[0];
				mJJC321[i, 1] = strTempList[1];
			}

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mJiaoLianIconName[0] = strTempList[0];
			mJiaoLianIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mYiShengIconName[0] = strTempList[0];
			mYiShengIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mChuShiIconName[0] = strTempList[0];
			mChuShiIconName[1] = strTempList[1];
			for (int i = 0; i < 4; i++)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mTrainRoomIconName[i, 0] = strTempList[0];
				mTrainRoomIconName[i, 1] = strTempList[1];
			}
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mKuangZhanBuleDiBanIcon[0] = strTempList[0];
			mKuangZhanBuleDiBanIcon[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mKuangZhanRedDiBanIcon[0] = strTempList[0];
			mKuangZhanRedDiBanIcon[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mKuangZhanGreenDiBanIcon[0] = strTempList[0];
			mKuangZhanGreenDiBanIcon[1] = strTempList[1];

			// Values 46 to 51 fill the six time-slot rows that GetTimeSlotIcon indexes.
			for (int i = 0; i < 6; ++i)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mTimeSlotIconName[i, 0] = strTempList[0];
				mTimeSlotIconName[i, 1] = strTempList[1];
			}

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mYinPoIconName[0] = strTempList[0];
			mYinPoIconName[1] = strTempList[1];

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mDropDes_JinJie[0] = strTempList[0];
			mDropDes_JinJie[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mDropDes_Equip[0] = strTempList[0];
			mDropDes_Equip[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mDropDes_SuiPian[0] = strTempList[0];
			mDropDes_SuiPian[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mDropDes_TimeStone[0] = strTempList[0];
			mDropDes_TimeStone[1] = strTempList[1];

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mZB_PingJieWhiteIconName[0] = strTempList[0];
			mZB_PingJieWhiteIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mZB_PingJieGreenIconName[0] = strTempList[0];
			mZB_PingJieGreenIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mZB_PingJieBlueIconName[0] = strTempList[0];
			mZB_PingJieBlueIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mZB_PingJiePurpleIconName[0] = strTempList[0];
			mZB_PingJiePurpleIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mZB_PingJieGoldIconName[0] = strTempList[0];
			mZB_PingJieGoldIconName[1] = strTempList[1];
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mZB_PingJieGreyIconName[0] = strTempList[0];
			mZB_PingJieGreyIconName[1] = strTempList[1];

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mTiliItem[0] = strTempList[0];
			mTiliItem[1] = strTempList[1];

			// Values 64 to 68 fill mWuJiangJiaZhiIconName[0, 0..4].
			for (int i = 0; i < 5; ++i)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mWuJiangJiaZhiIconName[0, i, 0] = strTempList[0];
				mWuJiangJiaZhiIconName[0, i, 1] = strTempList[1];
			}

			for (int i = 0; i < 4; ++i)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mMonsterAttrDir[i, 0] = strTempList[0];
				mMonsterAttrDir[i, 1] = strTempList[1];
			}

			for (int i = 0; i < 5; ++i)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mXunZhangIconName[i, 0] = strTempList[0];
				mXunZhangIconName[i, 1] = strTempList[1];
			}

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mJJCHuoBi[0] = strTempList[0];
			mJJCHuoBi[1] = strTempList[1];
			for (int i = 0; i < 3; ++i)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mKFZ123[i, 0] = strTempList[0];
				mKFZ123[i, 1] = strTempList[1];
			}

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mWNSP[0] = strTempList[0];
			mWNSP[1] = strTempList[1];

			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mMoFaChenName[0] = strTempList[0];
			mMoFaChenName[1] = strTempList[1];

			for (int i = 0; i < 4; ++i)
			{
				strTemp = propList[iTemp++];
				strTempList = strTemp.Split(chartemp);
				mHeroJobIcon[i, 0] = strTempList[0];
				mHeroJobIcon[i, 1] = strTempList[1];
			}

			// Value 88 is the last of the 89 that mCount allows; consuming another would index
			// past the end of propList.
			strTemp = propList[iTemp++];
			strTempList = strTemp.Split(chartemp);
			mPyxEmptyIcon[0] = strTempList[0];
			mPyxEmptyIcon[1] = strTempList[1];
		}

		/// <summary>
		/// Copies row color of the time-slot table into a new array, so callers cannot alter the
		/// stored names; color must be 0 to 5 or the array access throws.
		/// </summary>
		public string[] GetTimeSlotIcon(int color)
		{
			return new string[] { mTimeSlotIconName[color, 0], mTimeSlotIconName[color, 1] };
		}
		/// <summary>
		/// number is a zero-based row: 0 returns the first pair and 9 the last. Values above 9
		/// yield null, while negative values throw.
		/// </summary>
		public string[] GetJJCNumberName(int number)
		{
			if (number > 9)
				return null;
			return new string[] { mJJCNumberName[number, 0], mJJCNumberName[number, 1] };
		}
		/// <summary>
		/// Unlike the other JJC getters, this one is one-based: number 1 reads row 0 and 3 reads
		/// row 2. Above 3 it returns null, and 0 or less throws.
		/// </summary>
		public string[] GetJJC123Name(int number)
		{
			if (number > 3)
				return null;
			return new string[] { mJJC123[number - 1, 0], mJJC123[number - 1, 1] };
		}
		/// <summary>
		/// Uses number as a zero-based row, like GetJJCNumberName and unlike the one-based
		/// GetJJC123Name.
		/// </summary>
		public string[] GetJJC321Name(int number)
		{
			if (number > 3)
				return null;
			return new string[] { mJJC321[number, 0], mJJC321[number, 1] };
		}
		/// <summary>
		/// Maps grades 1 to 4 to white, green, blue and purple; any other value, including 5, falls
		/// back to white. It returns the stored field itself, so writing into the result changes
		/// the shared pair.
		/// </summary>
		public string[] GetMonsterPingJieIconName(int pingjie)
		{
			switch ((int)pingjie)
			{
				case 1:
					return mPingJieWhiteIconName;
				case 2:
					return mPingJieGreenIconName;
				case 3:
					return mPingJieBlueIconName;
				case 4:
					return mPingJiePurpleIconName;
				default:
					return mPingJieWhiteIconName;
			}
		}
		/// <summary>
		/// Same mapping as GetMonsterPingJieIconName, plus 5 for gold; unlisted values, including
		/// 0, give white. The returned array is the shared field, not a copy.
		/// </summary>
		public string[] GetPingJieIconName(uint jieduan)
		{
			switch (jieduan)
			{
				case 1:
					return mPingJieWhiteIconName;
				case 2:
					return mPingJieGreenIconName;
				case 3:
					return mPingJieBlueIconName;
				case 4:
					return mPingJiePurpleIconName;
				case 5:
					return mPingJieGoldIconName;
				default:
					return mPingJieWhiteIconName;
			}
		}
		/// <summary>
		/// Picks the equipment grade pairs by NetProto.PinZhi; values other than the five listed
		/// fall back to white, and the shared field is returned.
		/// </summary>
		public string[] GetZBPingJieIconName(NetProto.PinZhi pingjie)
		{
			switch (pingjie)
			{
				case NetProto.PinZhi.White:
					return mZB_PingJieWhiteIconName;
				case NetProto.PinZhi.Green:
					return mZB_PingJieGreenIconName;
				case NetProto.PinZhi.Blue:
					return mZB_PingJieBlueIconName;
				case NetProto.PinZhi.Purple:
					return mZB_PingJiePurpleIconName;
				case NetProto.PinZhi.Golden:
					return mZB_PingJieGoldIconName;
				default:
					return mZB_PingJieWhiteIconName;
			}
		}
		/// <summary>
		/// Types 1, 2 and 3 select the GongJi, FangYu and FuZhu pairs; every other value also gets
		/// the GongJi pair.
		/// </summary>
		public string[] GetWuJiangTypeIconName(uint type)
		{
			switch (type)
			{
				case 1:
					return mAtkGongJiIconName;
				case 2:
					return mAtkFangYuIconName;
				case 3:
					return mAtkFuZhuIconName;
				default:
					return mAtkGongJiIconName;
			}
		}
		/// <summary>
		/// Types 1 to 3 select the JiaoLian, YiSheng and ChuShi pairs. Other values get a fresh
		/// pair of empty strings rather than null, so callers can index the result without a null
		/// check.
		/// </summary>
		public string[] GetWuJiangSubTypeIconName(uint type)
		{
			switch (type)
			{
				case 1:
					return mJiaoLianIconName;
				case 2:
					return mYiShengIconName;
				case 3:
					return mChuShiIconName;
				default:
					return new string[] { "", "" };
			}
		}

		/// <summary>
		/// Converts the job enum to a row by subtracting 1, so job value 1 reads row 0 and value 4
		/// reads row 3; a value outside 1 to 4 throws.
		/// </summary>
		public string[] GetWuJiangJobIcon(PublicEnum.HeroJob job)
		{
			return new string[] { mHeroJobIcon[((int)job - 1), 0], mHeroJobIcon[((int)job - 1), 1] };
		}

		/// <summary>
		/// Must equal the number of values the constructor consumes, which comes to 89 when every
		/// single pair and every table row is counted. It sizes propList and also caps the read
		/// loop.
		/// </summary>
		static int mCount = 89;
	}
}
