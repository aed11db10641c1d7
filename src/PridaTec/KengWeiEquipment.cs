/*
 * Parses one equipment row from split text tokens: fourteen fields after the "#" marker, with
 * quality and type cast from integers. While the game is running, an optional string-table id can
 * replace the name.
 */
using UnityEngine;
using System;
using NetProto;
using ResourceControl;
namespace PridaTec
{
    public class KengWeiEquipment
    {
        public string id;
        public string name;
        public string dis;
        public string tuji;
        public string tubiao;
        public int kengwei_index;
        public PinZhi pinzhi;
        public EEquipmentType type;
        public string juexing;
        public float initAtt;
        public float initSpell;
        public float initArmor;
        public float initSpellres;
        public float initHp;
        public KengWeiEquipment(string[] items)
        {
            // Needs at least fifteen tokens; int.Parse and float.Parse use the current culture and
            // throw on malformed text.
            int Index = 1;
            id = items[Index++];
            name = items[Index++];
            dis = items[Index++];
            tuji = items[Index++];
            tubiao = items[Index++];
            kengwei_index = int.Parse(items[Index++]);
            pinzhi = (PinZhi)int.Parse(items[Index++]);
            type = (EEquipmentType)int.Parse(items[Index++]);
            juexing = items[Index++];
            initAtt = float.Parse(items[Index++]);
            initSpell = float.Parse(items[Index++]);
            initArmor = float.Parse(items[Index++]);
            initSpellres = float.Parse(items[Index++]);
            initHp = float.Parse(items[Index++]);

            // A "|...|" token second from the end marks the last token as a string-table id for
            // the name; an id of 0 keeps the name from the file.
            if (Application.isPlaying)
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint StrID = Convert.ToUInt32(items[items.Length - 1]);
                    if (StrID != 0)
                        name = StrTable.getStr(StrID, "KengWeiEquipment.txt");
                }
        }
    }
}
