/*
 * Moves a projectile along Dir every frame and destroys it once no camera renders it.
 */
using UnityEngine;

public class 怪物弓箭 : MonoBehaviour
{
    public string 目标="Player";
    public float speed = 4;
    public float 伤害;
    public GameObject white;
    public Vector3 Dir;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == 目标)
        {
            gameObject.AddComponent<自动消失>();
            // An invincible target reflects the projectile and retargets it to tag "E"; the 自动消失
            // added above then destroys it after that component's timer.
            var a = collision.gameObject.GetComponent<CombatUnit>();
            if (a.IsInvincible)
            {
                Dir = -Dir;
                目标 = "E";
            }
            else
            {
                a.GetHurt(伤害);
                Destroy(gameObject);
                Debug.Log("Destory");
            }
            
        }
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Dir is normalized, so only its direction matters; the projectile covers twice speed
        // units per second.
        transform.Translate(Dir.normalized * speed * Time.deltaTime * 2);
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
