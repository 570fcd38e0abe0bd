/*
 * Drives a slime enemy with a two-state machine: idle until the player comes within 12 units, then
 * chasing. While chasing it sets the "w" bool and casts a 1-unit ray from raycastOrigin toward the
 * player's side. Hitting the player triggers attack "a". Hitting anything else triggers jump "j",
 * and when the player is not higher the slime also hops up and forward, setting its x scale to ±6
 * to match the direction.
 */
using UnityEngine;

public class 史莱姆Ai : MonoBehaviour
{

    public Transform player;
    [Header("怪物的速度")]
    public float speed = 6;
    public Transform trans;
    [Header("快输入怪物的状态机")]
    public Animator anim;
    [Header("射线发射点")]
    public Transform raycastOrigin;
    int zt = 0;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        trans = transform;
    }
    void Update()
    {
        switch (zt)
        {
            case 0:
                // Once zt becomes 1, nothing in this script sets it back, so the slime keeps
                // chasing at any distance.
                if (Vector3.Distance(player.position, trans.position) < 12)
                {
                    zt = 1;
                }
                break;
            case 1:
                anim.SetBool("w", true);
                // The ray points left when the player is to the left, and right otherwise,
                // including when the x positions are equal.
                if (trans.position.x > player.position.x)
                {
                    Ray2D ray = new Ray2D(raycastOrigin.position, Vector2.left);
                    // With range 1, only a collider directly ahead counts. When nothing is hit,
                    // this script moves nothing.
                    RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 1);
                    if (hit.collider != null)
                    {
                        if (hit.transform.gameObject.CompareTag("Player"))
                        {
                            Debug.LogWarning("检测到敌人");
                            anim.SetTrigger("a");
                        }
                        else
                        {
                            // When the player is higher, the slime gets only the jump trigger,
                            // with no translation here.
                            if (trans.position.y < player.position.y)
                            {
                                anim.SetTrigger("j");
                            }
                            else
                            {
                                Debug.Log("检测到其他对象");
                                // Per second this moves 8 units up and speed units to the left. At
                                // speed 6 and 60 fps, that is about 0.13 up and 0.1 left per
                                // frame.
                                trans.Translate(0, 8 * Time.deltaTime, 0);
                                trans.Translate(-speed * Time.deltaTime, 0, 0);
                                trans.localScale = new Vector3(-6, 6, 1);
                                anim.SetTrigger("j");
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("没有碰撞任何对象");
                    }
                }
                else
                {
                    Ray2D ray = new Ray2D(raycastOrigin.position, Vector2.right);
                    RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 1);
                    if (hit.collider != null)
                    {
                        if (hit.transform.gameObject.CompareTag("Player"))
                        {
                            Debug.LogWarning("检测到敌人");
                            anim.SetTrigger("a");
                        }
                        else
                        {
                            if (trans.position.y < player.position.y)
                            {
                                anim.SetTrigger("j");
                            }
                            else
                            {
                                // Unlike the left branch, the rightward hop needs the blocker to
                                // be tagged "tile"; other colliders cause nothing here.
                                if (hit.transform.gameObject.CompareTag("tile"))
                                {
                                    Debug.Log("检测到其他对象");
                                    trans.Translate(0, 8 * Time.deltaTime, 0);
                                    trans.Translate(speed * Time.deltaTime, 0, 0);
                                    trans.localScale = new Vector3(6, 6, 1); 
                                    anim.SetTrigger("j");
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("没有碰撞任何对象");
                    }

                }
                break;
        }
    }
}
