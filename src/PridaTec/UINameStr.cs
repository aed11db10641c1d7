/*
 * Names of child objects that UI code looks up under a root transform, gathered in one place so
 * each lookup uses the same spelling.
 */
namespace PridaTec
{
    /// <summary>
    /// Every member is a const string, so its value is copied into each caller when compiled, and
    /// assemblies that use it must be rebuilt if a value changes.
    /// </summary>
    public class UINameStr
    {
        public const string mLabel = "Label";
        public const string mDiBan = "DiBan";
        public const string mDiKuang = "DiKuang";
        public const string mIcon = "Icon";
        public const string mName = "Name";
        public const string mLevel = "Level";
        public const string mNum = "Num";
        public const string mCount = "Count";
        public const string mInfo = "Info";
        public const string mClose = "Close";
        public const string mJinBi = "JinBi";
        public const string mJinBiIcon = "JinBiIcon";
        public const string mEffect = "Effect";
        public const string mTitle = "Title";
        public const string mTiShi = "TiShi";
        public const string mHelp = "Help";
        public const string mBoxCollider = "BoxCollider";
        public const string mJob = "Job";
        public const string mMask = "Mask";
        public const string mLock = "Lock";
        public const string mBeiJing = "BeiJing";
        public const string mLeft = "Left";
        public const string mRight = "Right";
        public const string mTouXiang = "TouXiang";
        public const string mLevelUp = "LevelUp";
        public const string mJinDu = "JinDu";
        public const string mTable = "Table";
        public const string mNone = "None";
        public const string mBaoXiang = "BaoXiang";
        public const string mJiangBei = "JiangBei";
        public const string mToggle = "Toggle";
        public const string mFullScreen = "FullScreen";
        public const string mItem = "Item";
        /// <summary>
        /// The value is "OK" in capitals; lookups match the exact string.
        /// </summary>
        public const string mOk = "OK";
        public const string mGain = "Gain";
        public const string mExp = "Exp";
        public const string mScrollView = "ScrollView";
        public const string mCD = "CD";
    }
}
