/*
 * Creates and destroys a single 2D UI panel at depth level 2000 through the UIManager singleton,
 * and records its lifecycle in mState. Init and UnInit only set the state. Open builds the panel
 * unless it is already open, and Close tears it down only when open, so repeated Open or Close
 * calls do nothing.
 */
namespace PridaTec
{
    public class FullScreenBlockSystem
    {
        public UIModulesState State
        {
            get
            {
                return mState;
            }
        }

        public FullScreenBlockSystem()
        {
        }

        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Update()
        {
        }

        public void Open()
        {
            // Without this guard a second Open would create another panel and overwrite mUI2DBase,
            // leaving the first panel with no reference.
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        public void Close()
        {
            // Checking state first means Close before any Open never touches the null mUI2DBase.
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        private string mUIName = "Guide_Hide";
    }
}
