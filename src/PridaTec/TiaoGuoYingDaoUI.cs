namespace PridaTec
{
    /// <summary>
    /// The "skip the guide" message box of GuideUI.
    /// </summary>
    public static class TiaoGuoYingDaoUI
    {
        /// <summary>
        /// Appended to GuideManager.ExcludeKeyName to make the box's logic name, so the guide's own
        /// blocking leaves the box alone.
        /// </summary>
        public const string ExcludeMsgBoxName = "TiaoGuoYingDao";
    }
}
