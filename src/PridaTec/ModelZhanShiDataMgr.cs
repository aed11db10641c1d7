/*
 * Loads GameData/ModelZhanShi.txt into a dictionary keyed by model id. Lines whose first space/tab
 * token is "#" become ModelZhanShiData records read by position. While the application is playing,
 * a trailing "|...|" block of four ids can replace the name and three text fields with strings
 * from StrTable. A later row with the same id replaces an earlier one, and GetModelZhanShiData
 * returns null for unknown ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace PridaTec
{ 
	public class ModelZhanShiData
	{
		public int mID;
		public string mName;
		public string mResName;
		public string mDingWei;
		public string mDingWeiSprite;
		public string mGongLue;
		public string mJianJie;
		public int mBiShaSkillID;
		public float mScale;
		public Vector3 mPosOffset;
		
        /// <summary>
        /// Fields occupy items[1] to items[10]. Because the loader also splits on spaces, a text
        /// field containing a space shifts every later field.
        /// </summary>
        public ModelZhanShiData( String[] items )
        {
            int curDataTableID = 1;
            mID                 = System.Convert.ToInt32  (items[curDataTableID++]);
            mName               = System.Convert.ToString (items[curDataTableID++]);
            mResName            = System.Convert.ToString (items[curDataTableID++]);
            mDingWei            = System.Convert.ToString (items[curDataTableID++]);
            mDingWeiSprite      = System.Convert.ToString (items[curDataTableID++]);
            mGongLue            = System.Convert.ToString (items[curDataTableID++]);
            mJianJie            = System.Convert.ToString (items[curDataTableID++]);
            mBiShaSkillID       = System.Convert.ToInt32  (items[curDataTableID++]);
            mScale              = System.Convert.ToSingle (items[curDataTableID++]);
            // The offset is one token of three comma-separated numbers, e.g. "0,0.5,-1" gives (0,
            // 0.5, -1); fewer than three parts throws.
            string[] posStr     = items[curDataTableID++].Split( new char[]{ ',' });
            mPosOffset.x        = System.Convert.ToSingle(posStr[0]);
            mPosOffset.y        = System.Convert.ToSingle(posStr[1]);
            mPosOffset.z        = System.Convert.ToSingle(posStr[2]);
            
            // Outside play mode the raw table text is kept and no string lookup happens.
            if( Application.isPlaying == true )
            {
                // The marker must be the fifth token from the end, followed by exactly four ids
                // that map in order to mName, mDingWei, mGongLue and mJianJie. An id of 0 keeps
                // the table text for that field.
                if( items.Length - 5 > 0 && items[items.Length - 5] == "|...|" )
                {
                    uint[] nTableID = new uint[4];
                    nTableID[0] = System.Convert.ToUInt32( items[items.Length - 4] );
                    nTableID[1] = System.Convert.ToUInt32( items[items.Length - 3] );
                    nTableID[2] = System.Convert.ToUInt32( items[items.Length - 2] );
                    nTableID[3] = System.Convert.ToUInt32( items[items.Length - 1] );
                    
                    if( nTableID[0] != 0 )
                        mName   = StrTable.getStr( nTableID[0], "ModelZhanShi.txt");
                    
                    if( nTableID[1] != 0 )
                        mDingWei   = StrTable.getStr( nTableID[1], "ModelZhanShi.txt");

                    if( nTableID[2] != 0 )
                        mGongLue   = StrTable.getStr( nTableID[2], "ModelZhanShi.txt");

                    if( nTableID[3] != 0 )
                        mJianJie   = StrTable.getStr( nTableID[3], "ModelZhanShi.txt");
                }
            }
        }
	}
    
    public class ModelZhanShiDataMgr : Singleton<ModelZhanShiDataMgr>
    {
		private Dictionary<int, ModelZhanShiData> mAllModelZhanShiData = new Dictionary<int, ModelZhanShiData>();
	    public ModelZhanShiDataMgr() 
	    {
		    Stream stream				= ResourceControl.ResourceManager.Open( "GameData/ModelZhanShi.txt" );
		    StreamReader	srRead		= new StreamReader( stream, System.Text.Encoding.UTF8 );
		    string strRead;
		    while ( (strRead = srRead.ReadLine()) != null )
		    {
			    char[] charSeparators		= new char[] {' ','\t'};
			    string[] strTmpAry			= strRead.Split( charSeparators, StringSplitOptions.RemoveEmptyEntries );
			    if ( strTmpAry.Length > 0 && "#" == strTmpAry[0] )//数据行
			    {
				    ModelZhanShiData ModelZhanShiData		    = new ModelZhanShiData( strTmpAry );
					
					mAllModelZhanShiData[ModelZhanShiData.mID]	= ModelZhanShiData;
			    }
		    }
		    srRead.Close();
            srRead.Dispose();
            srRead = null;
		    stream.Close();
            stream.Dispose();
            stream = null;
	    }
		
		public ModelZhanShiData GetModelZhanShiData( int id )
		{
			ModelZhanShiData modelZhanShiData;
			if( mAllModelZhanShiData.TryGetValue( id, out modelZhanShiData )  )
			{
				return modelZhanShiData;
			}
			
			return null;
		}
    };
}
