using System.Collections.Generic;
// ReSharper disable once RedundantUsingDirective
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// 头像框信息
    /// </summary>
    public class HeadFrame
    {
		public List<int> mHadHeadFram = new List<int>();
		/// <summary>
		/// -1 means no head frame is selected.
		/// </summary>
		public int mCurHeadFramID = -1;
    }
}
