/*
 * Base entry for DelegateOpenUIMgr: higher mWeight goes earlier in the queue, and Open shows the
 * dialog.
 */
using UnityEngine;

namespace PridaTec
{
    public class DelegateBaseUI
    {
        /// <summary>
        /// Default weight 1. DelegateNewLevelUpUI uses 5 and DelegatePrizeDialogUI uses 10, so
        /// those go ahead of weight-1 entries.
        /// </summary>
        public int mWeight = 1;
        public DelegateOpenUIMgr.DelegateOpenUIType mType = DelegateOpenUIMgr.DelegateOpenUIType.None;
        public virtual void Open() { }
    }
}
