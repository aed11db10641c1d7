/*
 * Bundles a WuJiang ID with its WuJiangInfo and WuJiangPropertyCfg for the detail view.
 */
using ProtoBuf;
using UnityEngine;

namespace PridaTec
{
    /// <summary> 
    /// 武将培养系统  > 详情系统需要用到的信息
    /// </summary>
    public class WuJiangDetailInfo
    {
        public uint WuJiangID;
        public WuJiangInfo mWuJiang;
        public WuJiangPropertyCfg mWuJiangProperty;
    }

}
