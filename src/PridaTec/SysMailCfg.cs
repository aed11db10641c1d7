/*
 * Turns one split text row into a mail template and fills its numbered placeholders. While the
 * game runs, the constructor may swap title, sender and text for string-table entries keyed by the
 * row's last three items; GetTitle and GetContent then replace {0}, {1}, … with list items.
 */
using System;
namespace PridaTec
{
    public class SysMailCfg
    {
        public int ID;
        public string title;
        public string sender;
        public string iconAtalas;
        public string iconImg;
        public string text;
        public SysMailCfg(string[] items)
        {
            // Item 0 is skipped; items 1 to 6 give ID, title, sender, two icon names and text.
            int index = 1;
            ID = Convert.ToInt32(items[index++]);
            title = items[index++];
            sender = items[index++];
            iconAtalas = items[index++];
            iconImg = items[index++];
            text = items[index++];

            // A "|...|" marker fourth from the end flags the last three items as string ids; a
            // zero id keeps the row's own text.
            if (UnityEngine.Application.isPlaying && items.Length - 4 > 0 && items[items.Length - 4] == "|...|")
            {
                uint[] si = new uint[3]; si[0] = Convert.ToUInt32(items[items.Length - 3]); si[1] = Convert.ToUInt32(items[items.Length - 2]); si[2] = Convert.ToUInt32(items[items.Length - 1]);
                if (si[0] != 0) { title = StrTable.getStr(si[0], "Sys_MailConfig.txt"); }
                if (si[1] != 0) { sender = StrTable.getStr(si[1], "Sys_MailConfig.txt"); }
                if (si[2] != 0) { text = StrTable.getStr(si[2], "Sys_MailConfig.txt"); }
            }
        }
        public string GetTitle(System.Collections.Generic.List<string> titleParam)
        {
            string _titie = title;
            // Stops at the first missing placeholder: for "{0} {2}" with three params, {1} is
            // absent, so {2} stays.
            for (int i = 0; i < titleParam.Count; i++)
            {
                string strI = "{" + string.Format("{0}", i) + "}";
                int index = _titie.IndexOf(strI);
                if (index < 0)
                    break;
                _titie = _titie.Replace(strI, titleParam[i]);
            }
            return _titie;
        }

        public string GetContent(System.Collections.Generic.List<string> Param)
        {
            string _content = text;
            // Same rule as GetTitle; an empty list returns text unchanged.
            for (int i = 0; i < Param.Count; i++)
            {
                string strI = "{" + string.Format("{0}", i) + "}";
                int index = _content.IndexOf(strI);
                if (index < 0)
                    break;
                _content = _content.Replace(strI, Param[i]);
            }
            return _content;
        }
    }
}
