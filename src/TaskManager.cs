/*
 * Tracks one randomly chosen collection task for each Init call. Init looks up task styles and
 * rewards in EnvAssistResource.TaskId, picks one pair and starts counting. TaskCollection adds
 * counts for the matching task type and reports progress or completion to the ITaskSection
 * attached through ShowIt. ShowIt should come before Init, since OnTaskInit reaches only a section
 * that is already attached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskManager
{
    private static TaskManager _instance = null;
    private TaskClass _taskData;
    private bool _isPlay;
    private int _taskCount;

    public static TaskManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TaskManager();
                
            }
            return _instance;
        }
    }

    private ITaskSection _iTaskSection;

    /// <summary>
    /// Show this instance.
    /// 将游戏挂到Task任务对接中
    /// </summary>
    public void ShowIt(ITaskSection iTaskSection)
    {
        _iTaskSection = iTaskSection;
    }

    /// <summary>
    /// Hides the it.
    /// 将游戏从Task任务对接中移除
    /// </summary>
    public void HideIt()
    {
        _iTaskSection = null;
    }

    public void Init(string baseData)
    {
        // Any earlier task stops at once; if the lookup or parsing rejects the data, no new one
        // starts.
        _isPlay = false;

        if (EnvAssistResource.TaskId.ContainsKey(baseData))
        {
            TaskIDData data = EnvAssistResource.TaskId[baseData];

            // TaskStyle holds '|'-separated "id:count" entries and TaskReward the matching
            // '|'-separated rewards, each split on '*'; with "3:10|5:2" and two rewards, one pair
            // is picked, such as id 5 needing 2.
            List<string> taskDataList = new List<string>(data.TaskStyle.Split('|'));
            List<string> taskRewardList = new List<string>(data.TaskReward.Split('|'));

            int taskLen = taskDataList.Count;

            // Needs at least two entries and exactly as many rewards as styles; a single entry
            // starts no task.
            if (taskLen > 1 && taskLen == taskRewardList.Count)
            {
                // The integer overload of Random.Range excludes the upper bound, so ind runs from
                // 0 to taskLen-1.
                int ind = UnityEngine.Random.Range(0, taskLen);

                List<string> taskData = new List<string>(taskDataList[ind].Split(':'));
                List<string> taskReward = new List<string>(taskRewardList[ind].Split('*'));

                if (taskData.Count == 2)
                {
                    int outTaskId = int.Parse(taskData[0]);
                    int outTaskCount = int.Parse(taskData[1]);

                    // A zero id or count leaves _isPlay false, so TaskCollection ignores all
                    // input.
                    if (outTaskId != 0 && outTaskCount != 0)
                    {
                        _taskData = new TaskClass();

                        _taskData.TaskId = outTaskId;
                        _taskData.TaskCount = outTaskCount;
                        _taskData.TaskReward = taskReward;

                        if (_iTaskSection != null)
                        {
                            _iTaskSection.OnTaskInit(_taskData);
                        }

                        _taskCount = 0;

                        _isPlay = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Taskss the collection.
    /// 任务采集
    /// </summary>
    public void TaskCollection(TaskType taskType, int count = 1)
    {
        if (_isPlay)
        {
            int tType = (int)taskType;
            // Task types match by their enum integer value against TaskId; other types are
            // ignored.
            if (tType == _taskData.TaskId)
            {
                _taskCount += count;
                // When the running total reaches the target, say 10 of 10, OnTaskFinish fires and
                // _isPlay turns off, so later collections are ignored until Init runs again.
                if (_taskCount >= _taskData.TaskCount)
                {
                    if (_iTaskSection != null)
                    {
                        _iTaskSection.OnTaskFinish();
                    }

                    _isPlay = false;
                }
                else
                {
                    if (_iTaskSection != null)
                    {
                        _iTaskSection.OnTaskCurrent(_taskCount);
                    }
                }
            }
        }
    }
}
