/*
 * Opens and closes a single 2D screen named by mUIName through UIManager, with mState preventing a
 * second creation or a double destroy. Open creates and shows the window only when it is not
 * already open; Close hides and destroys it only when open, then drops the reference. Init and
 * UnInit only record state.
 */
namespace PridaTec
{
    public class NavigationStateSystem
    {
        private UIModulesState mState;

        private UI2DBase mUI2DBase;

        private string mUIName = "XunLunZhong";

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
            if (UIModulesState.open != mState)
            {
                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                mUI2DBase.Show("");
                mState = UIModulesState.open;
            }
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }
    }
}
