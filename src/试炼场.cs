/*
 * Every 15 seconds, spawns a wave of randomly chosen Prefabs at this position; waves grow on
 * average.
 */
using UnityEngine;

public class 试炼场 : MonoBehaviour
{
    public Transform[] Prefabs;
    private int 批次=1;
    float time;
    void Start()
    {
        
    }

    
    void Update()
    {
        time += Time.deltaTime;
        if (time > 15)
        {
            // The int Range upper bound is exclusive, so wave k spawns 1 to k+1 units; for
            // example, the first wave (批次 1) spawns 1 or 2.
            for (int i = 0, n = Random.Range(1,批次+2); i < n; i++)
            {
                Instantiate(Prefabs[Random.Range(0, Prefabs.Length)], transform.position, transform.rotation);
              
            }
            time =0;
            批次 += 1;
        }
    }
}
