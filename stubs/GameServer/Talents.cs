// Stand-in for the game's server: talent pages (job J29): adding a page for InBornCfg.txt's price,
// renaming and resetting one, and the stars left to place. The constellation's stars themselves are
// picked in the 3D scene, which the stand-in engine cannot pick in (see the report), so no star is
// ever placed here.
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// A new empty page, for OpenTianFuCost's price at the page count; the reply's ret is the new
        /// page's index (0 tells the client it failed, page 0 being the first page).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgInbornAddNew)]
        private void OnInbornAddNew()
        {
            MsgCommonRet ret = new MsgCommonRet();
            string[] prices = KeyValueRows("InBornCfg.txt").Find(r => r[0] == "OpenTianFuCost")[1].Split('_');
            int count = Data.Info.inborns.Count;
            if (count < prices.Length && SpendDiamonds(int.Parse(prices[count])))
            {
                MsgInbornInfo page = new MsgInbornInfo();
                page.idx = count;
                Data.Info.inborns.Add(page);
                PlayerData.FillEmpty(page);
                Save();
                ret.ret = count;
            }
            Reply(NET_MSG_S2C.NET_SCMsgInbornAddNew_Ret, ret);
        }

        [Answers(NET_MSG_C2S.NET_CSMsgInbornRename)]
        private void OnInbornRename(MsgInbornRename rename)
        {
            MsgInbornInfo page = Data.Info.inborns.Find(p => p.idx == rename.idx);
            if (page == null)
            {
                return;
            }
            page.name = rename.new_name;
            Save();
            rename.ret = true;
            Reply(NET_MSG_S2C.NET_SCMsgInbornRename_Ret, rename);
        }

        /// <summary>Empties a page for ResetTianFuCost diamonds.</summary>
        [Answers(NET_MSG_C2S.NET_CSMsgInbornReset)]
        private void OnInbornReset(MsgInbornStarIndex reset)
        {
            MsgInbornInfo page = Data.Info.inborns.Find(p => p.idx == reset.idx);
            if (page == null || !SpendDiamonds(int.Parse(KeyValueRows("InBornCfg.txt").Find(r => r[0] == "ResetTianFuCost")[1])))
            {
                return;
            }
            page.star_list.Clear();
            page.name = "";
            Save();
            MsgCommonRet ret = new MsgCommonRet();
            ret.ret = reset.idx;
            Reply(NET_MSG_S2C.NET_SCMsgInbornReset_Ret, ret);
        }

        /// <summary>No star is waiting to be placed.</summary>
        [Answers(NET_MSG_C2S.NET_CSMsgInbornGetStarLeft)]
        private void OnInbornGetStarLeft()
        {
            Reply(NET_MSG_S2C.NET_SCMsgInbornGetStarCnt_Ret, new MsgInbornGetStarLeft());
        }
    }
}
