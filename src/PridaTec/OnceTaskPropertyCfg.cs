/*
 * Loads GameData/OnceTaskConfig.txt into a dictionary of one-off task settings keyed by task id.
 * Lines whose first space/tab token is "#" become OnceTaskPropertyCfg records read by position,
 * including four reward slots of type, name and count. While the application is playing, an
 * optional trailing "|...|" block swaps in the task name and description from StrTable. Repeated
 * ids overwrite earlier rows. GetPropertyCfg finds one task by id, and GetPropertyCfgByType scans
 * every loaded task for a type.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PridaTec
{
	public class OnceTaskPropertyCfg
	{
		public UInt32	mTaskID;							//物品id
		public string	mTaskName;							//任务名称
		public string	mTaskIconAtlasName;				    //任务图标集
		public string	mTaskIconSpriteName;				//任务图标
		public string	mTaskDescr;						    //任务本文
		public UInt32	mLevelLimit;						//最低等级
		public UInt32	mGuanKaLimit;						//最低关卡
		public UInt32	mPreTaskID;						    //前置任务
		public UInt32	mTaskType;						    //任务类型
		public UInt32	mTaskTypeCustomParam;				//任务类型参数		
		public UInt32	mRewardMainPlayerExp;				//物品获取的玩家经验
        
        /// <summary>
        /// These three arrays run in parallel: index i of each describes the same reward slot.
        /// </summary>
        public UInt32[] mOriginGoodsType = new UInt32[4];
        public string[] mOriginGoodsName = new string[4];
        public UInt32[] mOriginGoodsCount = new UInt32[4];

		public bool mLastTask;
        
		/// <summary>
		/// Reads items[1] through items[24]: eleven scalar fields, twelve reward tokens and the
		/// last-task flag; a shorter row throws IndexOutOfRangeException.
		/// </summary>
		public OnceTaskPropertyCfg( String[] items )
		{
			int curDataTableID = 1;
			mTaskID 			= System.Convert.ToUInt32( items[curDataTableID++] );
			mTaskName 			= items[curDataTableID++];
			mTaskIconAtlasName	= items[curDataTableID++];
			mTaskIconSpriteName	= items[curDataTableID++];
			mTaskDescr			= items[curDataTableID++];
			mLevelLimit		    = System.Convert.ToUInt32( items[curDataTableID++] );
			mGuanKaLimit	    = System.Convert.ToUInt32( items[curDataTableID++] );
			mPreTaskID			= System.Convert.ToUInt32( items[curDataTableID++] );
			mTaskType			= System.Convert.ToUInt32( items[curDataTableID++] );
			mTaskTypeCustomParam= System.Convert.ToUInt32( items[curDataTableID++] );
			mRewardMainPlayerExp= System.Convert.ToUInt32( items[curDataTableID++] );
            
            // Slots are read as interleaved triples, e.g. tokens "3 itemA 100" give slot 0 type 3,
            // name "itemA" and count 100; all four triples must be present.
            for( int index = 0; index < 4; ++index )
            {
                mOriginGoodsType[index] = System.Convert.ToUInt32( items[curDataTableID++] );
                mOriginGoodsName[index] = System.Convert.ToString( items[curDataTableID++] );
                mOriginGoodsCount[index] = System.Convert.ToUInt32( items[curDataTableID++] );
            }
            
			// Only the value 1 marks the last task; any other integer gives false.
			mLastTask = ( 1 == System.Convert.ToInt32( items[curDataTableID++] ) );

            if( UnityEngine.Application.isPlaying == true )
            {
                // The marker must be third from the end, followed by the ids for mTaskName and
                // mTaskDescr; an id of 0 keeps the table text.
                if( items.Length - 3 > 0 && items[items.Length - 3] == "|...|" )
                {
                    UInt32[] nTaskID = new UInt32[2];
                    nTaskID[0] = System.Convert.ToUInt32( items[items.Length - 2] );
                    nTaskID[1] = System.Convert.ToUInt32( items[items.Length - 1] );
                    
                    if( nTaskID[0] != 0 )
                        mTaskName   = StrTable.getStr( nTaskID[0], "OnceTaskConfig.txt");
                    
                    if( nTaskID[1] != 0 )
                        mTaskDescr  = StrTable.getStr( nTaskID[1], "OnceTaskConfig.txt");
                }
            }
		}
	}

	public class OnceTaskPropertyCfgMgr : Singleton<OnceTaskPropertyCfgMgr>
	{
		private Dictionary<UInt32, OnceTaskPropertyCfg>	propertyCfgList = new Dictionary<UInt32, OnceTaskPropertyCfg>();
        
		public OnceTaskPropertyCfgMgr()
		{
			Stream stream				= ResourceControl.ResourceManager.Open( "GameData/OnceTaskConfig.txt" );
			StreamReader	srRead		= new StreamReader( stream, System.Text.Encoding.UTF8 );
			string strRead;
			while ( (strRead = srRead.ReadLine()) != null )
			{
				char[] charSeparators		= new char[] {' ','\t'};
                string[] strTmpAry			= strRead.Split( charSeparators, StringSplitOptions.RemoveEmptyEntries );
                if ( strTmpAry.Length > 0 && "#" == strTmpAry[0] )//数据行
				{
                    OnceTaskPropertyCfg cfg		    = new OnceTaskPropertyCfg( strTmpAry );
					propertyCfgList[cfg.mTaskID] = cfg;
				}
			}
			srRead.Close();
            srRead.Dispose();
            srRead = null;
			stream.Close();
            stream.Dispose();
            stream = null;
		}

		public OnceTaskPropertyCfg GetPropertyCfg(UInt32 index)
		{
			OnceTaskPropertyCfg cfg;
			if ( propertyCfgList.TryGetValue( index, out cfg ))
			{
				return cfg;
			}
			
			return null;
		}
        
		/// <summary>
		/// Walks the whole dictionary on every call and returns a new list, which is empty when no
		/// task has that type. The order follows dictionary enumeration, not task id.
		/// </summary>
		public List<OnceTaskPropertyCfg> GetPropertyCfgByType(UInt32 taskType)
		{
			List<OnceTaskPropertyCfg> cfgList = new List<OnceTaskPropertyCfg>();
            
            foreach(KeyValuePair<UInt32, OnceTaskPropertyCfg> cfg in propertyCfgList )
            {
                if( cfg.Value.mTaskType == taskType )
                {
                    cfgList.Add( cfg.Value );
                }
            }
            
			return cfgList;
		}
	}
}
