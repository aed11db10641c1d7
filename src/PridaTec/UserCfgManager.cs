/*
 * Holds the player's local settings in a single instance. Init fills the fields from a text file
 * in the user persistent data path, one value per line in a fixed order. Each setter that changes
 * a value calls save, which rewrites the whole file in that same order. Lines missing at the end
 * of the file leave their defaults, and mNoCfg tells callers whether a file existed. Init must run
 * before the getters return saved values.
 */
using System;
using System.IO;

using ResourceControl;
using UnityEngine;
using NetProto;

namespace PridaTec
{
	internal class UserCfgManager : Singleton<UserCfgManager>
	{
		/// <summary>
		/// This name is resolved against the persistent data path when loading, and save passes the
		/// same name to ResourceManager.CreateText.
		/// </summary>
		private string	mCfgName					= "user.txt";
		private bool mTouchMoveMode = false;//true 为 触屏方式, false 为 摇杆方式
		private bool mNoPromptMJManualCast = false;//true不提示手动出牌,
		private string	mAcountName					= "";
		/// <summary>
		/// Neither Init nor save reads or writes this field, so its value lasts only for the
		/// session.
		/// </summary>
		public bool		mArenaInputSetting			= false;		// 竞技场设置;
		private string	mLastLoginServerId			= "";
		private bool	mMusicMuted					= false;
		private bool	mSoundEffectMuted			= false;
		private float	mVolume						= 1.0f;
		/// <summary>
		/// Graphics level. Values loaded from the file that fall outside 1 to 4 are replaced by 3.
		/// </summary>
		private int		mHuaZhi						= 3;
        private bool    mHiddenRec                  = false;//隐藏看视频战斗
		private bool	mIgnorePerformanceNotice	= false;
		private STRINGTABLE_LANGUAGE cfgLanguage		= STRINGTABLE_LANGUAGE.TraditionalChinese;
		private bool	mAcceptUserAgreement		= false;
		private bool	mHiddenRemote				= false;
		private string  mShopRefreshTime            = "";
		private string  mUnionShopRefreshTime       = "";
		private string  mBattleShopRefreshTime      = "";
		private bool    mShadow = true;
		private bool    mIgnoreUntouchableSaoDangNotice = false;
		private bool	mIgnoreRecNotice			= false;
		/// <summary>
		/// Public fields here can be assigned directly, which skips save. The ShowEnemyEdge,
		/// YYRoomName and CallCardQiYuanTiShi properties save on change.
		/// </summary>
		public bool mIsShowEnemyEdge = false;
		/// <summary>
		/// This stays true when no settings file was found at load time.
		/// </summary>
		public bool     mNoCfg						= true;
		public string   mYYRoomName                 = "";
		public bool		mCallCardQiYuanTiShi		= true;
		
