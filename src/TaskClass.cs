/*
 * Data holder pairing a task id and count with reward strings.
 */
using System.Collections.Generic;

public class TaskClass
{
    public int TaskId;
    public int TaskCount;
    public List<string> TaskReward;
}
