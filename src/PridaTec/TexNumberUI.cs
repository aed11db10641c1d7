/*
 * Displays a number from 0 to 9999 under mRoot by showing one of four digit groups and setting
 * their sprites. Refresh first hides the "123", "1", "2", "3" and "4" children, then shows the
 * group whose digit count matches and passes its digit children to CommonUtils.
 */
using UnityEngine;

namespace PridaTec
{
    public class TexNumberUI : SubBaseUI
    {
        string m123 = "123";
        string mOne = "1";
        string mTwo = "2";
        string mThree = "3";
        string mFour = "4";

        public TexNumberUI(BaseUI baseUI,GameObject root,int number)
            : base(baseUI, root)
        {
            // The number is shown at construction, and later calls to Refresh replace it.
            Refresh(number);
        }

        public override void Destory()
        {
            base.Destory();
        }
        public void Refresh(int number)
        {
            // Hiding every group first stops the group from an earlier Refresh staying visible.
            // "123" is never shown again here.
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, m123).gameObject, false);
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mOne).gameObject, false);
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTwo).gameObject, false);
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mThree).gameObject, false);
            CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mFour).gameObject, false);

            // Single digits use one sprite, named by element 1 of GetJJCNumberName. Negative
            // numbers also take this branch.
            if (number < 10)
            {
                CommonUtils.VisableByRot(mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mOne).gameObject, true);
                CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mOne), Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(number)[1]);
            }
            else if (number >= 10 && number < 100)
            {
                Transform trans = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mTwo);
                CommonUtils.VisableByRot(trans.gameObject, true);
                // The digit children named "1" and "0" are passed in that order, and the unused
                // slots are null.
                CommonUtils.SetTextureNumberNew(mBaseUI, number, trans.FindChild("1").gameObject, trans.FindChild("0").gameObject, null, null);
            }
            else if (number >= 100 && number < 1000)
            {
                Transform trans = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mThree);
                CommonUtils.VisableByRot(trans.gameObject, true);
                CommonUtils.SetTextureNumberNew(mBaseUI, number, trans.FindChild("2").gameObject, trans.FindChild("1").gameObject, trans.FindChild("0").gameObject, null);
            }
            else if (number >= 1000 && number < 10000)
            {
                // The last range ends at 9999. A number of 10000 or more matches no branch and
                // leaves every group hidden.
                Transform trans = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mFour);
                CommonUtils.VisableByRot(trans.gameObject, true);
                CommonUtils.SetTextureNumberNew(mBaseUI, number, trans.FindChild("3").gameObject, trans.FindChild("2").gameObject, trans.FindChild("1").gameObject, trans.FindChild("0").gameObject);
            }

        }
    }
}
