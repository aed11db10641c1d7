/*
 * Keeps sign-in state and replaces it wholesale from a CCMsgQianDaoInfo through Update.
 */
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class SignInInfo
    {
        public bool mNeedSyncServer = true;
        public int mTotalSignInDays = 0;
        public List<EQianDaoPrizeStatus> mPrizeStatus = new List<EQianDaoPrizeStatus>();
        public int mCurYear;
        public int mCurMonth;
        public void Update(CCMsgQianDaoInfo info)
        {
            mTotalSignInDays = info.TotalQianDaoDays;
            // Cleared before copying, so statuses from an earlier message never linger.
            mPrizeStatus.Clear();
            for (int i = 0; i < info.prizeStatus.Count; ++i)
            {
                mPrizeStatus.Add(info.prizeStatus[i]);
            }
            mCurYear = info.CurYear;
            mCurMonth = info.CurMonth;
            Singleton<SignInPropertyCfgMgr>.GetSingleton().UpdateInfoFromServer(info.prize);
            // Cleared last, after the prize data reaches SignInPropertyCfgMgr, so the flag stays
            // true if that call throws.
            mNeedSyncServer = false;
        }
    }
}
