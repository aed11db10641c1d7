// Stand-in for the game's server: the player panel (rename, look, head frame, gift codes, guild id).
using System;
using System.Collections.Generic;
using System.IO;
using NetProto;
using PublicEnum;

namespace GameServer
{
    /// <summary>A gift code the server accepts once, and the head frame and experience it gives (0: none).</summary>
    public class GiftCode
    {
        public string Key;
        public int HeadFrame;
        public int Exp;
        public bool Used;
    }

    public partial class PlayerData
    {
        /// <summary>The gift codes this server knows.</summary>
        public List<GiftCode> GiftCodes = new List<GiftCode>();
    }

    public partial class StandInServer
    {
        /// <summary>The guild id shown in the player panel (0 when not in a guild).</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestUnionBrefInfo)]
        private void OnRequestUnionBrefInfo()
        {
            MsgRequestUnionBrefInfo ret = new MsgRequestUnionBrefInfo();
            ret.union_guid = Data.Info.UnionGuid;
            Reply(NET_MSG_S2C.NET_CCMsgRequestUnionBrefInfo_Ret, ret);
        }

        /// <summary>
        /// Any name is free (there is no other player). The diamonds it costs are the client's
        /// table's (GlobalSetup mMainPlayerChangeNameCostRMB), spent from the blue ones first.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgModifyRoleName)]
        private void OnModifyRoleName(CCMsgPlayerName name)
        {
            if (!SpendDiamonds(int.Parse(ClientSetting("GlobalSetup_CH.txt", "mMainPlayerChangeNameCostRMB"))))
            {
                return;
            }
            Data.Name = name.PlayerName;
            Save();

            CCMsgModifyRoleName_Ret ret = new CCMsgModifyRoleName_Ret();
            ret.retCode = 0;
            ret.newName = name.PlayerName;
            Reply(NET_MSG_S2C.NET_CCMsgModifyRoleName_Ret, ret);
            CCMsgUpdatePlayerRoleName update = new CCMsgUpdatePlayerRoleName();
            update.dynID = Data.DynId;
            update.newName = name.PlayerName;
            Reply(NET_MSG_S2C.NET_CCMsgUpdatePlayerRoleName, update);
        }

        /// <summary>The main player's model and head become the chosen hero's.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestReplaceResID)]
        private void OnRequestReplaceResID(CCMsgWuJiangIndex index)
        {
            Data.ResId = index.WuJiangIndex;
            Save();
            MsgKeyValue ret = new MsgKeyValue();
            ret.key = Data.DynId;
            ret.value = index.WuJiangIndex;
            Reply(NET_MSG_S2C.NET_CCMsgUpdateResID, ret);
            PushProfileAttribute(EAttriType.EAT_RES_ID, index.WuJiangIndex);
        }

        /// <summary>The head frame in use, as sent.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgChangeTouXiangKuangID)]
        private void OnChangeTouXiangKuangID(MsgChangeTouXiangKuangID change)
        {
            Data.Info.curtouxiangkuangid = change.TouXiangKuangID;
            Save();
            MsgChangeTouXiangKuangIDRet ret = new MsgChangeTouXiangKuangIDRet();
            ret.ret = change.TouXiangKuangID;
            Reply(NET_MSG_S2C.NET_CCMsgChangeTouXiangKuangID_Ret, ret);
        }

        /// <summary>
        /// A known code is taken once; a used one answers KeyUsed and an unknown one
        /// GIFT_PACK_RET_Count. A code with a head frame gives it (the client then puts it on), one
        /// with experience gives that.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsg_RequestGiftPack)]
        private void OnRequestGiftPack(CMsgRequestGiftPack request)
        {
            GiftCode code = Data.GiftCodes.Find(c => c.Key == request.key);
            CMsgGiftPackRet ret = new CMsgGiftPackRet();
            if (code == null)
            {
                ret.ret = GIFT_PACK_RET.GIFT_PACK_RET_Count;
            }
            else if (code.Used)
            {
                ret.ret = GIFT_PACK_RET.GIFT_PACK_RET_KeyUsed;
            }
            else
            {
                code.Used = true;
                ret.ret = GIFT_PACK_RET.GIFT_PACK_RET_OK;
                if (code.HeadFrame != 0)
                {
                    Data.Info.touxiangkuangid.Add(code.HeadFrame);
                }
                Save();
            }
            Reply(NET_MSG_S2C.NET_CCMsg_RequestGiftPack_Ret, ret);
            if (ret.ret == GIFT_PACK_RET.GIFT_PACK_RET_OK && code.HeadFrame != 0)
            {
                PushProfileAttribute(EAttriType.EAT_TOUXIANGKUANGID, code.HeadFrame);
            }
            if (ret.ret == GIFT_PACK_RET.GIFT_PACK_RET_OK && code.Exp != 0)
            {
                GainExp(code.Exp);
            }
        }

        /// <summary>
        /// Adds experience; each level's experience in the client's RoleLevelUpgrade.txt that it
        /// fills is spent on one level more (up to the table's last level).
        /// </summary>
        private void GainExp(int exp)
        {
            if (exp == 0)
            {
                return;
            }
            Dictionary<int, int> levelExp = new Dictionary<int, int>();
            foreach (string[] row in TableRows("RoleLevelUpgrade.txt"))
            {
                levelExp[int.Parse(row[0])] = int.Parse(row[1]);
            }
            int level = Data.Info.level;
            Data.Info.cur_exp += exp;
            while (levelExp.ContainsKey(Data.Info.level + 1) && Data.Info.cur_exp >= levelExp[Data.Info.level])
            {
                Data.Info.cur_exp -= levelExp[Data.Info.level];
                Data.Info.level++;
            }
            Save();
            PushProfileAttribute(EAttriType.EAT_CUR_EXP, Data.Info.cur_exp);
            if (Data.Info.level != level)
            {
                PushProfileAttribute(EAttriType.EAT_LEVEL, Data.Info.level);
            }
        }

        /// <summary>A `key<tab>value` line of a client table (copied beside the program).</summary>
        private static string ClientSetting(string table, string key)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "GameData", table);
            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split('\t');
                if (pair.Length >= 2 && pair[0].Trim() == key)
                {
                    return pair[1].Trim();
                }
            }
            throw new KeyNotFoundException(key + " in " + path);
        }

        private void PushProfileAttribute(EAttriType type, int value)
        {
            CCSMsgAttriUpdate update = new CCSMsgAttriUpdate();
            update.type = type;
            update.iValue = value;
            Push(NET_MSG_S2C.NET_CSMsgAttriUpdate, update);
        }
    }
}
