/*
 * Builds one coin-purchase result row from a server reply and adds it to a table. It shows the
 * diamonds spent, the coins gained and a multiplier whose color depends on its value.
 */
using UnityEngine;
namespace PridaTec
{
    public class JinBiReward
    {
        private GameObject objJinBiReward;
        /// <summary>
        /// The six multipliers that have a color; any other value only logs an error.
        /// </summary>
        private int[] mRodio = { 1, 2, 3, 4, 5, 10 };
        private string mJinBiRewardUIName = "GetJinBiReward";
        private string mZuanShiCount = "ZuanShiCount";
        private string mJinBiCount = "JinBiCount";
        private string mBaoJiRatio = "BaoJi/ratio";
        private string mBaoJi = "BaoJi";

        public JinBiReward(UITable parent, NetProto.CCMsgBuyJinBi_OneRet msg)
        {
            if (objJinBiReward == null)
            {
                objJinBiReward = UnityEngine.GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mJinBiRewardUIName)) as GameObject;

            }
            int couunt = 0;
            // Diamond count for this purchase, keyed by msg.curtime; a missing key leaves 0.
            Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi.TryGetValue(msg.curtime, out couunt);
            objJinBiReward.transform.FindChild(mZuanShiCount).GetComponent<UILabel>().text = couunt.ToString();
            objJinBiReward.transform.FindChild(mJinBiCount).GetComponent<UILabel>().text = msg.addJinbi.ToString();
            // 1 and 2 show white, 3 and 4 show CommonUtils.Color.bule, and 5 and 10 show purple;
            // for example 4 shows a colored "4".
            if (msg.ratio == mRodio[0] || msg.ratio == mRodio[1])
            {
                if(msg.ratio==1)
                {         
                    // A multiplier of 1 hides the BaoJi node, so only values of 2 and above show
                    // it.
                    objJinBiReward.transform.FindChild(mBaoJi).gameObject.SetActive(false);
                }
                   objJinBiReward.transform.FindChild(mBaoJiRatio).GetComponent<UILabel>().text = CommonUtils.ColorText(msg.ratio.ToString(), CommonUtils.Color.white);
            }
            else if (msg.ratio == mRodio[2] || msg.ratio == mRodio[3])
            {
               objJinBiReward.transform.FindChild(mBaoJiRatio).GetComponent<UILabel>().text = CommonUtils.ColorText(msg.ratio.ToString(), CommonUtils.Color.bule);
            }
            else if (msg.ratio == mRodio[4] || msg.ratio == mRodio[5])
            {
               objJinBiReward.transform.FindChild(mBaoJiRatio).GetComponent<UILabel>().text = CommonUtils.ColorText(msg.ratio.ToString(), CommonUtils.Color.purple);
            }
            else
            {
                // An unlisted multiplier leaves the label text as it is in the prefab.
                Debug.LogError("没有找到该倍率对应的颜色  :  " + msg.ratio.ToString());
            }

            CommonUtils.AddChild(parent.gameObject, objJinBiReward);
            // Repositioning lays out the table again with the new row in it.
            parent.Reposition();
        }
    }
}
