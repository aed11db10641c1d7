/*
 * Plain data records nested in ActivityMainUI that pair UI objects with item names, counts, IDs
 * and states. Only the constructors of the two WuPing_Item classes and EquipTipInfo run code, and
 * they just store their arguments.
 */
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public partial class ActivityMainUI
    {
        private partial class MRLC_Item
        {
            /// <summary>
            /// One reward entry: the item's name key and how many are given.
            /// </summary>
            public class WuPing_Item
            {
                public string mOriName;
                public int mCount;

                public WuPing_Item(string oriName, int count)
                {
                    mOriName = oriName;
                    mCount = count;
                }
            }

            //包括礼包icon，物品框000
            public Dictionary<GameObject, WuPing_Item> mWuPings = new Dictionary<GameObject, WuPing_Item>();
        }

        /// <summary>
        /// Per-entry state for the daily welfare activity; the fields start empty, zero or false
        /// until something fills them in.
        /// </summary>
        public class DCFL_Item
        {
            //表示每日福利活动的ID
            public int ID;
            public string oriName = "";
            public int rmbReq = 0;
            public bool canGet = false;
            public int timeLeft = 0;
            public int count = 0;
            public GameObject mWuPingKuangObj;
        }

        private class XHFL_Item
        {
            public class WuPing_Item
            {
                public string mOriName;
                public int mCount;

                public WuPing_Item(string oriName, int count)
                {
                    mOriName = oriName;
                    mCount = count;
                }
            }

            public int mID;
            public UISprite mButtonSprite;
            public UILabel mButtonLabel;
            /// <summary>
            /// Keyed by the item-frame GameObject, so the item shown in a frame can be looked up
            /// from that object.
            /// </summary>
            public Dictionary<GameObject, WuPing_Item> mWuPings = new Dictionary<GameObject, WuPing_Item>();
        }

        public class EquipTipInfo
        {
            public EquipTipInfo(string name, int nlevel, int nStar)
            {
                oriName = name;
                level = nlevel;
                star = nStar;
            }

            public string oriName;
            public int star;
            /// <summary>
            /// Defaults to 1, but the constructor always overwrites it with nlevel.
            /// </summary>
            public int level = 1;
        }

        public class _1stTipItem
        {
            public GameObject go;
            public string oriName = "";
            public int count;
            public int start;
        }
    }
}
