/*
 * Shows a rank number under a root object by turning on one of five child groups: an icon for
 * ranks 1 to 3, an icon for other single digits, or per-digit textures for two-, three- and
 * four-digit numbers. Refresh hides all groups first and then shows at most one, so calling it
 * again with a new number replaces the old one. The constructor runs Refresh once.
 */
namespace PridaTec
{
    public class TexRankNumberUI : SubBaseUI
    {
        /// <summary>
        /// Names of the five display groups under mRoot.
        /// </summary>
        private string m123 = "123";
        private string mOne = "1";
        private string mTwo = "2";
        private string mThree = "3";
        private string mFour = "4";

        public TexRankNumberUI(BaseUI baseUI, UnityEngine.GameObject root,int number)
            : base(baseUI, root)
        {
            Refresh(number);
        }

        public override void Destory()
        {
            base.Destory();
        }

        public void Refresh(int number)
        {
            // All groups are hidden first so a group shown for an earlier number does not stay
            // visible.
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, m123).gameObject, false);
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mOne).gameObject, false);
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTwo).gameObject, false);
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mThree).gameObject, false);
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mFour).gameObject, false);
            if (number <= 3 && number >= 1)
            {
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, m123).gameObject, true);
                // Ranks 1 to 3 use the sprite name at index 1 of the array returned for that rank.
                CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, m123), Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJC123Name(number)[1]);
            }
            else if (number < 10)
            {
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mOne).gameObject, true);
                CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mOne), Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(number)[1]);
            }
            else if (number >= 10 && number < 100)
            {
                UnityEngine.Transform t = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTwo);
                CommonUtils.VisableByRot(t.gameObject, true);
                // Digit children are passed from the highest-named down to "0", and unused slots
                // are null.
                CommonUtils.SetTextureNumberNew(mBaseUI, number, t.FindChild("1").gameObject, t.FindChild("0").gameObject,null, null);
            }
            else if (number >= 100 && number < 1000)
            {
                UnityEngine.Transform t = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mThree);
                CommonUtils.VisableByRot(t.gameObject, true);
                CommonUtils.SetTextureNumberNew(mBaseUI, number, t.FindChild("2").gameObject, t.FindChild("1").gameObject, t.FindChild("0").gameObject, null);
            }
            else if (number >= 1000 && number < 10000)
            {
                UnityEngine.Transform t = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mFour);
                CommonUtils.VisableByRot(t.gameObject, true);
                CommonUtils.SetTextureNumberNew(mBaseUI, number, t.FindChild("3").gameObject, t.FindChild("2").gameObject, t.FindChild("1").gameObject, t.FindChild("0").gameObject);
            }
        }
    }
}
