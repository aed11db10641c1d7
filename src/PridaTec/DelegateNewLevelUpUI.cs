/*
 * Queued level-up dialog with weight 5, so it waits behind prize dialogs but goes ahead of
 * weight-1 entries.
 */
namespace PridaTec
{
    public class DelegateNewLevelUpUI : DelegateBaseUI
    {
        public uint mLastLevel;
        public DelegateNewLevelUpUI(uint lastLevel = 0)
        {
            mWeight = 5;
            mLastLevel = lastLevel;
            mType = PridaTec.DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt;
        }

        public override void Open()
        {
            // The stored uint level is cast to int for the screen.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewLevelUpUI>().Open((int)mLastLevel);
        }
    }
}
