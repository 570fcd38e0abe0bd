/*
 * Resolves a melee hit with a 5-unit raycast from this object along the player's right axis,
 * reversed when weapon's x scale is not positive. A hit body with a Rigidbody2D is pushed with 300
 * force in that direction. A collider tagged "E" also spawns 打击特效 at its position and loses 伤害
 * from its CombatUnit Health.
 */
using UnityEngine;

public class WeaponHitter : MonoBehaviour
{
    private Transform player;
    Ray2D ray;
    public Transform 打击特效;
    public GameObject weapon;
    public void ApplyDamage(int 伤害)
    {
        Debug.Log("er");
        if (weapon.transform.localScale.x > 0)
        {
            ray = new Ray2D(transform.position, player.right);
            Debug.DrawRay(transform.position, player.right);
        }
        else
        {
            ray = new Ray2D(transform.position, player.right * -1);
            Debug.DrawRay(transform.position, player.right * -1);
        }
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 5);
        if (hit.collider != null && hit.transform.GetComponent<Rigidbody2D>() != null)
        {
            if (weapon.transform.localScale.x > 0)
            {
                hit.transform.GetComponent<Rigidbody2D>().AddForce(new Vector3(300, 0, 0));
            }
            else
            {
                hit.transform.GetComponent<Rigidbody2D>().AddForce(new Vector3(-300, 0, 0));
            }
        }
        if (hit.collider != null)
        {
            if (hit.collider.gameObject.tag == "E")
            {
                Instantiate(打击特效, hit.transform.position, transform.rotation);
                hit.collider.GetComponent<CombatUnit>().Health -= 伤害;
            }
        }
        else
        {
            Debug.Log("null");
        }
    }
    void Start()
    {
        // ApplyDamage reads player, so it relies on this lookup having already run.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
}
