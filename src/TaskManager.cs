/*
 * Runs the current quest: StartTask starts the coroutine named by the task's PollMethodName, and
 * 击败敌人 completes and advances the quest once its target is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskManager : MonoBehaviour
{
    public Task CurrentTask;

    public Task[] TaskList;

    private Text text;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
    }

    IEnumerator 刷新(Task tas)
    {
        text.text = "完成任务！";
        yield return new WaitForSeconds(1);
        if (tas != null) text.text = "任务描述: "+  tas.任务简述;
    }

    public IEnumerator 击败敌人(GameObject g)
    {
        // Polls every 2 scaled seconds, starting a fresh coroutine each time; a destroyed object
        // compares equal to null in Unity, so polling ends once the target is destroyed.
        yield return new WaitForSeconds(2);
        if (g != null)
        {
            StartCoroutine(击败敌人(g));
        }
        else
        {
                CurrentTask.完成任务();
                CurrentTask = CurrentTask.下一个任务;
            StartCoroutine(刷新(CurrentTask));
        }

    }

    public void StartTask(GameObject o)
    {
        StartCoroutine(CurrentTask.PollMethodName,o);
    }
}
