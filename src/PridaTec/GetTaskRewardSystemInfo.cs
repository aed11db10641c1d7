/*
 * Holds the data for a task-reward popup: a title, a list of reward items, a confirm label with a
 * grey flag, and confirm and close callbacks. Each PriceItem can work out a display level from its
 * name with calcuteLevel. Clear resets the fields for the next popup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class GetTaskRewardSystemInfo
    {
        public class PriceItem
        {
            public string mName = "";
            public int mCount = 0;
            public int mWuJiangIndex = -1;
            public int mLevel = 0;
            public int mStar = 0;
            /// <summary>
            /// Two string-table names get the fixed levels 10 and 0. Any other name that has a
            /// goods config gets its quality cast to int. An unknown name leaves mLevel as it was,
            /// 0 by default.
            /// </summary>
            public void calcuteLevel()
            {
                GoodsPropertyCfg cfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mName);

                if (StrTable.getStr(100076) == mName)
                {
                    mLevel = 10;
                }
                else if (StrTable.getStr(100048) == mName)
                {
                    mLevel = 0;
                }
                else if (cfg != null)
                {
                    mLevel = (int)cfg.mQuality;
                }
            }
        }

        public string mTitleName = "";
        public List<PriceItem> mAllPrice = new List<PriceItem>();
        public string mConfirmName = "";
        public bool mConfirmGrey = false;

        public delegate void ConfirmDelegate();
        public ConfirmDelegate ComfirmHandle;
        public ConfirmDelegate CloseHandle;
        public void Clear() {
            mTitleName = "";
            mConfirmName = "";
            mConfirmGrey = false;
            mAllPrice.Clear();
            ComfirmHandle = null;
        }
    }
}
