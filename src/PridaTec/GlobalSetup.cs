/*
 * Loads a settings file that has one value per line into a single shared object of game-wide
 * values. The constructor opens GameData/GlobalSetup_CH.txt and keeps the second tab-separated
 * column of every line in a queue. It then fills fields by dequeuing in a fixed order, so a line's
 * position in the file, not any key, decides which field it sets. The pioneer setups and the three
 * auto-skill values are not in the file; RegionChanged overwrites them from the battle setup of a
 * region. GetHsOpen exposes three lists built by splitting five underscore-separated lines column
 * by column.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PridaTec
{
	public class GlobalSetup : Singleton<GlobalSetup>
	{
		//-----------------------------[从GlobalSetup_CH读取]-----------------------------
		public bool			mGuideActive;												//是否新手引导， "true" 表示启用新手引导，"false" 表示不启用
		public bool			mNewUserFBActive;											//是否新手开启主城去显示一个入场动画
		public List< int >	mJiaoXueWJ							= new List< int >();	//教学完结姿势
		public string		mJiaoXueWJEx						= "";					//教学完结姿势
		public int			mInitResID							= 1;					//初始资源（和Datatable.txt保持统一）
		public int			mJingLiCostumLimit 					= 200;					//初始精力消耗
		public uint			revertOneVpTime 					= 1;					//精力回复时间
		public uint			MainFBFailCostVP					= 1;					//主线副本扣除VP值
		public uint			MainPlayerMaxVp						= 10000;				//角色VP值最大值
		public float		MaxWaitDisconnectNetWork			= 10f;					//重连最大等待时间
		public float		dailyRestTimeNotZero				= 0;					//登录奖励放置时间，默认小时
		public float		camera_Zoom;												//相机的远近
		public float		camera_smooth_Zoom;											//相机拉伸速度		
		public float		camera_Pitch;												//相机下角度
		public float		mul_smooth_Pitch;											//相机旋转速度		
		public float		camera_Yaw;													//相机水平角度
		public float		camera_LookAtOffset;										//相机ZOffset
		public Vector3		mDaTingPosition						= Vector3.zero;			//主角在玩法场景中的相对位置
		public Vector3		mDaTingRotation						= Vector3.zero;			//主角在玩法场景中的相对Y轴偏移
		public float		mDaTingYaw;													//主角在玩法场景中的相机的Yaw
		public float		mDaTingNearPosZ						= -1000;				//主角在玩法场景中相机离主角的最近距离
		public float		mDaTingFarPosZ						= 1000;					//主角在玩法场景中相机离主角的最远距离
		public uint 		mMainPlayerChangeNameCostRMB		= 100;					//主角角色改名价格
        /// <summary>
        /// Not read from the settings file; keeps this default until RegionChanged finds a config
        /// for the current region and replaces it.
        /// </summary>
        public PioneerProperties pioneerSetup                   = new PioneerProperties();
        public PioneerProperties pioneerAlertSetup              = new PioneerProperties();
		/// <summary>
		/// This and the next two values start at zero, and within this class only RegionChanged
		/// assigns them.
		/// </summary>
		public float		normalSkillAutoAngle;										//普通技能自动角度
		public float		normalSkillAutoDistance;									//普通技能自动距离
		public float		mingJiangSkillAutoAngle;									//名将技能自动角度
		public float		m10SaoDangOpenLevel					= 1;					//VIP开启10倍扫荡需要VIP等级
        
		public int			mEmBattleBackupSlotGuanKaLimit		= 1010;                 //阵容备用栏位关卡限制
		public int			mOpenDailyTaskGuanKaLimit			= 1001;                 //开启每日任务普通关卡限制
        
        public int          mShenMiModuleLevelLimit             = 15;                   //开启神秘规则模块等级限制
		public int			mOpenShenMiModuleGuanKaLimit		= 1001;					//开启神秘规则模块普通副本关卡限制
		public int			mLockMainPlayerLevel				= 0;					//精锐副本通关一次获得的主角等级提升武魂进度
        
		public string		mLoginStateBackMusic				= "";                   //登录场景背景音乐
        
		public string		mDaTingEffect						= "0";					//大厅背景特效资源数据表ID

		public uint			mNormalCostEnery;											//关卡行动力消耗
		public uint			mHardCostEnery;												//关卡行动力消耗
		public uint			mTeamRelicDailyCount;										//组队次数
		public float		EquipmentUpgradeRatio;										//锻造单次经验获得百分比
		public int			mZDFBInviteTime;											//组队副本邀请超时时间
		public int			mMaxHuoYueValue;											//每天最大获得活跃度
		public int			mXilianCost;												//洗练军师方案消耗的魔晶
		public int			mXilian;													//洗练军师方案
		public string		mXilianID;													//洗练军师方案编号
		public int			mXilianXishu;												//洗练军师方案系数
		public int			mAutoFightPassedGuanKa;										//无限星可免费自动扫荡的普通副本
		public int			MailSave;													//邮件保存数量
		public int			IsDeleMail;													//删除联系人的时候是否删除所有跟联系人联系的邮件
		public int			DaLiangJinBi;
		public int			mDefaultTXKuangID;											//默认头像框，如果是0的话根据性别选择
		public int			mCreatRoleMailKuID;											//创角请求头像时使用头像框
		public int			mKengWeiJinJieLimit;										//坑位需要进阶到多少阶才可以开启
		public int			facebook;													//是否显示facebook按钮

		/// <summary>
		/// 各模块开放
		/// </summary>
		public List<int> HsOpenGK = new List<int>();
		/// <summary>
		/// HsOpenGK, HsOpenL and HsOpenD each receive exactly five entries, one per line of the
		/// form a_b_c. Index i of all three lists comes from the same line: the first part goes to
		/// HsOpenGK, the second to HsOpenL and the third to HsOpenD.
		/// </summary>
		public List<int> HsOpenL = new List<int>();
		public List<int> HsOpenD = new List<int>();
        
		/// <summary>
		/// 装备开放等级
		/// </summary>
		public int[] mEquipmentOpenLevel = new int[6];
        
		/// <summary>
		/// 初始道具
		/// </summary>
		public List<string[]> mInitGoods = new List<string[]>();
        
		/// <summary>
		/// 跳过引导
		/// </summary>
		public float		mTiaoGuoYingDao_WaitTimeBeginTouch	= 15;					//等待显示跳过引导时间
		public int			mTiaoGuoYingDao_TouchScreenCount	= 0;					//显示跳过引导次数


		public int mTequanka = 1;

        /// <summary>
        /// Looks up the battle setup registered under the region's numeric value and copies its
        /// pioneer setups and auto-skill angle and distance. When the lookup returns null, every
        /// field keeps its previous value, so switching to a region without a config leaves the
        /// last region's values in place.
        /// </summary>
        public void RegionChanged(PublicEnum.ERegionType curType)
        {
            BattleSetupCfg cfg = BattleSetupCfgMgr.GetSingleton().GetSetupCfg((uint)curType);
            if (cfg != null)
            {
                pioneerSetup = cfg.pioneerSetup;
                pioneerAlertSetup = cfg.pioneerAlertSetup;
                normalSkillAutoAngle = cfg.normalSkillAutoAngle;
                normalSkillAutoDistance = cfg.normalSkillAutoDistance;
                mingJiangSkillAutoAngle = cfg.mingJiangSkillAutoAngle;
            }
        }

		/// <summary>
		/// All loading happens here and is purely positional. Adding, removing or moving a line in
		/// GlobalSetup_CH.txt needs a matching Dequeue at the same place below; otherwise every
		/// later field reads its neighbour's value or a conversion throws.
		/// </summary>
		public GlobalSetup()
		{
			Stream stream				= ResourceControl.ResourceManager.Open( "GameData/GlobalSetup_CH.txt" );
			StreamReader	srRead		= new StreamReader( stream, System.Text.Encoding.UTF8 );  
			string strRead;
			Queue< string >	globalSetupQueue = new Queue<string>();
        
			while ( ( strRead = srRead.ReadLine() ) != null )
			{
				// Only column 1 is kept and column 0 is skipped. RemoveEmptyEntries folds repeated
				// tabs, so a line with fewer than two non-empty columns, including a blank line,
				// makes tempContent[1] throw and stops loading.
				string [] tempContent = strRead.Split( new char[]{'\t'}, System.StringSplitOptions.RemoveEmptyEntries );
				globalSetupQueue.Enqueue( tempContent[1] );
			}

			// The whole file is now in the queue, so the parsing below works only on memory.
			srRead.Close();
            srRead.Dispose();
            srRead = null;
			stream.Close();
            stream.Dispose();
            stream = null;

			// Any non-zero integer enables the flag, e.g. "2" gives true and "0" gives false;
			// non-numeric text throws FormatException.
			mGuideActive						= 0 == System.Convert.ToInt32( globalSetupQueue.Dequeue() ) ? false : true;//是否新手引导
			mNewUserFBActive					= 0 == System.Convert.ToInt32( globalSetupQueue.Dequeue() ) ? false : true;//是否新手开启主城去显示一个入场动画

			// Pipe-separated integers, e.g. "3|5|7" appends 3, 5 and 7 to mJiaoXueWJ; an empty
			// segment such as in "3||7" makes Convert.ToInt32 throw.
			string[] temp = globalSetupQueue.Dequeue().Split(new char[]{'|'});
			for ( int i = 0; i < temp.Length; i++ )
			{
				mJiaoXueWJ.Add( System.Convert.ToInt32( temp[i] ) );
			}

			mJiaoXueWJEx						= globalSetupQueue.Dequeue();			//初始勇者指令
			mInitResID						    = System.Convert.ToInt32( globalSetupQueue.Dequeue() );								//初始资源配套（和Datatable.txt中的初始ID配合使用）
			mJingLiCostumLimit					= System.Convert.ToInt32( globalSetupQueue.Dequeue() );				//初始精力消耗
			// The VP values are unsigned, so a negative entry makes Convert.ToUInt32 throw
			// OverflowException.
			revertOneVpTime					    = System.Convert.ToUInt32( globalSetupQueue.Dequeue() );					//精力回复时间
			MainFBFailCostVP 					= System.Convert.ToUInt32( globalSetupQueue.Dequeue() );					//主线副本扣除VP值
			MainPlayerMaxVp						= System.Convert.ToUInt32( globalSetupQueue.Dequeue() );					//角色VP值最大值
			// These two lines are consumed without being stored; they must stay in the file so the
			// following fields keep their positions.
			globalSetupQueue.Dequeue();
			globalSetupQueue.Dequeue();
			MaxWaitDisconnectNetWork			= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//重连最大等待时间
			dailyRestTimeNotZero				= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//登录奖励放置时间，默认小时
			camera_Zoom							= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//相机的远近
			camera_smooth_Zoom					= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//相机拉伸速度		
			camera_Pitch						= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//相机下角度
			mul_smooth_Pitch					= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//相机旋转速度		
			camera_Yaw							= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//相机水平角度
			camera_LookAtOffset					= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//相机ZOffset
			// One line holds three space-separated numbers, e.g. "0 1.5 -2" sets the position to
			// (0, 1.5, -2). Components can be assigned one by one because mDaTingPosition is a
			// field, not a property. Fewer than three parts throws.
			temp								= globalSetupQueue.Dequeue().Split( new char[]{ ' ' } );					//主角在玩法场景中的相对位置
			mDaTingPosition.x					= System.Convert.ToSingle( temp[0] );										//主角在玩法场景中的相对位置
			mDaTingPosition.y					= System.Convert.ToSingle( temp[1] );										//主角在玩法场景中的相对位置
			mDaTingPosition.z					= System.Convert.ToSingle( temp[2] );										//主角在玩法场景中的相对位置
			temp 								= globalSetupQueue.Dequeue().Split( new char[]{ ' ' } );					//主角在玩法场景中的相对Y轴偏移
			mDaTingRotation.x					= System.Convert.ToSingle( temp[0] );										//主角在玩法场景中的相对Y轴偏移
			mDaTingRotation.y					= System.Convert.ToSingle( temp[1] );										//主角在玩法场景中的相对Y轴偏移
			mDaTingRotation.z					= System.Convert.ToSingle( temp[2] );										//主角在玩法场景中的相对Y轴偏移
			mDaTingYaw							= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//主角在玩法场景中的相机的Yaw
			mDaTingNearPosZ						= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//主角在玩法场景中的相机离主角的最近距离
			mDaTingFarPosZ						= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//主角在玩法场景中的相机离主角的最远距离
			mMainPlayerChangeNameCostRMB		= System.Convert.ToUInt32( globalSetupQueue.Dequeue() );					//主角角色改名价格
			m10SaoDangOpenLevel					= System.Convert.ToSingle( globalSetupQueue.Dequeue() );					//VIP开启10倍扫荡需要VIP等级
			mEmBattleBackupSlotGuanKaLimit  	= System.Convert.ToInt32( globalSetupQueue.Dequeue() );						//阵容备用栏位关卡限制
			mOpenDailyTaskGuanKaLimit			= System.Convert.ToInt32( globalSetupQueue.Dequeue() );						//开启每日任务普通关卡限制
            
			mShenMiModuleLevelLimit				= System.Convert.ToInt32( globalSetupQueue.Dequeue() );;                    //神秘规则等级限制
			mOpenShenMiModuleGuanKaLimit		= System.Convert.ToInt32( globalSetupQueue.Dequeue() );						//开启神秘规则模块普通副本关卡限制
			mLockMainPlayerLevel				= System.Convert.ToInt32( globalSetupQueue.Dequeue() );						//锁数据测试
            
			mLoginStateBackMusic				= globalSetupQueue.Dequeue();				//登录背景音乐
			// The file value is still dequeued so later fields stay aligned, but the next line
			// replaces it, so mDaTingEffect always ends as "0" after construction.
			mDaTingEffect						= globalSetupQueue.Dequeue();				//主城场景特效资源数据表ID//临时屏蔽上线
			mDaTingEffect						= "0";										//强制为0
			mNormalCostEnery					= System.Convert.ToUInt32( globalSetupQueue.Dequeue() );                    //关卡行动力消耗
			mHardCostEnery				= System.Convert.ToUInt32( globalSetupQueue.Dequeue() );                    //关卡行动力消耗
			mTeamRelicDailyCount				= System.Convert.ToUInt32( globalSetupQueue.Dequeue() );                    //组队次数
			EquipmentUpgradeRatio				= (float)System.Convert.ToDouble( globalSetupQueue.Dequeue() );             //锻造单次经验获得百分比
			mZDFBInviteTime						= System.Convert.ToInt32( globalSetupQueue.Dequeue() );                     //组队副本邀请超时时间
			mMaxHuoYueValue						= System.Convert.ToInt32( globalSetupQueue.Dequeue() );                     //每天最大获得活跃度
			mXilianCost                      	= System.Convert.ToInt32( globalSetupQueue.Dequeue() );                     //洗练军师方案消耗的魔晶
			mXilian                          	= System.Convert.ToInt32( globalSetupQueue.Dequeue() );                     //洗练军师方案
			mXilianID                        	= globalSetupQueue.Dequeue();                                               //洗练军师方案编号
			mXilianXishu                     	= System.Convert.ToInt32( globalSetupQueue.Dequeue() );                     //洗练军师方案系数                

			// Five consecutive lines, each needing at least three underscore-separated parts;
			// fewer parts make the int.Parse calls below throw IndexOutOfRangeException.
			string[] hsOpen1 = globalSetupQueue.Dequeue().Split( new char[] { '_' } );	//熔炼副本等级
			string[] hsOpen2 = globalSetupQueue.Dequeue().Split( new char[] { '_' } );	//熔炼副本等级               
			string[] hsOpen3 = globalSetupQueue.Dequeue().Split( new char[] { '_' } );	//熔炼副本等级
			string[] hsOpen4 = globalSetupQueue.Dequeue().Split( new char[] { '_' } );	//熔炼副本等级
			string[] hsOpen5 = globalSetupQueue.Dequeue().Split( new char[] { '_' } );	//熔炼副本等级
       
			// Transposes the five lines into column lists: if the first line is "1010_20_3", then
			// HsOpenGK[0] is 1010, HsOpenL[0] is 20 and HsOpenD[0] is 3.
			HsOpenGK.Add( int.Parse( hsOpen1[0] ) );
			HsOpenGK.Add( int.Parse( hsOpen2[0] ) );
			HsOpenGK.Add( int.Parse( hsOpen3[0] ) );
			HsOpenGK.Add( int.Parse( hsOpen4[0] ) );
			HsOpenGK.Add( int.Parse( hsOpen5[0] ) );

			HsOpenL.Add( int.Parse( hsOpen1[1] ) );
			HsOpenL.Add( int.Parse( hsOpen2[1] ) );
			HsOpenL.Add( int.Parse( hsOpen3[1] ) );
			HsOpenL.Add( int.Parse( hsOpen4[1] ) );
			HsOpenL.Add( int.Parse( hsOpen5[1] ) );

			HsOpenD.Add( int.Parse( hsOpen1[2] ) );
			HsOpenD.Add( int.Parse( hsOpen2[2] ) );
			HsOpenD.Add( int.Parse( hsOpen3[2] ) );
			HsOpenD.Add( int.Parse( hsOpen4[2] ) );
			HsOpenD.Add( int.Parse( hsOpen5[2] ) );

			// Fills mEquipmentOpenLevel from index 0. Fewer than six parts leave the remaining
			// slots at 0; more than six throw IndexOutOfRangeException at the seventh.
			string[] eqLevel = globalSetupQueue.Dequeue().Split( new char[] { '_' } );

			for ( int i = 0; i < eqLevel.Length; i++ )
			{
				mEquipmentOpenLevel[i] = int.Parse( eqLevel[i] );
			}
			mAutoFightPassedGuanKa          = System.Convert.ToInt32( globalSetupQueue.Dequeue() );     //无限星可免费自动扫荡的普通副本
			MailSave = System.Convert.ToInt32( globalSetupQueue.Dequeue() );                            //邮件保存数量
			IsDeleMail = System.Convert.ToInt32( globalSetupQueue.Dequeue() );                          //删除联系人的时候是否删除所有跟联系人联系的邮件

			DaLiangJinBi = System.Convert.ToInt32( globalSetupQueue.Dequeue() );
			mDefaultTXKuangID	= System.Convert.ToInt32( globalSetupQueue.Dequeue() );		//默认头像框，如果是0的话根据性别选择
			mCreatRoleMailKuID	= System.Convert.ToInt32( globalSetupQueue.Dequeue() );		//创角请求头像时使用头像框
			// The count is read before the wait time, the reverse of their declaration order, and
			// the file must follow this order.
			mTiaoGuoYingDao_TouchScreenCount = System.Convert.ToInt32( globalSetupQueue.Dequeue() );
			mTiaoGuoYingDao_WaitTimeBeginTouch = System.Convert.ToSingle( globalSetupQueue.Dequeue() );
			mKengWeiJinJieLimit = System.Convert.ToInt32( globalSetupQueue.Dequeue() ); //坑位需要进阶到多少阶才可以开启

             // Pipe-separated groups, each split on '_' and stored as unparsed strings, e.g.
             // "101_5|202_1" adds {"101","5"} and {"202","1"}.
             string[] mInit = globalSetupQueue.Dequeue().Split(new char[] { '|' });

             foreach (string item in mInit)
             {
                 string[] strs = item.Split(new char[] { '_' });
                 mInitGoods.Add(strs);
             }

             mTequanka = System.Convert.ToInt32(globalSetupQueue.Dequeue()); 
             facebook = System.Convert.ToInt32(globalSetupQueue.Dequeue()); //是否显示facebook按钮

             // Extra lines after the last expected value are only reported in the log. Too few
             // lines make Dequeue throw InvalidOperationException earlier instead.
             if (globalSetupQueue.Count > 0)
                 Debug.LogError("Error GlobalSetup_CH.txt");
		}

        /// <summary>
        /// Maps 1, 2 and 3 to the first-, second- and third-part lists; any other type returns
        /// null, so callers must check. The live field is returned, so a caller's changes affect
        /// the shared object.
        /// </summary>
        public List<int> GetHsOpen(int type)
        {
            switch (type)
            {
                case 1:
                    return HsOpenGK;
                case 2:
                    return HsOpenL;
                case 3:
                    return HsOpenD;
                default:
                    return null;
            }
        }
	};


}