		public void Init()
		{
			try {
				// Non-Android platforms start at level 3, but a saved level read below still
				// replaces it.
				if( Application.platform != RuntimePlatform.Android )// 非 Android 平台 使用默认画质
				{
					mHuaZhi = 3;
				}
				cfgLanguage = (STRINGTABLE_LANGUAGE)Enum.Parse(typeof(STRINGTABLE_LANGUAGE), CommonUtils.GetDefaultLanguageStr());

				string path = ResourceManager.GetUserPersistentDataPath(mCfgName);
				Debug.Log(path + "```````````````````");
				// The file is read strictly by position, one line per field. When ReadLine returns
				// null at end of file, that field and every later field keep their defaults.
				if (File.Exists(path))
				{
					mNoCfg = false;
					StreamReader reader = new StreamReader(path);
					string str = reader.ReadLine();
					if (str != null) mAcountName = str;
					str = reader.ReadLine();
					if (str != null) mTouchMoveMode = Convert.ToBoolean(str);
					str = reader.ReadLine();
					if (str != null) mNoPromptMJManualCast = Convert.ToBoolean(str);
					str = reader.ReadLine();
					if (str != null) mLastLoginServerId = str;
					str = reader.ReadLine();
					if (str != null) mVolume = Convert.ToSingle(str);
					str = reader.ReadLine();
					if (str != null) mMusicMuted = Convert.ToBoolean(str);
					str = reader.ReadLine();
					if (str != null) mSoundEffectMuted = Convert.ToBoolean(str);
					str = reader.ReadLine();
					if (str != null) 
					{
						mHuaZhi = Convert.ToInt32(str);
						// For example, a saved 0 or 5 is reset to 3.
						if(mHuaZhi < 1 || mHuaZhi > 4 ) mHuaZhi = 3;
					}
					str = reader.ReadLine();
					if (str != null) mIgnorePerformanceNotice = Convert.ToBoolean(str);
					str = reader.ReadLine();
					if (str != null) mHiddenRemote = Convert.ToBoolean(str);
					str = reader.ReadLine();
					if (str != null) mIgnoreUntouchableSaoDangNotice = Convert.ToBoolean(str);
					str = reader.ReadLine();
					// The language line holds the saved language, so after a reload
					// the file's value replaces the system default picked above.
					if (str != null) cfgLanguage = (STRINGTABLE_LANGUAGE)Enum.Parse(typeof (STRINGTABLE_LANGUAGE), str);
					str = reader.ReadLine();
					if (str != null) mIgnoreRecNotice = Convert.ToBoolean(str);
                    str = reader.ReadLine();
					if (str != null) mHiddenRec = Convert.ToBoolean(str);
					str = reader.ReadLine();
					// Only the exact text "1" restores true; any other text leaves the agreement
					// unaccepted.
					if (str != null && str == "1") mAcceptUserAgreement = true;
					str = reader.ReadLine();
					if (str != null) mShopRefreshTime = str;
					str = reader.ReadLine();
					if (str != null) mUnionShopRefreshTime = str;
					str = reader.ReadLine();
					if (str != null) mBattleShopRefreshTime = str;
					str = reader.ReadLine();
					if (str != null) mShadow = Convert.ToBoolean (str);
					str = reader.ReadLine();
					if (str != null) mIsShowEnemyEdge = Convert.ToBoolean (str);
					str = reader.ReadLine();
					if (str != null) mYYRoomName = str;
					str = reader.ReadLine();
					if (str != null) mCallCardQiYuanTiShi = Convert.ToBoolean (str);
					
					reader.Close();
				}
				else 
				{
					mNoCfg = true;
				}
			}
			catch (Exception ex)
			{
				Debug.LogWarning(ex.ToString());
			}
		}

		public bool isHiddenRec()
		{
			return mHiddenRec;
		}
		
		public string GetAcountName()
		{
			return mAcountName;
		}
		
		public void SetAcountName(string name)
		{
			if( mAcountName != name )
			{
				mAcountName = name;
				save();
			}
		}
		
		public string GetLastLoginServerId()
		{
			return mLastLoginServerId;
		}
		/// <summary>
		/// Unlike the other setters, this one saves even when the id is unchanged.
		/// </summary>
		public void SetLastLoginServerId(string serverId)
		{
			if (mLastLoginServerId != serverId)
			{
				mLastLoginServerId = serverId;
			}
			save();
		}

		public bool IsJoyStickMode()
		{
			return !mTouchMoveMode;
		}

		public void SetJoyStickMode( bool value )
		{
			// The value is stored inverted. SetJoyStickMode(true) stores mTouchMoveMode false, and
			// the file is saved only if that differs from the current value.
			if( mTouchMoveMode != !value )
			{
				mTouchMoveMode = !value;
				save();
			}
		}

		public bool PromptMJManualCast()
		{
			return !mNoPromptMJManualCast;
		}

