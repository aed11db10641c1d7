/*
 * Fills one union ranking row. Refresh draws the rank through a TexRankNumberUI, picks a
 * highlighted background for the player's own row, and fills the icon, name, level, leader and
 * score from the item. Destory removes the row's root object immediately and then runs the base
 * cleanup.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class UnionRankListItem : SubBaseUI
    {
        private TexRankNumberUI texNumber;
        private string mRank = "Rank";
        private string mMasterName = "UnionMaster";
        private string mFightPower = "FightPower";

        public UnionRankListItem(BaseUI baseUI, UnityEngine.GameObject root)
            : base(baseUI, root)
        {
           
        }

        public override void Destory()
        {
            // DestroyImmediate removes the row at once rather than at the end of the frame, before
            // the base cleanup runs.
            UnityEngine.Object.DestroyImmediate(mRoot);
            base.Destory();
        }

        public void Refresh(MsgRankItem info, bool isSelf)
        {
            // The rank child is redrawn on every Refresh with a new TexRankNumberUI, so ranks 1 to
            // 3 appear as icons and larger ones as digits.
            texNumber = new TexRankNumberUI(mBaseUI, mRoot.transform.FindChild(mRank).gameObject,info.rank);
            // The player's own row uses background sprite PHB_liebiao02 and every other row uses
            // PHB_liebiao01.
            if (isSelf)
            {
                CommonUtils.SetIcon(mRoot.transform.FindChild("DiBan").gameObject.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao02");
            }
            else
            {
                CommonUtils.SetIcon(mRoot.transform.FindChild("DiBan").gameObject.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao01");
            }
            UnityEngine.Transform mHead = mRoot.transform.FindChild("TouXiang");
            CommonUtils.SetIcon( mHead.FindChild("Icon").gameObject.GetComponent<UISprite>(),Singleton<Union>.GetSingleton().Atlas, info.icon);
            mHead.FindChild("Name").gameObject.GetComponent<UILabel>().text = info.name;
            // The level is prefixed, so level 12 shows as "Lv.12".
            mHead.FindChild("Level").gameObject.GetComponent<UILabel>().text = string.Format("Lv.{0}",info.level);
            mRoot.transform.FindChild(mMasterName).gameObject.GetComponent<UILabel>().text = info.leader;
            mRoot.transform.FindChild(mFightPower).gameObject.GetComponent<UILabel>().text =info.score.ToString();
        }
    }
}
