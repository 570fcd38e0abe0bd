/*
 * Quest asset chained through 下一个任务. 完成任务 fires the 结果 event, and TaskManager starts the coroutine
 * named by PollMethodName.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "new Task", menuName = "#New Task")]
public class Task : ScriptableObject
{
    public string 任务名称;
    public string 任务简述;
    public UnityEvent 结果;
    public Task 下一个任务;

    [Header("轮询的函数名")]
    public string PollMethodName;

    public void 完成任务()
    {
        结果.Invoke();
    }
}
