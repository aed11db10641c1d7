/*
 * Queued dialog that first runs an optional open callback and then shows the arena stage-up screen
 * with the previous and current stage and the close callback.
 */
namespace PridaTec
{
    public class DelegateArenaStageUpUI : DelegateBaseUI
    {
        private int mPre;
        private int mCur;
        private UIEventListener.VoidDelegate mOpenCallBack;
        private UIEventListener.VoidDelegate mCallBack;
        public DelegateArenaStageUpUI(int pre, int cur, UIEventListener.VoidDelegate openCallBack, UIEventListener.VoidDelegate callBack)
        {
            mPre = pre;
            mCur = cur;
            mOpenCallBack = openCallBack;
            mCallBack = callBack;
            mType = PridaTec.DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt;
        }

        public override void Open()
        {
            // The open callback gets null because no button triggered it.
            if (mOpenCallBack != null)
                mOpenCallBack(null);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaStageUpUI>().Open(mPre, mCur, mCallBack);
        }
    }
}
