/*
 * Drives a boss. Update turns it toward the player every 转头间隔 seconds and sends distance, health
 * and a random roll to the Animator. The facing sign in face, together with the body's x scale,
 * steers the melee raycast in att, the straight shot in NEW and the fan, spiral and falling bullet
 * patterns. All bullets are 怪物弓箭 objects set up with the same damage and direction. Other methods
 * jump toward the player's height, tween above the player, flip at walls, shake the camera or
 * advance the animator's i parameter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class 通用AI : MonoBehaviour
{
    public int 伤害;
    public Transform name;
    [Header("玩家")]
    public Transform Player;
    /// <summary>
    /// Seconds between facing checks, so the boss can keep facing the wrong way for up to this
    /// long.
    /// </summary>
    public float 转头间隔 = 0.5f;    //（翻身啦）
    private float time;  //计时
   
    public float 距离;
    /// <summary>
    /// Starting x scale: facing right uses it as is and facing left negates it, so the sprite's
    /// authored orientation counts as facing right.
    /// </summary>
    private float sx;
    public Transform m_transform;
    public Animator anim;
    /// <summary>
    /// Set to 1 when the player was to the right at the last check and -1 when to the left; it
    /// stays 0 until the first check fires.
    /// </summary>
    public float face;
    public CombatUnit myHP;
    [Header("射线发射点")]
    public Transform Trans;

    public float 刀气长度 = 2f;

    [Header("碰撞是否减血")]
    public bool peng;
    public void Jump(float force)
    {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, force));
    }
    /// <summary>
    /// Start inverts this into a mask of every layer except layer 0, used by the att raycasts.
    /// </summary>
    private int layerMask = 1;//先声明
    public float collisionRadius = 0.5f;

    public Vector2 rightOffset;

    public Vector2 leftOffset;

    public LayerMask groud;
    /// <summary>
    /// Both side circles are tested on every call, and the offsets are not mirrored when the boss
    /// flips, so ground touching either circle counts.
    /// </summary>
    private bool touchWall()
    {
        bool touchRight = Physics2D.OverlapCircle((Vector2)transform.position + rightOffset, collisionRadius, groud);
        bool touchLeft = Physics2D.OverlapCircle((Vector2)transform.position + leftOffset, collisionRadius, groud);
        return touchRight || touchLeft;
    }
    private void Start()   //自动寻找Player
    {
        //设置射线碰撞
        layerMask = ~layerMask;
        // Needs an object tagged Player at start, otherwise reading transform throws.
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        m_transform = transform;
        sx = m_transform.localScale.x;
        anim = GetComponent<Animator>();
        myHP = GetComponent<CombatUnit>();

    }
    private void Shake()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Cinemachine.CinemachineImpulseSource>().GenerateImpulse();
    }
    public void SetAnimatorSpeed(Animator animator, float speed)
    {
        if (null == animator)
        {
            return;
        }
        animator.speed = speed;
    }
    /// <summary>
    /// Fires three bullets per burst. With face 1 the directions are 0°, +30° and then -30°, and
    /// the last step turns the vector back to 0°.
    /// </summary>
    private IEnumerator FirShotgun(Transform 子弹)
    {
        Vector3 bulletDir = new Vector3(face, 0, 0);
        Quaternion r1 = Quaternion.AngleAxis(-30, Vector3.forward);
        Quaternion r2 = Quaternion.AngleAxis(30, Vector3.forward);

        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                switch (j)
                {
                    case 0:
                        CreatBullet(bulletDir, 子弹,transform.position);
                        break;

                    case 1:
                        bulletDir = r2 * bulletDir;
                        CreatBullet(bulletDir, 子弹, transform.position);
                        break;
                    case 2:
                        bulletDir = (r1 * (r1 * bulletDir));
                        CreatBullet(bulletDir, 子弹, transform.position);
                        bulletDir = r2 * bulletDir;
                        break;
                }
            }
            yield break;
        }
    }

    private IEnumerator 螺旋弹幕(Transform 子弹)
    {

        Vector3 bulletDir = new Vector3(face, 0, 0);
        Quaternion r1 = Quaternion.AngleAxis(-30, Vector3.forward);
        for (int i = 0; i < 5; i++)
        {
            Quaternion r2 = Quaternion.AngleAxis(-72 * i, Vector3.forward);
            CreatBullet(bulletDir, 子弹, transform.position);
            // Turns by twice -72*i degrees after each shot, so shots go at 0°, 0°, -144°, -72° and
            // -144° from the facing, each 0.2 s apart.
            bulletDir = (r2 * (r2 * bulletDir));
            yield return new WaitForSeconds(0.2f);
        }

    }
    private IEnumerator Luo(Transform 子弹)
    {
        // Points straight down, and spawn points are 10 units above the boss with a whole-number x
        // offset from -10 to 9.
        Vector3 bulletDir = new Vector3(0, -180f, 0);
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                CreatBullet(bulletDir, 子弹, transform.position + new Vector3(Random.Range(-10,10), 10, 0));
            }
            yield break;
        }
    }
    private void 阶段()
    {
        anim.SetFloat("i", anim.GetFloat("i") + 1);
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere((Vector2)transform.position + rightOffset, collisionRadius);
        Gizmos.DrawWireSphere((Vector2)transform.position + leftOffset, collisionRadius);
    }
    public void StartDAMU(Transform 子弹)
    {
        StartCoroutine(FirShotgun(子弹));
    }
    public void CreatBullet(Vector3 dir, Transform 子弹,Vector3 pos)
    {
        Transform bullet = Instantiate(子弹, pos, m_transform.rotation);
        // Mirrors the prefab's x scale by face, so a boss facing left gets a flipped bullet.
        bullet.localScale = new Vector3(bullet.localScale.x * face, bullet.localScale.y, 0);
        怪物弓箭 怪物弓箭 = bullet.GetComponent<怪物弓箭>();
        怪物弓箭.伤害 = 伤害;
        怪物弓箭.Dir = dir;
    }
    private void Update()
    {
        // Runs before 距离 is updated, so the Animator's long value is one frame behind.
        动画状态();
        // Time builds up until it passes 转头间隔; with 0.5 the turn check runs about twice a second.
        time = time + Time.deltaTime;
        距离 = Vector3.Distance(Player.position, m_transform.position);

        if (time > 转头间隔)  //时间到了
        {
            time = 0;   //重置计时器
            if (Player.position.x > transform.position.x)  //玩家站右边
            {
                m_transform.localScale = new Vector3(sx, m_transform.localScale.y, 0);
                name.localScale = new Vector3(0.9f, name.localScale.y, 0);
                face = 1;
            }
            else   //玩家站左边
            {
                m_transform.localScale = new Vector3(-sx, m_transform.localScale.y, 0); 
                name.localScale = new Vector3(-0.9f, name.localScale.y, 0);
                face = -1;
            }
        }
        

    }
    private void 高度矫正()
    {
        if (Player.position.y > transform.position.y)  //玩家高度比我高
        {
            // One push of 50 up or down toward the player's height.
            Jump(50);
        }
        else
        {
            Jump(-50);
        }
    }
    private void 移到玩家上方(float f)   //移到玩家上方
    {
        // The target is captured when the call is made, so the tween does not follow a player who
        // moves.
        m_transform.DOMove(Player.position + new Vector3(0, f, 0), 0.5f);

    }
    private void 动画状态()
    {
        anim.SetFloat("long", 距离);
        anim.SetFloat("xue", myHP.Health);
        anim.SetFloat("Random", Random.Range(1, 6));
    }
    private void 返回()
    {
        if (touchWall())
        {
            // Flips body, name and face together; the next facing check in Update can turn it back
            // toward the player.
            m_transform.localScale = new Vector3(-m_transform.localScale.x, m_transform.localScale.y, 0);
            name.localScale = new Vector3(-name.localScale.x, name.localScale.y, 0);
            face = -face;
        }
    }
    private void NEW(Transform 子弹)  //子弹
    {
        // Bullet mirroring follows the body's scale sign, while the travel direction follows face.
        if (m_transform.localScale.x > 0) //朝右
        {
            Transform bullet = Instantiate(子弹, m_transform.position, m_transform.rotation);
            bullet.localScale = new Vector3(bullet.localScale.x, bullet.localScale.y,0);
            怪物弓箭 怪物弓箭 = bullet.GetComponent<怪物弓箭>();
            怪物弓箭.伤害 = 伤害;
            怪物弓箭.Dir = new Vector3(face, 0, 0);
        }
        else
        {
            Transform bullet = Instantiate(子弹, m_transform.position, m_transform.rotation);
            
            bullet.localScale = new Vector3(-bullet.localScale.x, bullet.localScale.y, 0);
            怪物弓箭 怪物弓箭 = bullet.GetComponent<怪物弓箭>();
            怪物弓箭.伤害 = 伤害;
            怪物弓箭.Dir = new Vector3(face, 0, 0);
        }
    }
    private void att()  //后摇1  怼脸
    {

        if (m_transform.localScale.x > 0)   //如果正在朝右
        {
            // 射线起始点，，方向
            Ray2D ray_2d = new Ray2D(transform.position, Vector2.right);
            // Only the first collider on the ray counts, so anything other than the Player within
            // 刀气长度 in front blocks the hit.
            RaycastHit2D testRay = Physics2D.Raycast(ray_2d.origin, ray_2d.direction, 刀气长度,layerMask);
            if (testRay.collider != null && testRay.transform.gameObject.CompareTag("Player"))
            {
                Player.GetComponent<CombatUnit>().GetHurt(伤害);
            }


        }
        else   //如果正在朝左（和上面同理）
        {
            Ray2D ray_2d = new Ray2D(transform.position, Vector2.left);
            RaycastHit2D testRay = Physics2D.Raycast(ray_2d.origin, ray_2d.direction, 刀气长度, layerMask);
            if (testRay.collider != null && testRay.transform.gameObject.CompareTag("Player"))
            {
                Player.GetComponent<CombatUnit>().GetHurt(伤害);
            }
        }
    }
}
