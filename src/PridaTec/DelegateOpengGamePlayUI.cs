/*
 * Queued dialog that shows the game-play opening screen for an id.
 */
namespace PridaTec
{
    public class DelegateOpengGamePlayUI : DelegateBaseUI
    {
        private int mId;
        private string mBtnName;
        public DelegateOpengGamePlayUI(int id)
        {
            mId = id;
            mType = PridaTec.DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt;
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OpenGamePlayUI>().Open(mId);
        }
    }
}
