

/*
 * Holds a task's type, which defaults to TaskType.DailyActivity.
 */
namespace PridaTec
{
    public class TaskSystemInfo
    {
        // 任务类型
        public TaskType mTaskType = TaskType.DailyActivity;
    }

}