		public void SetPromptMJManualCast( bool value )
		{
			// Also inverted: passing true stores mNoPromptMJManualCast as false.
			if( mNoPromptMJManualCast != !value )
			{
				mNoPromptMJManualCast = !value;
				save();
			}
		}

		public float Volume
		{
			set
			{
				// Every setter below follows this pattern and saves only when the value differs,
				// so assigning an unchanged value causes no file write.
				if (mVolume != value)
				{
					mVolume = value;
					save();
				}
			}
			get
			{
				return mVolume;
			}
		}
		
		public bool MusicMuted
		{
			set
			{
				if (mMusicMuted != value)
				{
					mMusicMuted = value;
					save();
				}
			}
			get
			{
				return mMusicMuted;
			}
		}
		
		public bool SoundEffectMuted
		{
			set
			{
				if (mSoundEffectMuted != value)
				{
					mSoundEffectMuted = value;
					save();
				}
			}
			get
			{
				return mSoundEffectMuted;
			}
		}
		
		public int HuaZhi
		{
			set
			{
				if (mHuaZhi != value)
				{
					mHuaZhi = value;
					// There is no range check here. A value of 0 is logged as an error but is
					// still stored and saved, and the next Init resets it to 3 because 0 is
					// outside 1 to 4.
					if(mHuaZhi == 0)
					{
						Debug.LogError("mHuaZhi == 0");
					}
					save();
				}
			}
			get
			{
				return mHuaZhi;
			}
		}

		public bool IgnorePerformanceNotice
		{
			set
			{
				if (mIgnorePerformanceNotice != value)
				{
					mIgnorePerformanceNotice = value;
					save();
				}
			}
			get
			{
				return mIgnorePerformanceNotice;
			}
		}

		public bool IgnoreUntouchableSaoDangNotice
		{
			set
			{
				if (mIgnoreUntouchableSaoDangNotice != value)
				{
					mIgnoreUntouchableSaoDangNotice = value;
					save();
				}
			}
			get
			{
				return mIgnoreUntouchableSaoDangNotice;
			}
		}

		public bool IgnoreRecNotice
		{
			set
			{
				if (mIgnoreRecNotice != value)
				{
					mIgnoreRecNotice = value;
					save();
				}
			}
			get
			{
				return mIgnoreRecNotice;
			}
		}
		public STRINGTABLE_LANGUAGE Language
		{
			set
			{
				if (cfgLanguage != value)
				{
					cfgLanguage = value;
					save();
				}
			}
			get
			{
				return cfgLanguage;
			}
		}

		public bool HiddenRemote
		{
			set
			{
				if (mHiddenRemote != value)
				{
					mHiddenRemote = value;
					save();
				}
			}
			get
			{
				return mHiddenRemote;
			}
		}

        public bool HiddenRec
        {
            set
            {
                if (mHiddenRec != value)
                {
                    mHiddenRec = value;
                    save();
                }
            }
            get
            {
                return mHiddenRec;
            }
        }
		
		public bool AcceptUserAgreement
		{
			set
			{
				if (mAcceptUserAgreement != value)
				{
					mAcceptUserAgreement = value;
					save();
				}
			}
			get
			{
				return mAcceptUserAgreement;
			}
		}

		public string ShopRefreshTime
		{
			set
			{
				if (mShopRefreshTime != value)
				{
					mShopRefreshTime = value;
					save();
				}
			}
			get
			{
				return mShopRefreshTime;
			}
		}
		public string UnionShopRefreshTime
		{
			set
			{
				if (mUnionShopRefreshTime != value)
				{
					mUnionShopRefreshTime = value;
					save();
				}
			}
			get
			{
				return mUnionShopRefreshTime;
			}
		}
		public string BattleShopRefreshTime
		{
			set
			{
				if (mBattleShopRefreshTime != value)
				{
					mBattleShopRefreshTime = value;
					save();
				}
			}
			get
			{
				return mBattleShopRefreshTime;
			}
		}
		public bool ShadowOpen
		{
			set
			{
				if (mShadow != value)
				{
					mShadow = value;
					save();
				}
			}
			get
			{
				return mShadow;
			}
		}

