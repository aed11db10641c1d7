/*
 * Reads the OBBInfo text resource once, at construction, and sets mUseOBB to true only when the
 * part before the first '|' is the integer 1.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class OBBInfo : Singleton<OBBInfo>
    {
        public OBBInfo()
        {
            // When the resource is missing, mUseOBB keeps its false default; the asset is unloaded
            // right after reading because only the flag is kept.
            UnityEngine.Object OBBInfo_Text = Resources.Load("OBBInfo");
            if( null != OBBInfo_Text )
            {
                string[] list   = ( OBBInfo_Text as TextAsset ).text.Split( new char[] { '|'} );
                if( list.Length > 0 )
                {
                    mUseOBB     = ( 1 == System.Convert.ToInt32( list[0] ) );
                }
 
                Resources.UnloadAsset( OBBInfo_Text );
                OBBInfo_Text    = null;
            }
        }
        
        public bool     mUseOBB                 = false;
    }
}
