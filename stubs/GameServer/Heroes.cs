// Stand-in for the game's server: the player's heroes (jobs J22, J23): star-up for cards and gold,
// universal-card exchange, and the heroes' comment boards. Costs are the client's HeroStarUp.txt
// (by the hero's quality in HeroAttri.txt).
using System.Collections.Generic;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// One star more, for the cards and gold HeroStarUp.txt asks at the hero's quality and
        /// present star; too few of either changes nothing.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestWuJiangStarLevelUp)]
        private void OnWuJiangStarLevelUp(MsgWuJiangStarLevelUp request)
        {
            CMsgWuJiang hero = Data.Info.vWuJiangs.Find(w => w.index == request.wujiangid);
            if (hero == null)
            {
                return;
            }
            string quality = TableRows("HeroAttri.txt").Find(r => r[0] == hero.index.ToString())[7];
            string[] cost = TableRows("HeroStarUp.txt").Find(r => r.Length > 3 && r[0] == quality && r[1] == hero.stars.ToString());
            if (cost == null || hero.cardnum < int.Parse(cost[2]) || !ChangeMoney(MoneyType.MT_JinBi, -int.Parse(cost[3])))
            {
                return;
            }
            hero.cardnum -= int.Parse(cost[2]);
            hero.stars++;
            Save();
            HeroAttri(hero.index, EWuJiangAttriType.EWJAT_CARDNUM, hero.cardnum);
            HeroAttri(hero.index, EWuJiangAttriType.EWJAT_CURSTAR, hero.stars);
        }

        /// <summary>
        /// Universal cards (the goods "WNKP1", as the client counts them) become a hero's cards:
        /// Count cards, each worth the universal cards that HeroStarUp.txt's exchange rows name for
        /// the hero's quality (green, blue, purple, gold).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestChangeCardNum)]
        private void OnRequestChangeCardNum(CCMsgCardInfo request)
        {
            CMsgWuJiang hero = Data.Info.vWuJiangs.Find(w => w.index == request.WuJiangID);
            if (hero == null || request.Count <= 0)
            {
                return;
            }
            int quality = int.Parse(TableRows("HeroAttri.txt").Find(r => r[0] == hero.index.ToString())[7]);
            List<string[]> exchange = TableRows("HeroStarUp.txt").FindAll(r => r.Length == 2);
            int rate = quality >= 2 && quality <= 5 ? int.Parse(exchange[quality - 1][1]) : 0;
            if (rate == 0 || !TakeGoods("WNKP1", rate * request.Count))
            {
                return;
            }
            hero.cardnum += request.Count;
            Save();
            HeroAttri(hero.index, EWuJiangAttriType.EWJAT_CARDNUM, hero.cardnum);
        }

        /// <summary>A hero's comment board: each comment's count, and the player's own picks.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestHeroComment)]
        private void OnRequestHeroComment(MsgHeroComment request)
        {
            MsgHeroCommentList board = new MsgHeroCommentList();
            board.comment.AddRange(Data.HeroComments.comment.FindAll(c => c.wujiangid == request.wujiangid));
            board.playercomment.Add(HeroPicks(request.wujiangid));
            Reply(NET_MSG_S2C.NET_CCMsgRequestHeroComment_Ret, board);
        }

        /// <summary>The player's picks on a hero's board, as sent; each count follows by one.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgHeroComment)]
        private void OnHeroComment(MsgHeroCommentList post)
        {
            foreach (MsgHeroCommentInfo sent in post.playercomment)
            {
                MsgHeroCommentInfo picks = HeroPicks(sent.wujiangid);
                foreach (int id in picks.commentid.FindAll(id => !sent.commentid.Contains(id)))
                {
                    HeroCommentCount(sent.wujiangid, id).count--;
                }
                foreach (int id in sent.commentid.FindAll(id => !picks.commentid.Contains(id)))
                {
                    HeroCommentCount(sent.wujiangid, id).count++;
                }
                picks.commentid.Clear();
                picks.commentid.AddRange(sent.commentid);
            }
            Save();
        }

        private MsgHeroCommentInfo HeroPicks(int hero)
        {
            MsgHeroCommentInfo picks = Data.HeroComments.playercomment.Find(p => p.wujiangid == hero);
            if (picks == null)
            {
                picks = new MsgHeroCommentInfo();
                picks.wujiangid = hero;
                Data.HeroComments.playercomment.Add(picks);
            }
            return picks;
        }

        private MsgHeroCommentList.CommentCount HeroCommentCount(int hero, int comment)
        {
            MsgHeroCommentList.CommentCount count = Data.HeroComments.comment.Find(c => c.wujiangid == hero && c.commentid == comment);
            if (count == null)
            {
                count = new MsgHeroCommentList.CommentCount();
                count.wujiangid = hero;
                count.commentid = comment;
                Data.HeroComments.comment.Add(count);
            }
            return count;
        }

        private void HeroAttri(int index, EWuJiangAttriType type, int value)
        {
            CCSMsgWuJiangAttriUpdate update = new CCSMsgWuJiangAttriUpdate();
            update.Index = index;
            update.Type = type;
            update.iValue = value;
            Reply(NET_MSG_S2C.NET_CSMsgWuJiangAttriUpdate, update);
        }
    }
}
