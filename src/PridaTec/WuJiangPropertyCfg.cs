/*
 * Parses hero rows of GameData/HeroAttri.txt into WuJiangPropertyCfg objects and serves them by id
 * from a singleton manager. The constructor reads a fixed column order, expanding the skill lists
 * and an optional localization tail. The instance methods turn the job and quality fields into
 * sprite names, texture names, label colors and string-table text for the UI. The manager keeps
 * every hero in one dictionary and keeps those with ids below 1000 in a second.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using PublicEnum;
using UnityEngine;

namespace PridaTec
{
	public class WuJiangPropertyCfg
	{
		// ID.
		public uint uId;
		// 姓名.
		public string strName;
		// 性别.
		public HeroSex mSex;
		// 族别.
		public HeroRace mRace;
		// 定位描述.
		public string mDingWeiDesc;
		// 武将描述.
		public string mLifeDesc;
		// 职业.
		public HeroJob mJob;
		// 品质.
		public NetProto.PinZhi mPinZhi;
		// 攻击范围.
		public HeroAttackRange mAttackRange;

		// 吴将无技能攻击有效距离.
		public float mNoSkillCloseToRange;
		// 五行.
		public STAND_TYPE mStandType;

		// 武力.
		public float fManLi;
		// 武力成长.
		public float fManLiGrow;
		// 灵巫.
		public float fLingWu;
		// 灵巫成长.
		public float fLingWuGrow;
		// 坚韧.
		public float fJianRen;
		// 坚韧成长.
		public float fJianRenGrow;
		// 敏捷.
		public float fMinRui;
		// 敏捷成长.
		public float fMinRuiGrow;

		// 攻击速度.
		public float mAtkSpeed;
		// 奔跑速度.
		public float mRunSpeed;

		// 普通技能.
		public uint uNormalSkillIndex;
		// 战法A.
		public uint[] mSkillA = new uint[3];
		// 战法B.
		public uint[] mSkillB = new uint[3];
		// 明将.
		public uint[] mMingJiang = new uint[2];
		// 被动技能.
		public List<uint> mBeiDongs = new List<uint>();
		// 死亡技能.
		public uint mDeadSkill;
		// 死亡技能解锁条件技能.
		public uint mDeadSkillUnlockBySkill;

		// 资源文件名.
		public string strModel;
		// 缩放系数.
		public float mModelScale;
		// Y偏移量.
		public float mModelYOffset;

		// 偏头像.
		public string uBigHeadAtalsName;
		public string uBigHeadSpriteName;

		// 小头像.
		public string uSmallHeadAtalsName;
		public string uSmallHeadSpriteName;

		// 明将贴图.
		public string mMingJiangTex;
		public string mMingJiangLineTex;

		// 名将获取.
		public string mWuJiangGetVoice ;
		// 名将点击1.
		public string mWuJiangClickVoice ;
		// 名将普通攻击.
		public string mWuJiangFightNormalVoice;
		// 名将明将.
		public string mWuJiangMingJiangVoice;

		public string mWuJiangTextureSize;
		public string mWuJiangSound;

		public List<string> mIdleHanHuaStrs = new List <string>(); // 武将待机对话 

		public List<string> mAttackHanHuaStrs = new List<string> (); // 武将进入战斗对话

		public List<string> mNavigationHanHuaStrs = new List<string> (); // 武将脱战对话

		public WuJiangPropertyCfg(String[] items)
		{
			// Cell 0 is the "#" marker, so reading starts at 1. The manager splits on spaces as
			// well as tabs, so a space inside any text cell shifts every later column.
			int index = 1;

			uId = System.Convert.ToUInt32(items[index++]);
			strName = System.Convert.ToString(items[index++]);
			mSex = (HeroSex)System.Convert.ToInt32(items[index++]);
			mRace = (HeroRace)System.Convert.ToInt32(items[index++]);
			mDingWeiDesc = System.Convert.ToString(items[index++]);
			mLifeDesc = System.Convert.ToString(items[index++]);
			mJob = (HeroJob)System.Convert.ToInt32(items[index++]);
			mPinZhi = (NetProto.PinZhi)System.Convert.ToInt32(items[index++]);
			mAttackRange = (HeroAttackRange)System.Convert.ToInt32(items[index++]);
			mNoSkillCloseToRange = System.Convert.ToSingle(items[index++]);
			mStandType = (STAND_TYPE)System.Convert.ToInt32(items[index++]);

			fManLi = System.Convert.ToSingle(items[index++]);
			fManLiGrow = System.Convert.ToSingle(items[index++]);
			fLingWu = System.Convert.ToSingle(items[index++]);
			fLingWuGrow = System.Convert.ToSingle(items[index++]);
			fJianRen = System.Convert.ToSingle(items[index++]);
			fJianRenGrow = System.Convert.ToSingle(items[index++]);
			fMinRui = System.Convert.ToSingle(items[index++]);
			fMinRuiGrow = System.Convert.ToSingle(items[index++]);

			mAtkSpeed = System.Convert.ToSingle(items[index++]);
			mRunSpeed = System.Convert.ToSingle(items[index++]);

			uNormalSkillIndex = System.Convert.ToUInt32(items[index++]);
			// Skill A and skill B each take three consecutive cells, and the MingJiang array takes
			// two, in that order.
			for (int i = 0; i < 3; i++)
			{
				mSkillA[i] = System.Convert.ToUInt32(items[index++]);
			}
			for (int i = 0; i < 3; i++)
			{
				mSkillB[i] = System.Convert.ToUInt32(items[index++]);
			}
			for (int i = 0; i < 2; i++)
			{
				mMingJiang[i] = System.Convert.ToUInt32(items[index++]);
			}

			//	 被动技能.
			{
				var skillsStr = items[index++];
				// The literal "0" means no passive skills. Otherwise ids are joined by
				// underscores, so "3001_3002" adds 3001 and 3002.
				if (skillsStr != "0")
				{
					var skills = skillsStr.Split('_');
					foreach (string skillId in skills)
					{
						mBeiDongs.Add(System.Convert.ToUInt32(skillId));
					}
				}
			}

			// 死亡技能.
			{
				var deadSkillStr = items[index++];
				if ("0" != deadSkillStr)
				{
					var arrConfig = deadSkillStr.Split('_');
					// Only the skill_unlockSkill form with exactly two parts is read. "0" or any
					// other shape leaves both fields at 0.
					if (2 == arrConfig.Length)
					{
						mDeadSkill = System.Convert.ToUInt32(arrConfig[0]);
						mDeadSkillUnlockBySkill = System.Convert.ToUInt32(arrConfig[1]);
					}
				}

			}

			// 武将模型.
			strModel = System.Convert.ToString(items[index++]);
			mModelScale = System.Convert.ToSingle(items[index++]);
			mModelYOffset = System.Convert.ToSingle(items[index++]);

			// 头像图集名.
			uBigHeadAtalsName = System.Convert.ToString(items[index++]);
			// 头像精灵名
			uBigHeadSpriteName = System.Convert.ToString(items[index++]);
			// 小头像
			uSmallHeadAtalsName = System.Convert.ToString(items[index++]);
			uSmallHeadSpriteName = System.Convert.ToString(items[index++]);

			// 战法图片.
			mMingJiangTex = System.Convert.ToString(items[index++]);
			mMingJiangLineTex = System.Convert.ToString(items[index++]);

			// 名将获取.
			mWuJiangGetVoice = System.Convert.ToString(items[index++]);
			// 名将点击1.
			mWuJiangClickVoice = System.Convert.ToString(items[index++]);
			// 名将普通攻击.
			mWuJiangFightNormalVoice = System.Convert.ToString(items[index++]);
			// 名将明将.
			mWuJiangMingJiangVoice = System.Convert.ToString(items[index++]);
			// 明将武力.
			index++;
			// 明将灵巫.
			index++;
			// 明将坚韧.
			index++;
			// 明将敏捷.
			index++;

			// 大图尺寸
			mWuJiangTextureSize = items[index++];
			// 获取音效
			mWuJiangSound = items[index++];

			// Applies only while the game is running. When the fourth cell from the end is the
			// literal "|...|", the last three cells are string-table ids for the name, the
			// positioning description and the life description. Each nonzero id replaces its field
			// with text looked up under HeroAttri.txt.
			if( Application.isPlaying && items.Length - 4 > 0 && items[items.Length - 4] == "|...|")
			{
				uint[] uId = new uint[3];

				uId[0] = Convert.ToUInt32( items[items.Length - 3] );
				uId[1] = Convert.ToUInt32( items[items.Length - 2] );
				uId[2] = Convert.ToUInt32( items[items.Length - 1] );

				if(uId[0] != 0) strName = StrTable.getStr(uId[0], "HeroAttri.txt");
				if(uId[1] != 0) mDingWeiDesc = StrTable.getStr(uId[1], "HeroAttri.txt");
				if(uId[2] != 0) mLifeDesc = StrTable.getStr(uId[2], "HeroAttri.txt");
			}
	}

		/**
         *  武将基本信息转换为物品信息.
         */
		public void ConvertBaseInfoToAnyItemInfo(AnyItemInfo info)
		{
			// Fills the passed object in place. Icon must already hold at least two slots, which
			// receive the big-head atlas name and sprite name.
			info.mType = RewardLibrary.AnyItemType.WuJiang;
			info.mID = uId.ToString();
			info.mTipsName = strName;
			info.mPinZhi = mPinZhi;
			info.Icon[0] = uBigHeadAtalsName;
			info.Icon[1] = uBigHeadSpriteName;
		}

		public string GetHeroJob()
		{
			// Jobs outside the four listed cases fall back to the same sprite as HJ_Fang.
			switch (mJob)
			{
				case PublicEnum.HeroJob.HJ_Fang:
					return "TY_zhiyetubiao03";
				case PublicEnum.HeroJob.HJ_FU:
					return "TY_zhiyetubiao01";
				case PublicEnum.HeroJob.HJ_Gong:
					return "TY_zhiyetubiao04";
				case PublicEnum.HeroJob.HJ_Sang:
					return "TY_zhiyetubiao02";
				default:
					return "TY_zhiyetubiao03";
			}
		}

		public string GetJobName()
		{
			return CommonUtils.GetJobName(mJob);
		}

		public string GetJobDes()
		{
			return CommonUtils.GetJobDes(mJob);
		}

		public void SetDesSprite(GameObject go)
		{
			// go needs a UISprite on itself and a UILabel on a child found by "Name".
			var bg = go.transform.GetComponent<UISprite>();
			var lbl = CommonUtils.GetComponent<UILabel>(go, "Name");
			var name = "";
			var des = "";

			// Color components are written on a 0–255 scale and divided by 255 to give Unity's 0–1
			// range, so 242 becomes about 0.949. The string ids match those NewGetHeroDingWei uses
			// for the same jobs. Any job other than the first three, including HJ_Sang and
			// HJ_None, takes the last branch.
			if (mJob == HeroJob.HJ_Gong)
			{
				lbl.gradientTop = new Color(255, 201, 196, 255) / 255.0f;
				lbl.gradientBottom = new Color(242, 13, 12, 255) / 255.0f;
				name = "ZY_gong";
				des = StrTable.getStr(100055);
			}
			else if (mJob == HeroJob.HJ_Fang)
			{
				lbl.gradientTop = new Color(255, 254, 215, 255) / 255.0f;
				lbl.gradientBottom = new Color(180, 127, 15, 255) / 255.0f;
				name = "ZY_fang";
				des = StrTable.getStr(100056);
			}
			else if (mJob == HeroJob.HJ_FU)
			{
				lbl.gradientTop = new Color(204, 249, 184, 255) / 255.0f;
				lbl.gradientBottom = new Color(39, 199, 6, 255) / 255.0f;
				name = "ZY_fu";
				des = StrTable.getStr(100057);

			}
			else
			{
				lbl.gradientTop = new Color(241, 200, 250, 255) / 255.0f;
				lbl.gradientBottom = new Color(141, 11, 225, 255) / 255.0f;
				name = "ZY_ci";
				des = StrTable.getStr(100058);
			}

			// The sprite is set from "JiChuTuBiao3" and the chosen name, and the label shows the
			// job text picked above.
			CommonUtils.SetIcon(bg, "JiChuTuBiao3", name);
			lbl.text = des;
		}


		public string NewGetHeroPinzhiKuang()
		{
			// None and Green share "KP_di01". White and any unlisted quality get an empty string.
			switch (mPinZhi)
			{
				case NetProto.PinZhi.Blue:
					return "KP_di02";
				case NetProto.PinZhi.Golden:
					return "KP_di04";
				case NetProto.PinZhi.Green:
					return "KP_di01";
				case NetProto.PinZhi.None:
					return "KP_di01";
				case NetProto.PinZhi.Purple:
					return "KP_di03";
				case NetProto.PinZhi.White:
					return "";
				default:
					return "";
			}
		}

		public string NewGetHeroTexTure()
		{
            // The D2 format pads the id to at least two digits, so 7 gives "XKP_07" and 123 gives
            // "XKP_123". When the resource manager reports that the texture cannot be loaded,
            // "KP_linshi" is returned instead.
            string sName = string.Format("XKP_{0:D2}", uId);
            if (!ResourceControl.ResourceManager.GetSingleton().CanLoad(sName, typeof(Texture2D), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1))
            {
                return "KP_linshi";
            }
			return (string.Format("XKP_{0:D2}", uId));
		}


		public string NewGetHeroDingWei()
		{
			// HJ_None and any unlisted job both read string 100016.
			switch (mJob)
			{
				case HeroJob.HJ_FU:
					return StrTable.getStr(100057);
				case HeroJob.HJ_Fang:
					return StrTable.getStr(100056);
				case HeroJob.HJ_Gong:
					return StrTable.getStr(100055);
				case HeroJob.HJ_None:
					return StrTable.getStr(100016);
				case HeroJob.HJ_Sang:
					return StrTable.getStr(100058);
				default:
					return StrTable.getStr(100016);
			}
		}
		public string NewGetHeroPinZhi()
		{


			// Only the four listed qualities have a sprite. None, White and any other value return
			// an empty string.
			switch (mPinZhi)
			{
				case NetProto.PinZhi.Green:
					return "CYX_KPK_04";
				case NetProto.PinZhi.Blue:
					return "CYX_KPK_03";
				case NetProto.PinZhi.Purple:
					return "CYX_KPK_02";
				case NetProto.PinZhi.Golden:
					return "CYX_KPK_01";

				default:
					return "";
			}
		}
		public string NewGetHeroNormalTexTure()
		{
            // Uses the same padding and fallback as NewGetHeroTexTure with the "KP_" prefix, so 7
            // gives "KP_07".
            string sName = string.Format("KP_{0:D2}", uId);
            if (!ResourceControl.ResourceManager.GetSingleton().CanLoad(sName, typeof(Texture2D), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1))
            {
                return "KP_linshi";
            }
			return (string.Format("KP_{0:D2}", uId));
		}
	}

	public class WuJiangPropertyCfgMgr : Singleton<WuJiangPropertyCfgMgr>
	{
		Dictionary<uint, WuJiangPropertyCfg> propertyCfgList = new Dictionary<uint, WuJiangPropertyCfg>();
		/// <summary>
		/// Holds the heroes whose uId is below 1000, as the same objects stored in propertyCfgList.
		/// </summary>
		Dictionary<uint, WuJiangPropertyCfg> propertyCfgListMine = new Dictionary<uint, WuJiangPropertyCfg>();

		/// <summary>
		/// Returns the live dictionary, so changes a caller makes are seen by the manager.
		/// </summary>
		public Dictionary<uint, WuJiangPropertyCfg> WuJiangPropertyCfgListMine
		{
			get
			{
				return propertyCfgListMine;
			}
		}

        public Dictionary<uint, WuJiangPropertyCfg> WuJiangPropertyCfgList
		{
			get
			{
				return propertyCfgList;
			}
		}
		
		public WuJiangPropertyCfgMgr()
		{
			Stream file = ResourceControl.ResourceManager.Open("GameData/HeroAttri.txt");
			StreamReader sr = new StreamReader(file, Encoding.UTF8);

			string strLine = null;
			while ((strLine = sr.ReadLine()) != null)
			{
				// Rows are split on spaces and tabs with empty entries removed, and only rows
				// whose first cell is "#" are parsed.
				String[] strSplits = strLine.Split( new Char[]{' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries );
				if (strSplits.Length != 0 && "#" == strSplits[0])
				{
					WuJiangPropertyCfg _Config = new WuJiangPropertyCfg(strSplits);
					// Indexer assignment lets a later row with the same uId replace the earlier
					// one in each dictionary it belongs to.
					propertyCfgList[_Config.uId] = _Config;
					if (_Config.uId < 1000)
						propertyCfgListMine[_Config.uId] = _Config;
				}
			}

			sr.Close();
			sr.Dispose();
			file.Close();
			file.Dispose();
		}

		public WuJiangPropertyCfg GetPropertyCfg(uint index)
		{
			WuJiangPropertyCfg retValue;
			// Returns null for an unknown id instead of throwing.
			if (propertyCfgList.TryGetValue(index, out retValue))
			{
				return retValue;
			}
			return null;
		}

		public WuJiangPropertyCfg GetPropertyCfgMine(uint index)
		{
			WuJiangPropertyCfg retValue;
			// Returns null for ids of 1000 or more as well as for unknown ones.
			if (propertyCfgListMine.TryGetValue(index, out retValue))
			{
				return retValue;
			}
			return null;
		}
	}
}
