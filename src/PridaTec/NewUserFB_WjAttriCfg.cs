/*
 * Loads GameData/NewUserFB_WjAttriCfg.txt into a dictionary of records keyed by an unsigned id.
 * Only lines whose first space/tab token is "#" are parsed, and WjAttriCfg reads the tokens by
 * position after that marker. The column layout follows MirrorAttriCfg, except that the two unlock
 * columns become one pipe-separated list of up to four ids. A later row with a repeated id
 * overwrites the earlier one, and GetCfg returns null for ids not loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PridaTec
{
	public class WjAttriCfg
	{
		public uint id;											//物品id
        /// <summary>
        /// Holds up to four ids from the second column; unused slots stay 0.
        /// </summary>
        public uint[] ids = new uint[4];                        //物品id
        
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
		/// Reads items[1] through items[24]; a shorter row throws IndexOutOfRangeException, and
		/// extra tokens are ignored.
		/// </summary>
		public WjAttriCfg( String[] items)
		{
            int a = 1;
			id                          = System.Convert.ToUInt32( items[a++] );
            // e.g. "11|12" fills ids with 11, 12, 0, 0. Parts beyond the fourth are dropped by the
            // break, and an empty part such as in "11||12" makes Convert.ToUInt32 throw.
            string[] idStr              = items[a++].Split( new char[ ]{ '|' } );
            for( int idIdx = 0; idIdx < idStr.Length; ++idIdx )
            {
                if( idIdx >= ids.Length )
                    break;
                ids[idIdx] = System.Convert.ToUInt32( idStr[idIdx] );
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
    
    public class NewUserFB_WjAttriCfgMgr : Singleton<NewUserFB_WjAttriCfgMgr>
    {
        private Dictionary<uint, WjAttriCfg> attriCfgList = new Dictionary<uint, WjAttriCfg>();
        /// <summary>
        /// Exposes the live dictionary, so changes made through it are seen by GetCfg.
        /// </summary>
        public Dictionary<uint, WjAttriCfg> AttriCfgList { get { return attriCfgList; } }

	    public NewUserFB_WjAttriCfgMgr() 
	    {
		    Stream stream				= ResourceControl.ResourceManager.Open( "GameData/NewUserFB_WjAttriCfg.txt" );
		    StreamReader	srRead		= new StreamReader( stream, System.Text.Encoding.UTF8 );
		    string strRead;
		    while ( (strRead = srRead.ReadLine()) != null )
		    {
			    char[] charSeparators		= new char[] {' ','\t'};
                string[] strTmpAry			= strRead.Split( charSeparators, StringSplitOptions.RemoveEmptyEntries );
                if ( strTmpAry.Length > 0 && "#" == strTmpAry[0] )//数据行
			    {
				    WjAttriCfg cfg		= new WjAttriCfg( strTmpAry );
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
        /// Returns null when no data row used this id.
        /// </summary>
        public WjAttriCfg GetCfg(uint id)
        {
            WjAttriCfg msfh;
            if (attriCfgList.TryGetValue(id, out msfh))
            {
                return msfh;
            }

            return null;
        }
    };
}
