// Stand-in for the game's server: what the hero-growth replies (bag, summon, runes, seals,
// talents, black market, equipment, slots) share besides Wallet.cs and ClientTables.cs: their own
// counters, taking goods (with or without gold), new heroes and goods rows. Each change is saved
// by the caller and pushed to the client.
using System;
using System.Collections.Generic;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// Adds (or, negative, takes) an amount of a growth counter that CCSMsgAttriUpdate names
        /// (the currencies are Wallet.cs's) and tells the client the new value; false, changing
        /// nothing, when it would go below 0.
        /// </summary>
        private bool AddAttri(EAttriType type, int amount)
        {
            CMsgDetailPlayerInfo info = Data.Info;
            int value;
            switch (type)
            {
                case EAttriType.EAT_FuWenPow: value = info.FuWenPow; break;
                case EAttriType.EAT_FuWenJingHua: value = info.FuWenJingHua; break;
                case EAttriType.EAT_MO_WEN_JIN_CUI: value = info.mo_li_jin_cui; break;
                case EAttriType.EAT_INBORN_XIN_CHEN: value = info.xin_chen; break;
                case EAttriType.EAT_INBORN_XIN_LING: value = info.xing_ling; break;
                default: throw new ArgumentException("no counter for " + type);
            }
            value += amount;
            if (value < 0)
            {
                return false;
            }
            switch (type)
            {
                case EAttriType.EAT_FuWenPow: info.FuWenPow = value; break;
                case EAttriType.EAT_FuWenJingHua: info.FuWenJingHua = value; break;
                case EAttriType.EAT_MO_WEN_JIN_CUI: info.mo_li_jin_cui = value; break;
                case EAttriType.EAT_INBORN_XIN_CHEN: info.xin_chen = value; break;
                case EAttriType.EAT_INBORN_XIN_LING: info.xing_ling = value; break;
            }
            CCSMsgAttriUpdate update = new CCSMsgAttriUpdate();
            update.type = type;
            update.iValue = value;
            Push(NET_MSG_S2C.NET_CSMsgAttriUpdate, update);
            return true;
        }

        /// <summary>The count of goods the player holds by their table name.</summary>
        private int GoodsCount(string oriName)
        {
            CMsgGoods goods = Data.Info.mGoods.Find(g => g.oriName == oriName);
            return goods == null ? 0 : goods.count;
        }

        /// <summary>Takes goods (Wallet.cs's ChangeGoods); false, taking nothing, when fewer are held.</summary>
        private bool TakeGoods(string oriName, int count)
        {
            if (GoodsCount(oriName) < count)
            {
                return false;
            }
            ChangeGoods(oriName, -count);
            return true;
        }

        /// <summary>
        /// Takes the gold and the goods (name, count) if the player has them all; otherwise takes
        /// nothing and answers false.
        /// </summary>
        private bool SpendGoldAndGoods(int gold, List<KeyValuePair<string, int>> goods)
        {
            if (goods.Exists(g => GoodsCount(g.Key) < g.Value) || !ChangeMoney(MoneyType.MT_JinBi, -gold))
            {
                return false;
            }
            foreach (KeyValuePair<string, int> g in goods)
            {
                ChangeGoods(g.Key, -g.Value);
            }
            return true;
        }

        /// <summary>A hero card: a new hero is added (AddHero), one held gets a card more (Activities.cs's GiveHeroCard).</summary>
        private void GainHero(int index)
        {
            if (Data.Info.vWuJiangs.Exists(w => w.index == index))
            {
                GiveHeroCard(index);
            }
            else
            {
                AddHero(index);
            }
        }

        /// <summary>Adds a hero the player does not have yet (1 star) and tells the client.</summary>
        private void AddHero(int index)
        {
            if (Data.Info.vWuJiangs.Exists(w => w.index == index))
            {
                return;
            }
            CMsgWuJiang hero = new CMsgWuJiang();
            hero.index = index;
            hero.stars = 1;
            Data.Info.vWuJiangs.Add(hero);
            CMsgAddWuJiang add = new CMsgAddWuJiang();
            add.wjInfo = hero;
            add.isClientShow = true;
            Push(NET_MSG_S2C.NET_CCMsgAddWuJiang, add);
        }
    }
}
