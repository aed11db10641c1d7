/*
 * Loads GameData/MirrorAttriCfg.txt into a dictionary of per-id setting records. The manager
 * splits each line on spaces and tabs and treats only lines whose first token is "#" as data. It
 * hands those tokens to MirrorAttriCfg, which reads fields by position after the marker. Each
 * record is stored under its id, so a later line with the same id replaces an earlier one. GetCfg
 * and AttriCfgList give access afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PridaTec
{
	public class MirrorAttriCfg
	{
		public int id;											//物品id
        
        public int unlockLevel; //解锁该玩法[等级]
        public int unlockAfterMainFBNormal; //解锁该玩法[普通关卡]
        
        public int averageLevel; //等级加权平均值(向下取整)
        public int averageStar; //星级加权平均值(向下取整)
        public int jieDuan; //阶段
        public int jinJieJingDu; //进阶进度
        
        public int skillA_Level; //技能A等级
        public int skillB_Level; //技能B等级
        public int skillBD_Level; //绝技等级
        public int skillMJ_Level; //魔纹等级
        public int skillWS_Level; //主角套装强化等级
        
        public int equipAverageLevel; //装备套装强化加权平均值(ceil)
        public int equipAverageStar; //装备套装升星加权平均值(ceil)
        
        public string weaponId1; //武器1
        public string weaponId2; //武器2
        public string weaponId3; //武器3
        public string weaponId4; //武器4
        public string accessoryId1; //饰品1
        public string accessoryId2; //饰品2
        public string accessoryId3; //饰品3
        public string accessoryId4; //饰品4
        public string wingId; //翅膀
        public string decorationId; //装饰
        public string honourId; //勋章

		/// <summary>
		/// Index 0 is the "#" marker, so reading starts at 1 and runs through items[25]. A row with
		/// fewer tokens throws IndexOutOfRangeException, and extra trailing tokens are ignored.
		/// </summary>
		public MirrorAttriCfg( String[] items)
		{
            int a = 1;
            id                          = System.Convert.ToInt32( items[a++] );

            unlockLevel                 = System.Convert.ToInt32( items[a++] );
            unlockAfterMainFBNormal     = System.Convert.ToInt32( items[a++] );
            // Both checks only log an error; the row is still kept.
            if (unlockLevel > 0 && unlockAfterMainFBNormal > 0)
            {
                Debug.LogError("说好的解锁该玩法等级、解锁该玩法关卡不会同时配置呢？");
            }
            // Passes only when the value modulo 1000 equals 10, e.g. 3010 passes while 3009 logs
            // an error; values of 0 or below skip the check.
            if (unlockAfterMainFBNormal > 0 && unlockAfterMainFBNormal % 1000 != 10)
            {
                Debug.LogError("说好的解锁该玩法关卡只会是某章的最后一关呢？");
            }

            averageLevel                = System.Convert.ToInt32( items[a++] );
            averageStar                 = System.Convert.ToInt32( items[a++] );
            jieDuan                     = System.Convert.ToInt32( items[a++] );
            jinJieJingDu                = System.Convert.ToInt32( items[a++] );
        
            skillA_Level                = System.Convert.ToInt32( items[a++] );
            skillB_Level                = System.Convert.ToInt32( items[a++] );
            skillBD_Level               = System.Convert.ToInt32( items[a++] );
            skillMJ_Level               = System.Convert.ToInt32( items[a++] );
            skillWS_Level               = System.Convert.ToInt32( items[a++] );
        
            equipAverageLevel           = System.Convert.ToInt32( items[a++] );
            equipAverageStar            = System.Convert.ToInt32( items[a++] );
        
            // Equipment ids are kept as raw strings. Because the line is split on spaces as well
            // as tabs, an id containing a space would shift every later field.
            weaponId1                   = items[a++];
            weaponId2                   = items[a++];
            weaponId3                   = items[a++];
            weaponId4                   = items[a++];
            accessoryId1                = items[a++];
            accessoryId2                = items[a++];
            accessoryId3                = items[a++];
            accessoryId4                = items[a++];
            wingId                      = items[a++];
            decorationId                = items[a++];
            honourId                    = items[a++];
		}
	};
    
    public class MirrorAttriCfgMgr : Singleton<MirrorAttriCfgMgr>
    {
        private Dictionary<int, MirrorAttriCfg> attriCfgList = new Dictionary<int, MirrorAttriCfg>();
        /// <summary>
        /// Returns the live dictionary, so callers can change what GetCfg later returns.
        /// </summary>
        public Dictionary<int, MirrorAttriCfg> AttriCfgList { get { return attriCfgList; } }

	    public MirrorAttriCfgMgr() 
	    {
		    Stream stream				= ResourceControl.ResourceManager.Open( "GameData/MirrorAttriCfg.txt" );
		    StreamReader	srRead		= new StreamReader( stream, System.Text.Encoding.UTF8 );
		    string strRead;
		    while ( (strRead = srRead.ReadLine()) != null )
		    {
			    char[] charSeparators		= new char[] {' ','\t'};
                string[] strTmpAry			= strRead.Split( charSeparators, StringSplitOptions.RemoveEmptyEntries );
                if ( strTmpAry.Length > 0 && "#" == strTmpAry[0] )//数据行
			    {
				    MirrorAttriCfg cfg		= new MirrorAttriCfg( strTmpAry );
                    attriCfgList[cfg.id]    = cfg;
			    }
		    }
		    srRead.Close();
            srRead.Dispose();
            srRead = null;
		    stream.Close();
            stream.Dispose();
            stream = null;
	    }
        
        /// <summary>
        /// Returns null for an id that no data row supplied.
        /// </summary>
        public MirrorAttriCfg GetCfg(int id)
        {
            MirrorAttriCfg msfh;
            if (attriCfgList.TryGetValue(id, out msfh))
            {
                return msfh;
            }

            return null;
        }
    };
}
