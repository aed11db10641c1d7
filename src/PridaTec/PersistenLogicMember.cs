/*
 * Panel state that outlives a single opening; Init creates it once.
 */
namespace PridaTec
{
    partial class UnionTaskUI
    {
        public class PersistenLogicMember
        {
            public bool isReturnToUnionTaskPanel = false;       // 是否是从公会任务界面跳转过来的，如果是则退出公会副本后跳回到公会任务界面
        }
    }
}
