/*
 * Task callbacks for setup with TaskClass data, progress values and completion. TaskType defines
 * only None.
 */
using UnityEngine;

public interface ITaskSection
{
    /*初始化-普通任务*/
    void OnTaskInit(TaskClass data);

    /*完成任务单体*/
    void OnTaskFinish();

    /*执行任务单体*/
    void OnTaskCurrent(int value);

}

public enum TaskType
{
    None = 0,
}
