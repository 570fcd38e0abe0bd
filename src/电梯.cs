/*
 * Elevator that stores its body's start position. On a call it loops until the body is within 0.1
 * of the target or 1000 frames pass, waits three seconds, then tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

//电梯，用Dotween实现
public class 电梯 : MonoBehaviour
{
    [Header("电梯本体")]
    public Transform ElevatorBody;
    public Transform target;//电梯目标点
    Vector3 起点;
    public void CallElevator(Transform pos)
    {
        target = pos;
        StartCoroutine(kaidong());

    }

    private void Start()
    {
        起点 = ElevatorBody.position;
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {

    }
    IEnumerator kaidong()
    {
        for (int i = 0; i < 1000; i++)
        {
            ElevatorBody.position = Vector3.Lerp(ElevatorBody.position, target.position, 0.1f * Time.deltaTime);
            if (Vector3.Distance(ElevatorBody.position, target.position) < 0.1f)
            {
                break;
            }
            yield return 0;
        }
        yield return new WaitForSeconds(3);
        // From swaps the ends, so the body jumps to 起点 and tweens back to its current position. It
        // takes 0.25 s per unit between 起点 and the target.
        ElevatorBody.DOMove(起点, Vector3.Distance(起点, target.position) * 0.25f).From();

    }
}
