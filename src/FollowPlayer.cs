/*
 * Waits one second, then eases this object toward the object named Player for 1000 frames and
 * stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    Rigidbody2D rig;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(IE());
    }

    IEnumerator IE()
    {
        yield return new WaitForSeconds(1);

        Transform player = GameObject.Find("Player").transform;
        rig = GetComponent<Rigidbody2D>();
        for (int i = 0; i < 1000; i++)
        {
            // Moves 10% of the remaining gap per frame, so after 10 frames about 35% of the
            // starting gap is left.
            transform.position=Vector3.Lerp(transform.position,player.position,0.1f);
            yield return 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