		public bool ShowEnemyEdge
		{
			get
			{
				return mIsShowEnemyEdge;
			}
			set
			{
				if( mIsShowEnemyEdge != value )
				{
					mIsShowEnemyEdge = value;
					save();
				}
			}
		}
		public string YYRoomName
		{
			set
			{
				if ( mYYRoomName != value)
				{
					mYYRoomName = value;
					save();
				}
			}
			get
			{
				return mYYRoomName;
			}
		}

		public bool CallCardQiYuanTiShi
		{
			set
			{
				if( mCallCardQiYuanTiShi != value)
				{
					mCallCardQiYuanTiShi = value;
					save();
				}
			}
			get
			{
				return mCallCardQiYuanTiShi;
			}
		}
		
		/// <summary>
		/// Every line is rewritten each time, so each save costs a full file write no matter which
		/// setting changed.
		/// </summary>
		private void save()
		{
			try 
			{
				FileStream uiStream;
				StreamWriter uiWriter;
				ResourceManager.CreateText(mCfgName, out uiStream, out uiWriter, 1);
				// This line order is the format Init reads. A new setting must go at the same
				// position in both methods, or every later field will load from the wrong line.
				uiWriter.WriteLine(mAcountName);
				uiWriter.WriteLine(Convert.ToString(mTouchMoveMode));
				uiWriter.WriteLine(Convert.ToString(mNoPromptMJManualCast));
				uiWriter.WriteLine(mLastLoginServerId);
				// Convert.ToString and Convert.ToSingle both use the current culture, so the float
				// round-trips as long as the culture is the same at save and load.
				uiWriter.WriteLine(Convert.ToString(mVolume));
				uiWriter.WriteLine(Convert.ToString(mMusicMuted));
				uiWriter.WriteLine(Convert.ToString(mSoundEffectMuted));
				uiWriter.WriteLine(Convert.ToString(mHuaZhi));
				uiWriter.WriteLine(Convert.ToString(mIgnorePerformanceNotice));
				uiWriter.WriteLine(Convert.ToString(mHiddenRemote));
				uiWriter.WriteLine(Convert.ToString(mIgnoreUntouchableSaoDangNotice));
				// The language is written as the enum name, which Init turns back into a value
				// with Enum.Parse.
				uiWriter.WriteLine(Convert.ToString(cfgLanguage));
				uiWriter.WriteLine(Convert.ToString(mIgnoreRecNotice));
				uiWriter.WriteLine(Convert.ToString(mHiddenRec));
				// Convert.ToSingle(bool) yields 1 or 0, which is written as "1" or "0". That text
				// is what Init compares against "1".
				uiWriter.WriteLine(Convert.ToSingle(mAcceptUserAgreement));
				uiWriter.WriteLine(Convert.ToString(mShopRefreshTime));
				uiWriter.WriteLine(Convert.ToString(mUnionShopRefreshTime));
				uiWriter.WriteLine(Convert.ToString(mBattleShopRefreshTime));
				uiWriter.WriteLine(Convert.ToString(mShadow));
				uiWriter.WriteLine(Convert.ToString (mIsShowEnemyEdge));
				uiWriter.WriteLine(Convert.ToString(mYYRoomName));
				uiWriter.WriteLine(Convert.ToString (mCallCardQiYuanTiShi));
				uiWriter.Close();
				uiWriter.Dispose();
				uiStream.Close();
				uiStream.Dispose();
			}
			catch (IOException ex)
			{
				// Only IOException is caught here; other exceptions reach the setter that called
				// save. The in-memory value has already changed even when the write fails.
				Debug.LogWarning(ex.ToString());
				CommonUtils.DiskFullOper();
			}
		}
	}
}
