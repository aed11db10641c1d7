/*
 * Builds one row of a ranking table from a name, a rank and a point value. The constructor
 * instantiates the row prefab and writes the name, highlighted when it equals the main player's
 * name, and the points. It hides every rank badge and then shows exactly one: a dedicated object
 * for ranks 1 to 3, otherwise digit sprites inside the Other table. The row is then added to the
 * parent table and a relayout is requested. OnDestroy removes the row.
 */
using UnityEngine;
using ResourceControl;
using System.Collections.Specialized;    //字符串集合包

namespace PridaTec
{
    public class LimitShenJiangRankInfo
    {
        private GameObject mPlayerRankInfoItem;

        private string mUIName = "LimitShenJiangRank";
        private string mName = "Name";
        private string mJiFen = "Jifen";
        private string mFirst = "Level/1";
        private string mSecond = "Level/2";
        private string mThird = "Level/3";
        private string OtherTable = "Level/Other";
        private string mTen = "Level/Other/ATen";
        private string mSingle = "Level/Other/BSingle";

        public LimitShenJiangRankInfo(UITable parent, string name, int rankLevel, int jifen)
        {
            GameObject preShopItem = ResourceManager.loadImmediateCareLocal(mUIName, typeof(GameObject), ResourceType.PREFAB, "Resources", AssetBundleFileExistLevel.Level1).Asset as GameObject;
            mPlayerRankInfoItem = UnityEngine.Object.Instantiate(preShopItem) as GameObject;
            // Names are compared as plain strings; a match is wrapped in [FC9F00]...[-] color
            // markup, so the player's own row stands out.
            if (name == PlayState.mainPlayer.Attribute.mName)
            {
                mPlayerRankInfoItem.gameObject.transform.FindChild(mName).GetComponent<UILabel>().text = "[FC9F00]" + name + "[-]";
            }
            else
            {
                mPlayerRankInfoItem.gameObject.transform.FindChild(mName).GetComponent<UILabel>().text = name;
            }
            mPlayerRankInfoItem.gameObject.transform.FindChild(mJiFen).GetComponent<UILabel>().text = jifen.ToString();
            // The Other table is set to vertical sorting before any digit sprites are set.
            mPlayerRankInfoItem.gameObject.transform.FindChild(OtherTable).GetComponent<UITable>().sorting = UITable.Sorting.Vertical;

            // All four badge objects are hidden first so that exactly one of them is shown by the
            // branch below.
            mPlayerRankInfoItem.gameObject.transform.FindChild(mFirst).gameObject.SetActive(false);
            mPlayerRankInfoItem.gameObject.transform.FindChild(mSecond).gameObject.SetActive(false);
            mPlayerRankInfoItem.gameObject.transform.FindChild(mThird).gameObject.SetActive(false);
            mPlayerRankInfoItem.gameObject.transform.FindChild(OtherTable).gameObject.SetActive(false);
            // The row is named by its rank padded to three digits, so rank 7 becomes "007" and 12
            // becomes "012"; text order then matches numeric order for ranks below 1000.
            mPlayerRankInfoItem.name = rankLevel.ToString("D3");
            if (rankLevel == 1)
            {
                mPlayerRankInfoItem.gameObject.transform.FindChild(mFirst).gameObject.SetActive(true);
            }
            else if (rankLevel == 2)
            {
                mPlayerRankInfoItem.gameObject.transform.FindChild(mSecond).gameObject.SetActive(true);
            }
            else if (rankLevel == 3)
            {
                mPlayerRankInfoItem.gameObject.transform.FindChild(mThird).gameObject.SetActive(true);
            }
            else
            {
                mPlayerRankInfoItem.gameObject.transform.FindChild(OtherTable).gameObject.SetActive(true);
                // Ranks 4 to 9 hide the tens sprite and show a single digit sprite.
                if (rankLevel < 10)
                {
                    mPlayerRankInfoItem.gameObject.transform.FindChild(mTen).gameObject.SetActive(false);
                    // GetJJCNumberName returns an array whose first two entries are passed to
                    // SetIcon to pick the sprite.
                    string[] singleNumber = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(rankLevel);
                    CommonUtils.SetIcon(mPlayerRankInfoItem.gameObject.transform.FindChild(mSingle).GetComponent<UISprite>(), singleNumber[0], singleNumber[1]);
                }
                else
                {
                    // Two-digit ranks: 27 gives 2 on the ATen sprite and 7 on the BSingle sprite;
                    // the vertical sorting of the Other table orders the two by their names.
                    string[] TenNumber1 = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(rankLevel / 10);
                    string[] TenNumber2 = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(rankLevel % 10);
                    CommonUtils.SetIcon(mPlayerRankInfoItem.gameObject.transform.FindChild(mTen).GetComponent<UISprite>(), TenNumber1[0], TenNumber1[1]);
                    CommonUtils.SetIcon(mPlayerRankInfoItem.gameObject.transform.FindChild(mSingle).GetComponent<UISprite>(), TenNumber2[0], TenNumber2[1]);
                }
                // The Other table is laid out again after the tens sprite may have been hidden, so
                // the remaining sprites are placed again.
                mPlayerRankInfoItem.gameObject.transform.FindChild(OtherTable).GetComponent<UITable>().repositionNow = true;
            }

            CommonUtils.AddChild(parent.gameObject, mPlayerRankInfoItem);
            parent.repositionNow = true;
        }

        public void OnDestroy()
        {
            if (mPlayerRankInfoItem != null)
            {
                // Unity's Destroy removes the row at the end of the frame, not at once; the field
                // is nulled so a second call does nothing.
                UnityEngine.Object.Destroy(mPlayerRankInfoItem);
                mPlayerRankInfoItem = null;
            }
        }
    }
}
