/*
 * One row of the level ranking. It shows the rank number, head frame, an avatar block with level,
 * name and a union or server line, and the level, and it asks the server for that player's info
 * when clicked. Refresh builds new number and avatar widgets from the entry on every call.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class LevelRankListItem : SubBaseUI
    {
        TexRankNumberUI texNumber;
        WuJiangTouXiangUI touXiang;
        int playerGuid;

        private string mRank = "Rank";
        private string mTouXiang = "TouXiang";
        /// <summary>
        /// The FightPower child is reused here to show the level.
        /// </summary>
        private string mLevel = "FightPower";

        public LevelRankListItem(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            UIEventListener.Get(mRoot).onClick = OnClick;
        }
        public override void Destory()
        {
            // The root GameObject is destroyed at once, before base teardown.
            Object.DestroyImmediate(mRoot);
            base.Destory();
        }

        public void Refresh(NetProto.MsgRankItem info, bool isSelf)
        {
            // Saved for OnClick, with the guid cast to int.
            playerGuid = (int)info.guid;

            ArenaRankListItem.RefreshTouXiangKuang(mRoot, info.tou_xiang_kuang);

            texNumber = new TexRankNumberUI(mBaseUI, mRoot.transform.FindChild(mRank).gameObject, info.rank);
            
            // The player's own row gets a different background sprite.
            if (isSelf)
            {
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao02");
            }
            else
            {
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao01");
            }

            WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.res_id);
            Dictionary<eUIElemet, object> param = new Dictionary<eUIElemet, object>();
            param.Add(eUIElemet.TouXiang, cfg);
            param.Add(eUIElemet.Level, info.level);
            param.Add(eUIElemet.Name, info.name);
            // The union name is used first, then the server name, then a fixed string-table text.
            if (!string.IsNullOrEmpty(info.union_name))
            {
                param.Add(eUIElemet.UnionName, string.Format(StrTable.getStr(101246U), info.union_name));
            }
            else if (!string.IsNullOrEmpty(info.server_name))
            {
                param.Add(eUIElemet.UnionName, string.Format(StrTable.getStr(101247U), info.server_name));
            }
            else
            {
                param.Add(eUIElemet.UnionName, StrTable.getStr(101248U));
            }
            touXiang = new WuJiangTouXiangUI(mBaseUI, mRoot.transform.FindChild(mTouXiang).gameObject, param);
            // A level of 35 shows as "Lv.35".
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLevel).text = string.Format("Lv.{0}", info.level);
        }

        /// <summary>
        /// Sends the saved guid in a MsgInt as a friend-info request; no reply is handled here.
        /// </summary>
        private void OnClick(GameObject go)
        {
            NetProto.MsgInt msg = new NetProto.MsgInt();
            msg.value = playerGuid;

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgGetFriendInfo, msg);
        }
    }
}
