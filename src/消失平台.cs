/*
 * Makes a platform react to collisions: it turns blue, and after one real-time second its collider
 * and sprite switch off, returning white two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 消失平台 : MonoBehaviour
{
    private Collider2D collider;
    private SpriteRenderer sp;
    /// <summary>
    /// 函数名
    /// </summary>
    public string 函数名;
    void Start()
    {
        sp = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();
    }
    IEnumerator 消失()
    {
        sp.color = Color.blue;
        yield return new WaitForSecondsRealtime(1);
        collider.enabled = false;
        sp.enabled = false;
        yield return new WaitForSecondsRealtime(2);
        collider.enabled = true;
        sp.enabled = true;
        sp.color = Color.white;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // 函数名 must name a coroutine on this script, such as 消失; every collision starts another
        // run, so runs can overlap.
        StartCoroutine(函数名);
    }

}
