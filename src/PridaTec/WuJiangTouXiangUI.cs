/*
 * Fills a unit's portrait block from a dictionary keyed by eUIElemet, applying only the keys
 * present, so callers set just the parts they need. Widgets for absent keys keep their current
 * state. The constructor applies the first set, and Refresh can be called again. SetStars adjusts
 * the star widget that an earlier Stars entry created.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NetProto;
namespace PridaTec
{

    public class WuJiangTouXiangUI : SubBaseUI
    {
        public WuJiangStarsUI mWJStarsUI;

        #region GameObject
        string mHeadIcon = "Icon";
        string mDiKuang = "DiKuang";
        string mStarsRoot = "Stars";
        string mName = "Name";
        string mFightVlue = "FightValue";
        string mLevel = "Level";
        string mUnionName = "Union";
        #endregion

        public WuJiangTouXiangUI(BaseUI baseUI, GameObject root,Dictionary<eUIElemet, object> dicParams)
            : base(baseUI, root)
        {
            Refresh(dicParams);
        }

        public void Refresh(Dictionary<eUIElemet, object> dicParams)
        {
            object value;
            // A WuJiangPropertyCfg value loads the portrait through the delayed icon manager; any
            // other value, including null, takes the SetIcon branch.
            if (dicParams.TryGetValue(eUIElemet.TouXiang, out value))
            {
                UISprite pSprite = mRoot.transform.FindChild(mHeadIcon).gameObject.GetComponent<UISprite>();
                WuJiangPropertyCfg wjpcfg = value as WuJiangPropertyCfg;
                if (wjpcfg != null)
                {
                    //头像
                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(mBaseUI, pSprite, 
                            wjpcfg.uBigHeadAtalsName, wjpcfg.uBigHeadSpriteName, 2);
                }
                else
                    CommonUtils.SetIcon(pSprite, "");
            }

            if (dicParams.TryGetValue(eUIElemet.DiKuang, out value))
            {
                UISprite pSprite = mRoot.transform.FindChild(mDiKuang).gameObject.GetComponent<UISprite>();
                WuJiangPropertyCfg wjpcfg = value as WuJiangPropertyCfg;
                if (wjpcfg != null)
                {
                    // The frame comes from the unit's quality; the lookup's first two entries
                    // become the two SetIcon arguments.
                    string[] pjicon = Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName((uint)(PinZhi)wjpcfg.mPinZhi);
                    //品阶底框
                    CommonUtils.SetIcon(pSprite, pjicon[0], pjicon[1]);
                }
               
            }

            if (dicParams.TryGetValue(eUIElemet.Stars, out value))
            {
                // 星级;调用星级
                mWJStarsUI = new WuJiangStarsUI(mBaseUI, mRoot.transform.FindChild(mStarsRoot).gameObject, (int)value);
            }

            if (dicParams.TryGetValue(eUIElemet.Name, out value))
            {
                // A non-string value sets the text to null because of the as cast.
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = value as string;
            }

            if (dicParams.TryGetValue(eUIElemet.Level, out value))
            {
                // Convert.ToString accepts a value of any type here, such as the rank item's
                // level.
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLevel).text = Convert.ToString(value);
            }

            if (dicParams.TryGetValue(eUIElemet.FightValue, out value))
            {
                // As with Stars, the value must be a boxed int for the unboxing cast to succeed.
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mFightVlue).text =
                    string.Format(StrTable.getStr(100732, "Code.txt"),(int)value); ;
            }
            if (dicParams.TryGetValue(eUIElemet.UnionName, out value))
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mUnionName).text = value as string;
            }
        }

        public void SetStars( int Stars )
        {
            // Does nothing unless a Stars entry has already created the star widget, and the step
            // is always passed as 1.
            if ( null != mWJStarsUI )
            {
                mWJStarsUI.SetStarCont( Stars, 1 );
            }
        }

    }
}
