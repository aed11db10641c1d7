/*
 * Shows a star rating by toggling the alpha of six child sprites named "1" to "6"; the constructor
 * and SetStarCont store the count and redraw.
 */
using UnityEngine;
using System;

namespace PridaTec
{
    public class WuJiangStarsUI : SubBaseUI
    {
        //six star
        const int StarMaxCount = 6;
        const int StarMaxStep = 1;
        int starCount;
        int starStep;

        public WuJiangStarsUI(BaseUI baseUI, GameObject root,int count, int step = StarMaxStep)
            : base(baseUI, root)
        {
            SetStarCont(count,step);
        }
        public override void Destory()
        {
            base.Destory();
        }
        public void SetStarCont(int count, int step = StarMaxStep)
        {
            starCount = count;
            starStep = step;

            RefreshStars();
        }

        public void RefreshStars()
        {
            UISprite starSprite = null;  

            // Stars 1 through starCount are shown and the rest hidden, so a count of 4 shows stars
            // 1 to 4 and hides 5 and 6. A count of 0 or less hides all six, and a count above 6
            // shows all six.
            for (int i = 1; i <= StarMaxCount; ++i)
            {
                starSprite = mRoot.transform.FindChild(Convert.ToString(i)).gameObject.GetComponent<UISprite>();
                if (i <= starCount)
                {
                    CommonUtils.VisableIconByAlpha(starSprite, true);
                }
                else
                {
                    CommonUtils.VisableIconByAlpha(starSprite, false);
                }
            } 
        }
    }
}
