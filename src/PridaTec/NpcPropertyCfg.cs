/*
 * Loads GameData/NpcProperty.txt into a dictionary of NPC settings keyed by ID. Each line whose
 * first space/tab token is "#" becomes an NpcPropertyCfg built from tokens 1 to 3. A repeated ID
 * replaces the earlier row, and GetPropertyCfg returns null for IDs that were not loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PridaTec
{
	public class NpcPropertyCfg
	{
		public UInt32	ID;							//物品id
		public string	strModel;					//模型
        public int    triggerEvent;                   //触发事件

		/// <summary>
		/// Tokens after index 3 are ignored; a row with fewer than four tokens throws
		/// IndexOutOfRangeException.
		/// </summary>
		public NpcPropertyCfg( String[] items )
		{
			ID			    = System.Convert.ToUInt32( items[1]);
			strModel		= System.Convert.ToString ( items[2]);
            triggerEvent    = System.Convert.ToInt32( items[3]);
		}
	};

	public class NpcPropertyCfgMgr : Singleton<NpcPropertyCfgMgr>
	{
		private Dictionary<UInt32, NpcPropertyCfg>	propertyCfgList = new Dictionary<UInt32, NpcPropertyCfg>();
        
		public NpcPropertyCfgMgr()
		{
			Stream stream				= ResourceControl.ResourceManager.Open( "GameData/NpcProperty.txt" );
			StreamReader	srRead		= new StreamReader( stream, System.Text.Encoding.UTF8 );
			string strRead;
			while ( (strRead = srRead.ReadLine()) != null )
			{
				char[] charSeparators		= new char[] {' ','\t'};
                string[] strTmpAry			= strRead.Split( charSeparators, StringSplitOptions.RemoveEmptyEntries );
                if ( strTmpAry.Length > 0 && "#" == strTmpAry[0] )//数据行
				{
                    NpcPropertyCfg cfg		    = new NpcPropertyCfg( strTmpAry );
					propertyCfgList[cfg.ID] = cfg;
				}
			}
			srRead.Close();
            srRead.Dispose();
            srRead = null;
			stream.Close();
            stream.Dispose();
            stream = null;
		}

		public NpcPropertyCfg GetPropertyCfg(UInt32 index)
		{
			NpcPropertyCfg cfg;
			if ( propertyCfgList.TryGetValue( index, out cfg ))
			{
				return cfg;
			}
			
			return null;
		}
	}
}
