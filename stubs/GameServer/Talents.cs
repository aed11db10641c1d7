// Stand-in for the game's server: talent pages (job J29): adding a page for InBornCfg.txt's price,
// renaming and resetting one, the stars left to place, and a star lit, refined and upgraded. The
// constellation's stars are picked in the 3D scene, which the stand-in engine cannot pick in, so
// those three requests never come from the Launcher.
using System;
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

        /// <summary>
        /// Lights a star of a page for one talent point (the client counts a point down on
        /// success); a star lit already, or no point left, is refused with its error.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgInbornOpen)]
        private void OnInbornOpen(MsgInbornStarIndex index)
        {
            MsgInbornInfo page = Data.Info.inborns.Find(p => p.idx == index.idx);
            if (page == null)
            {
                return;
            }
            MsgInbornOpen ret = new MsgInbornOpen();
            ret.index = index;
            if (InbornStar(page, index) != null)
            {
                ret.error_code = EInbornOpenErrorType.E_IOET_OPENED;
            }
            else if (!AddAttri(EAttriType.EAT_INBORN_XIN_LING, -1))
            {
                ret.error_code = EInbornOpenErrorType.E_IOET_XIN_LING;
            }
            else
            {
                MsgStarInfo star = new MsgStarInfo();
                star.index = index;
                star.pin_zhi = PinZhi.White;
                page.star_list.Add(star);
                Save();
                ret.error_code = EInbornOpenErrorType.E_IOET_SUCCESS;
                ret.pin_zhi = star.pin_zhi;
            }
            Reply(NET_MSG_S2C.NET_SCMsgInbornOpen_Ret, ret);
        }

        /// <summary>
        /// Refines a lit star: one quality more a roll (ten for the ten-roll, up to golden), for
        /// GlobalSetup's refining goods (mXilianID), one a roll, two when the quality is locked.
        /// A golden star answers is_max. Without the goods the price is InBornXiLianCost.txt's
        /// diamonds, a table that does not ship, so nothing is refined.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgInbornXiLian)]
        private void OnInbornXiLian(MsgInbornXiLian xiLian)
        {
            MsgInbornInfo page = Data.Info.inborns.Find(p => p.idx == xiLian.index.idx);
            MsgStarInfo star = page == null ? null : InbornStar(page, xiLian.index);
            if (star == null)
            {
                return;
            }
            int rolls = xiLian.only_one ? 1 : 10;
            xiLian.is_max = star.pin_zhi >= PinZhi.Golden;
            if (!xiLian.is_max)
            {
                if (!TakeGoods(ClientSetting("GlobalSetup_CH.txt", "mXilianID"), rolls * (xiLian.is_lock ? 2 : 1)))
                {
                    return;
                }
                star.pin_zhi = (PinZhi)Math.Min((int)PinZhi.Golden, (int)star.pin_zhi + rolls);
                Save();
            }
            xiLian.pin_zhi = star.pin_zhi;
            Reply(NET_MSG_S2C.NET_SCMsgInbornXiLian_Ret, xiLian);
        }

        /// <summary>
        /// A lit star takes the quality asked for, if it is below it (else E_IUET_PIN_ZHI; an unlit
        /// star E_IUET_INDEX). Its stardust price is InBornPinZhiUpCfg.txt's, a table that does not
        /// ship, so none is taken.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgInbornUpgrade)]
        private void OnInbornUpgrade(MsgInbornUpgrade upgrade)
        {
            MsgInbornInfo page = Data.Info.inborns.Find(p => p.idx == upgrade.index.idx);
            MsgStarInfo star = page == null ? null : InbornStar(page, upgrade.index);
            if (star == null)
            {
                upgrade.error_type = EInbornUpgradeErrorType.E_IUET_INDEX;
            }
            else if (star.pin_zhi >= upgrade.pin_zhi)
            {
                upgrade.error_type = EInbornUpgradeErrorType.E_IUET_PIN_ZHI;
            }
            else
            {
                star.pin_zhi = upgrade.pin_zhi;
                Save();
                upgrade.error_type = EInbornUpgradeErrorType.E_IUET_SUCCESS;
            }
            Reply(NET_MSG_S2C.NET_SCMsgInbornUpgrade_Ret, upgrade);
        }

        /// <summary>A page's star at a constellation (id) and place (star_id), or null while unlit.</summary>
        private static MsgStarInfo InbornStar(MsgInbornInfo page, MsgInbornStarIndex index)
        {
            return page.star_list.Find(s => s.index.id == index.id && s.index.star_id == index.star_id);
        }

        /// <summary>No star is waiting to be placed.</summary>
        [Answers(NET_MSG_C2S.NET_CSMsgInbornGetStarLeft)]
        private void OnInbornGetStarLeft()
        {
            Reply(NET_MSG_S2C.NET_SCMsgInbornGetStarCnt_Ret, new MsgInbornGetStarLeft());
        }
    }
}
