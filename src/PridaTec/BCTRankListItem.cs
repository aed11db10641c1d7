/*
 * Fills one ranking row from a MsgRankItem and, when the row is clicked, sends a friend-info
 * request for that row's player. Refresh stores the player's guid and draws the rank number,
 * highlight bar, portrait block and score. OnClick, wired in the constructor, reads the stored
 * guid, so a click sends the guid from the row's most recent Refresh.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class BCTRankListItem : SubBaseUI
    {
        TexRankNumberUI texNumber;
        WuJiangTouXiangUI touXiang;
        int playerGuid;

        private string mRank = "Rank";
        private string mTouXiang = "TouXiang";
        private string mLevel = "FightPower";

        public BCTRankListItem(BaseUI baseUI, GameObject root) : base(baseUI, root)
        {
            UIEventListener.Get(mRoot).onClick = OnClick;
        }

        /// <summary>
        /// Destroys the row's GameObject immediately, before base cleanup, so the row cannot be
        /// used afterwards; BCTRankList calls this when it trims rows or tears down.
        /// </summary>
        public override void Destory()
        {
            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }

        public void Refresh(MsgRankItem info, bool isSelf)
        {
            // The guid is narrowed to int because OnClick sends it as the request key.
            playerGuid = (int)info.guid;
            ArenaRankListItem.RefreshTouXiangKuang(mRoot, info.tou_xiang_kuang);
            // 排名
            texNumber = new TexRankNumberUI(mBaseUI, mRoot.transform.FindChild(mRank).gameObject, info.rank);
            // 高亮条
            if ( isSelf)
            {
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao02");
            }
            else
            {
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao01");
            }

            // 头像
            WuJiangPropertyCfg wuJiangPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.res_id);
            // Builds the parameter set that WuJiangTouXiangUI applies; only the keys added here
            // change the portrait block, and each Refresh builds a new portrait and rank-number
            // object.
            System.Collections.Generic.Dictionary<eUIElemet, object> wuJiangTouXiangParams = 
                new System.Collections.Generic.Dictionary<eUIElemet, object>();
            wuJiangTouXiangParams.Add(eUIElemet.TouXiang, wuJiangPropertyCfg);
            // 等级（战力）
            wuJiangTouXiangParams.Add(eUIElemet.Level, info.level);
            // 武将名
            wuJiangTouXiangParams.Add(eUIElemet.Name, info.name);
            // The affiliation line prefers the union name, then falls back to the server name,
            // then to a fixed text, so a row that has both shows only the union.
            if (!string.IsNullOrEmpty(info.union_name))
            {
                wuJiangTouXiangParams.Add(eUIElemet.UnionName, string.Format(StrTable.getStr(101246), info.union_name));
            }
            else if (!string.IsNullOrEmpty(info.server_name))
            {
                wuJiangTouXiangParams.Add(eUIElemet.UnionName, string.Format(StrTable.getStr(101247), info.server_name));
            }
            else
            {
                wuJiangTouXiangParams.Add(eUIElemet.UnionName, StrTable.getStr(101248));
            }
            touXiang = new WuJiangTouXiangUI(mBaseUI, mRoot.transform.FindChild(mTouXiang).gameObject, wuJiangTouXiangParams);
            //战力
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLevel).text = string.Format(StrTable.getStr(101262), info.score);
        }

        private void OnClick(GameObject go)
        {
            MsgKeyValue msgKeyValue = new MsgKeyValue();
            msgKeyValue.key = playerGuid;
            msgKeyValue.value = 12;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgGetFriendInfo, msgKeyValue);
        }
    }
}
