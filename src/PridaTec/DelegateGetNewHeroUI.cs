/*
 * Queued dialog that shows the new-hero screen for a hero index, at a given depth, with a finish
 * callback.
 */
namespace PridaTec
{
    public class DelegateGetNewHeroUI : DelegateBaseUI
    {
        public uint mWJIndex;
        private UI2DBase.DepthLevel mLevel;
        private GetNewHeroUI.ShowFinishDelegate mFinishDelegate;
        public DelegateGetNewHeroUI(uint wjindex, UI2DBase.DepthLevel level, GetNewHeroUI.ShowFinishDelegate finishDelegate)
        {
            mWJIndex = wjindex;
            mLevel = level;
            mFinishDelegate = finishDelegate;
            mType = PridaTec.DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt;
        }

        public override void Open()
        {
            // The property config is looked up when the dialog is shown, not when it is queued.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GetNewHeroUI>().Open(Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mWJIndex), mLevel, mFinishDelegate);
        }
    }
}
