/*
 * Queues pop-up dialogs by type and shows them one at a time. Open inserts an entry by weight, and
 * when nothing is showing, Update opens the head of the queue a few frames later. The shown entry
 * stays at the head until an EN_DELEGATE_UI_CLOSE event names its type; the handler then removes
 * it and opens the next one at once. mUIOpening tracks whether a queued dialog is showing or about
 * to show.
 */
using System;
using System.Collections.Generic;
namespace PridaTec
{
    public class DelegateOpenUIMgr : Singleton<DelegateOpenUIMgr>
    {
        public enum DelegateOpenUIType
        { 
            None = 0,
            ConditionPrompt,//需要条件触发的弹窗
            Count
        }

        private EventReceiver mEventReceiver;
        /// <summary>
        /// One list per type, indexed by the enum value. The head of a list is the dialog that is
        /// showing or about to show.
        /// </summary>
        public List<DelegateBaseUI>[] mAllDelegateOpenUI = new List<DelegateBaseUI>[(int)DelegateOpenUIType.Count];
        /// <summary>
        /// Frames left before a delayed open. Open sets it to 3, so the dialog opens on the third
        /// Update call.
        /// </summary>
        private int mDelayOpenCount = -1;
        private bool mUIOpening = false;
        /// <summary>
        /// Type waiting for the delayed open. None means nothing is waiting, so Update only fires
        /// for other types.
        /// </summary>
        private DelegateOpenUIType mDelayOpenType = DelegateOpenUIType.None;

        public DelegateOpenUIMgr()
        {
            for(int i = 0;i < mAllDelegateOpenUI.Length;++i)
            {
                mAllDelegateOpenUI[i] = new List<DelegateBaseUI>();
            }
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_DELEGATE_UI_CLOSE);
        }

        public void Clear()
        {
            for (int i = 0; i < mAllDelegateOpenUI.Length; ++i)
            {
                mAllDelegateOpenUI[i].Clear();
            }
            // The delay fields are not reset; a pending delayed open then finds an empty list, and
            // _Open does nothing.
            mUIOpening = false;
        }

        /// <summary>
        /// The new entry goes before the first entry of lower weight, but never before a dialog that
        /// is already showing, so equal weights keep their arrival order when the list is already sorted.
        /// </summary>
        public void Open(DelegateBaseUI ui)
        {
            List<DelegateBaseUI> uis = mAllDelegateOpenUI[(int)ui.mType];
            int length = uis.Count;
            // While the delayed open is still pending for this type, the scan starts at 0, so a
            // heavier entry can take the head before anything shows. Once a dialog is showing, the
            // scan starts at 1 to keep that head in place. With weights [10 showing, 5], a new 5
            // goes to the end and a new 10 goes to index 1.
            for (int i = (mUIOpening && mDelayOpenType != ui.mType) ? 1 : 0;i < uis.Count;++i)
            {
                if(ui.mWeight > uis[i].mWeight)
                {
                    length = i;
                    break;
                }
            }
            uis.Insert(length, ui);

            if (mUIOpening == false)
            {
                mDelayOpenCount = 3;
                mDelayOpenType = ui.mType;
                mUIOpening = true;
            }
        }

        public void Update()
        { 
            if(mDelayOpenType != DelegateOpenUIType.None)
            {
                if(--mDelayOpenCount <= 0)
                {
                    _Open(mDelayOpenType);
                    mDelayOpenType =  DelegateOpenUIType.None;
                }
            }
        }

        private void _Open(DelegateOpenUIType type)
        {
            // Shows the head without removing it; removal waits for the close event.
            if (mAllDelegateOpenUI[(int)type].Count > 0)
                mAllDelegateOpenUI[(int)type][0].Open();
        }

        private bool OnEvent(Event evt)
        {
            EEventName eType = evt.GetName();
            switch (eType)
            {
                case EEventName.EN_DELEGATE_UI_CLOSE:
                    {
                        mUIOpening = false; 
                        // The event's Type parameter picks the list whose head just closed.
                        DelegateOpenUIType uiType = (DelegateOpenUIType)evt.GetParam("Type");
                        if(mAllDelegateOpenUI[(int)uiType].Count > 0)
                        {
                            mAllDelegateOpenUI[(int)uiType].RemoveAt(0);
                        }
                        // The next dialog opens at once, with no frame delay. With an empty list,
                        // mUIOpening turns false and _Open does nothing.
                        mUIOpening = mAllDelegateOpenUI[(int)uiType].Count > 0;
                        _Open(uiType);
                        break;
                    }
            }
            return true;
        }
    }
}
