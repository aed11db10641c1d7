/*
 * Loads GameData/NotifyCfg.txt into mNotifyCfgDictionary keyed by notice id. Lines starting with a
 * "#" token become NotifyCfg records read by position. While the application is playing, a
 * trailing "|...|" block of two ids can replace the content and extension text with strings from
 * StrTable. Dictionary.Add is used here, so a repeated id throws ArgumentException and stops
 * loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace PridaTec
{
	public class NotifyCfg
	{
		public int			mID;					// 编号
		public int			mLevel;					// 等级
		public string		mNotifyType = "";		// 公告类型
		public int			mScollTime;				// 滚动时间
		public string		mContent = "";			// 公告内容

        public string       mExtern = "";			// 公告扩展
        
		/// <summary>
		/// Needs at least seven tokens: the marker plus six fields. Content and extension cannot
		/// contain spaces, because the loader splits on them.
		/// </summary>
		public NotifyCfg( String[] items )
		{
			int curDataTableID = 1;
			mID 			    = System.Convert.ToInt32( items[curDataTableID++] );
			mLevel 			    = System.Convert.ToInt32( items[curDataTableID++] );
			mNotifyType		    = items[curDataTableID++];
			mScollTime		    = System.Convert.ToInt32( items[curDataTableID++] );
			mContent		    = items[curDataTableID++];
			mExtern		        = items[curDataTableID++];
            
            if( Application.isPlaying == true )
            {
                // The marker must be third from the end, followed by the ids for mContent and
                // mExtern in that order; an id of 0 keeps the table text.
                if( items.Length - 3 > 0 && items[items.Length - 3] == "|...|" )
                {
                    uint[] nTableID = new uint[2];
                    nTableID[0] = System.Convert.ToUInt32( items[items.Length - 2] );
                    nTableID[1] = System.Convert.ToUInt32( items[items.Length - 1] );
                    
                    if( nTableID[0] != 0 )
                        mContent   = StrTable.getStr( nTableID[0], "NotifyCfg.txt");

                    if( nTableID[1] != 0 )
                        mExtern   = StrTable.getStr( nTableID[1], "NotifyCfg.txt");
                }
            }
		}
	}
	
	public class NotifyCfgMgr : Singleton<NotifyCfgMgr>
	{
		public Dictionary<int, NotifyCfg>	mNotifyCfgDictionary = new Dictionary<int, NotifyCfg>();
        
		public NotifyCfgMgr()
		{
			Stream stream				= ResourceControl.ResourceManager.Open( "GameData/NotifyCfg.txt" );
			StreamReader	srRead		= new StreamReader( stream, System.Text.Encoding.UTF8 );
			string strRead;
			while ( (strRead = srRead.ReadLine()) != null )
			{
				char[] charSeparators		= new char[] {' ','\t'};
				string[] strTmpAry			= strRead.Split( charSeparators, StringSplitOptions.RemoveEmptyEntries );
				if ( strTmpAry.Length > 0 && strTmpAry[0] == "#" )//数据行
				{
					NotifyCfg notifyCfg			= new NotifyCfg( strTmpAry );
					mNotifyCfgDictionary.Add( notifyCfg.mID, notifyCfg );
				}
			}
			srRead.Close();
            srRead.Dispose();
            srRead = null;
			stream.Close();
            stream.Dispose();
            stream = null;
		}
	}
}
