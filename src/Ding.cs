/*
 * A hazard: the Player is moved to 复活点 and takes 5 damage, while objects tagged E take 999.
 */
using UnityEngine;

public class Ding : MonoBehaviour
{
    public Transform 复活点;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag== "Player")
        {
            // If the move throws, for example with 复活点 unassigned, the catch still applies the 5
            // damage.
            try
            {
                collision.transform.position = 复活点.position;
                collision.gameObject.GetComponent<CombatUnit>().GetHurt(5);
            }
            catch
            {
                collision.gameObject.GetComponent<CombatUnit>().GetHurt(5);
            }
           
        }
        else if(collision.gameObject.tag == "E")
        {
            collision.gameObject.GetComponent<CombatUnit>().GetHurt(999);
        }
    }
}
