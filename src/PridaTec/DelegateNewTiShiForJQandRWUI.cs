/*
 * Queued prompt whose opentype and mValue are filled by the caller after construction and passed
 * to the prompt screen when it is shown.
 */
using System.Collections.Generic;
namespace PridaTec
{
    public class DelegateNewTiShiForJQandRWUI : DelegateBaseUI
    {
        public int opentype;
        public List<string> mValue = new List<string>();
        public DelegateNewTiShiForJQandRWUI()
        {
            mType = PridaTec.DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt;
        }

        public override void Open()
        {
            // The mValue list instance is handed over as is, so entries added after queuing are
            // included.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTiShiForJQandRWUI>().Open(opentype, mValue);
        }
    }
}
