/*
 * Holds the panel state for one opening: widget references found in Open, the free reroll count
 * from Refresh, the reward item views and the task chosen by AddTaskItem. Close releases it
 * through Destory and then drops the object.
 */
using System.Collections.Generic;

namespace PridaTec
{
    partial class UnionTaskUI
    {
        class NonPersistenLogicMember
        {
            public UITable mTaskItemTable;
            public UILabel mTaskDescLabel;
            public UILabel mTaskTargetTypeLabel;
            public UILabel mTaskCompletionLabel;
            public UILabel mRandomFreeCountLabel;
            public UILabel mRMBSpendLabel;
            public int remaindTime;

            /// <summary>
            /// Destroys each reward item view and nulls the list; Close discards the whole object
            /// right after, and the next Open builds a fresh one.
            /// </summary>
            public void Destory()
            {
                if (mDropItemUI != null)
                {
                    for (int index = 0; index < mDropItemUI.Count; index++)
                    {
                        mDropItemUI[index].Destory();
                    }
                    mDropItemUI.Clear();
                    mDropItemUI = null;
                }
            }


            public List<AnyItemUI> mDropItemUI = new List<AnyItemUI>();

            public NetProto.CMsgUoionTask mMsgUnionTaskInfo = new NetProto.CMsgUoionTask(); 
        }
    }
}
