/*
 * Moves the player from keyboard keys and on-screen ButttonE buttons: running, buffered and
 * grace-period jumps, wall jumps, dashes and coin pickup. Update reads input, moves the transform
 * with a ramping SpeedMultiplier, starts dashes and raises jumoPressed. FixedUpdate then calls
 * jump(), which consumes that flag, refreshes isGround and adds extra gravity. IsCooldown, set
 * after a dash or a wall jump, briefly stops steering and wall jumps. Dashing also makes the
 * attached CombatUnit invincible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Unity.Collections;
using UnityEngine.Events;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 3;
    public float jumpforce = 30;
    [Header("跳跃系数")]
    public float fallMultiplier = 2.5f;
    public float lowJumpMultiplier = 2f;

    public bool IsCooldown;

    private int face;

    public GameObject weapon;

    private Vector2 mp;

    public Rigidbody2D rigidbody;

    public float time;
    public Animator animator;

    public AudioSource AS;

    [Header("新的跳跃代码使用M_studio 的代码")]
    private Collider2D coll;
    public Transform gruondCheck;

    public LayerMask groud;
    public LayerMask DashLayer;
    public LayerMask NormalLayer;

    public float collisionRadius = 0.5f;
    public bool isGround;
    public bool isJump;

    public bool jumoPressed;

    private int jumpCount;
    public float AirTime;

    public float SpeedMultiplier;

    public float 冲刺间隔;

    private bool touchWall()
    {
        // True when either side circle, placed at rightOffset or leftOffset with collisionRadius,
        // overlaps a collider on the groud layers; OnDrawGizmos draws the same circles.
        return Physics2D.OverlapCircle((Vector2)transform.position + rightOffset, collisionRadius, groud) || Physics2D.OverlapCircle((Vector2)transform.position + leftOffset, collisionRadius, groud);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere((Vector2)transform.position + rightOffset, collisionRadius);
        Gizmos.DrawWireSphere((Vector2)transform.position + leftOffset, collisionRadius);
    }

    private bool IsGou;
    public LineRenderer lineRenender;
    public DistanceJoint2D distance;
    public bool CanWallJump;
    [Header("金币代码")]
    public Text CoinUI;
    public int coin;

    [Header("边缘碰撞检测")]
    public Vector2 rightOffset;

    [Header("边缘碰撞检测")]
    public Vector2 leftOffset;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "JB")
        {
            coin += 1;
            CoinUI.text = coin.ToString();
            AS.PlayOneShot(AS.clip);
            Destroy(collision.gameObject);
        }
    }

    private BoxCollider2D bx2d;
    private CapsuleCollider2D cp2d;

    public bool 二段跳;

    private void Start()
    {
        bx2d = GetComponent<BoxCollider2D>();
        cp2d = GetComponent<CapsuleCollider2D>();
        bx2d.enabled = false;
        lineRenender = GetComponent<LineRenderer>();
        distance = GetComponent<DistanceJoint2D>();
        distance.enabled = false;
        lineRenender.enabled = false;
        rigidbody = GetComponent<Rigidbody2D>();
     

        j = JumpButton.GetComponent<Button>();
        coll = GetComponent<Collider2D>();

       

        if (PlayerPrefs.HasKey("boss1"))
        {
            EnableWallJump();
        }
        // Double jump from the on-screen button works only in the air, with 二段跳 set and a jump
        // left, and it sets vertical speed to 15 like the normal jump.
        j.onClick.AddListener(() =>
        {
            if (二段跳 && !isGround && jumpCount > 0)
            {
                isJump = true;
                animator.SetTrigger("j");
                rigidbody.velocity = new Vector2(rigidbody.velocity.x, 15);
                jumpCount--;
                jumoPressed = false;
                StartCoroutine(跳跃中断());
            }
        });
        // Runs once per Start, so a jumpforce of 30 becomes 90; only the wall jump uses it.
        jumpforce = jumpforce + 60;
    }


    /// <summary>
    /// Grapple toward the mouse while Mouse0 is held. The first frame stores the point and enables
    /// the joint and the line. Later frames drop the joint and lerp by 10 × deltaTime, about a
    /// sixth of the gap per frame at 60 fps, and release within 2 units.
    /// </summary>
    private void Gou()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            if (!IsGou)
            {
                mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                distance.enabled = true;
                lineRenender.enabled = true;
                lineRenender.SetPosition(0, transform.position);
                lineRenender.SetPosition(1, mp);
                distance.connectedAnchor = mp;
                IsGou = true;
            }
            else
            {
                distance.enabled = false;
                transform.position = Vector3.Lerp(transform.position, mp, Time.deltaTime * 10);
                if (Vector3.Distance(transform.position, mp) < 2)
                {
                    distance.enabled = false;
                    lineRenender.enabled = false;
                    IsGou = false;
                    rigidbody.velocity = Vector2.zero;
                }
            }
        }
    }

    Button j;
    void Update()
    {
        // A dash needs more than 1.6 s since the last one. The first source to fire resets the
        // timer, so the keyboard and the button cannot both start a dash in the same frame.
        冲刺间隔 += Time.deltaTime;
        if(Input.GetKey(KeyCode.H)&&冲刺间隔>1.6)
        {
            //冲锋
            animator.SetTrigger("j2");
            冲刺间隔 = 0;
            StartCoroutine(冲刺());
        }


        if (FireButton.isDown )
        {
            if (冲刺间隔 > 1.6)
            {
                //冲锋
                animator.SetTrigger("j2");
                冲刺间隔 = 0;
                StartCoroutine(冲刺());
            }
        }
        time += Time.deltaTime;
        lineRenender.SetPosition(0, transform.position);

        if (isGround == false)
        {
            AirTime += Time.deltaTime;
        }
        else
        {
            AirTime = 0;
        }
        if (Input.GetKey(KeyCode.A) || leftB.isDown )
        {
            // Returning here skips the rest of Update, jump input included, while the cooldown
            // lasts.
            if (IsCooldown) { return; }
            // Turning costs 0.25 of SpeedMultiplier. Below 1 it regains 4 per second, so from 0 it
            // reaches 1 in about 0.25 s and may pass 1 slightly on the last frame.
            if (face != -1) SpeedMultiplier -= 0.25f;
            face = -1;
            if (SpeedMultiplier < 1)
            {
                SpeedMultiplier += 4 * Time.deltaTime;
            }
                transform.Translate(-speed * SpeedMultiplier * Time.deltaTime, 0, 0);
            animator.SetTrigger("w");
            weapon.transform.localScale = new Vector3(-1, 2.5f, 1);
        }
        else if (Input.GetKey(KeyCode.D) || rightB.isDown )
        {
            if (IsCooldown) { return; }
            if (face != 1) SpeedMultiplier -= 0.25f;
            face = 1;
            if (SpeedMultiplier < 1)
            {
                SpeedMultiplier += 4 * Time.deltaTime;
            }
            transform.Translate(speed * SpeedMultiplier * Time.deltaTime, 0, 0);
            animator.SetTrigger("w");
            weapon.transform.localScale = new Vector3(1, 2.5f, 1);
        }
        else
        {
            animator.SetTrigger("D");

            // Releasing after the multiplier passed 1 resets it to 0, so the next run starts its
            // ramp from standstill.
            if (SpeedMultiplier > 1 )
            {
                SpeedMultiplier = 0;

            }
        }

        if ((Input.GetKey(KeyCode.W)|| JumpButton.isDown))
        {
            // Each tiao sets jumoPressed and clears it 0.3 s later, so a single tap stays
            // available to jump() for 0.3 s.
            StartCoroutine(tiao());
        }
    }
    IEnumerator tiao()
    {
        jumoPressed = true;
        yield return new WaitForSecondsRealtime(0.3f);
        jumoPressed = false;
    }
    IEnumerator 无敌()
    {
        GetComponent<CombatUnit>().IsInvincible = true;
        yield return new WaitForSecondsRealtime(0.7f);
        GetComponent<CombatUnit>().IsInvincible = false;
    }

    /// <summary>
    /// For 0.5 real seconds the player is invincible, has no gravity and moves at a fixed 3.5 ×
    /// face sideways, using the box collider and DashLayer instead of the capsule and NormalLayer.
    /// Afterwards all of these are restored and velocity is zeroed.
    /// </summary>
    public IEnumerator 冲刺()
    {
        GetComponent<CombatUnit>().IsInvincible = true;
        rigidbody.gravityScale = 0;
        rigidbody.velocity = new Vector2(3.5f*face, 0.2f);
        bx2d.enabled = true;
        cp2d.enabled = false;
        this.gameObject.layer = (int)Mathf.Log(DashLayer.value, 2);
        StartCoroutine(StartCooldown());
        yield return new WaitForSecondsRealtime(0.5f);
        GetComponent<CombatUnit>().IsInvincible = false;
        rigidbody.gravityScale = 1;
        bx2d.enabled = false;
        cp2d.enabled = true;
        this.gameObject.layer = (int)Mathf.Log(NormalLayer.value, 2);
        rigidbody.velocity = Vector2.zero;
    }



    public IEnumerator StartCooldown()
    {
        IsCooldown = true;
        yield return new WaitForSecondsRealtime(0.25f);
        IsCooldown = false;
    }
    IEnumerator 跳跃中断()//之前的情况是松开后，后面三个帧都会被给与一个速度。调整后如果三个帧的情况下松开，则不会再赋予速度
    {
        for (int i = 0; i < 3; i++)
        {

            yield return new WaitForSecondsRealtime(0.15f);
            if (!Input.GetKey(KeyCode.W) &&!JumpButton.isDown)
            {
                jumoPressed = false;
                // Each of the three checks, 0.15 s apart, that finds the jump released takes 2
                // more off vertical speed, up to 6 in total.
                rigidbody.velocity = new Vector2(rigidbody.velocity.x, rigidbody.velocity.y - 2f);
            }
        }
    }


    public void EnableWallJump()
    {
        CanWallJump = true;
    }

    void jump()
    {
        // Runs in FixedUpdate before isGround is refreshed, so it uses the previous step's ground
        // check.
        if (isGround == true)
        {
            jumpCount = 2;
            isJump = false;

        }
        else if (touchWall() == true && jumoPressed == true && CanWallJump == true)
        {
            if (IsCooldown || SpeedMultiplier == 0) { return; }

            rigidbody.velocity = Vector2.zero;
            face = -face;
            weapon.transform.localScale = new Vector3(face, 2.5f, 1);
            // The force is (face × 50, jumpforce × 150 × deltaTime). With jumpforce 90 and a 0.02
            // s fixed step, the upward part is 270.
            rigidbody.AddForce(new Vector3(face * 50,   jumpforce * 3 * Time.deltaTime * 50));

            StartCoroutine(StartCooldown());
            jumoPressed = false;
            // 0.26 puts AirTime past the 0.2 limit, so the normal jump below cannot also fire on
            // this step.
            AirTime = 0.26f;

        }

        // The normal jump is allowed while AirTime is under 0.2 s, which covers standing on ground
        // and a short time after leaving it. AirTime is then set to 0.22 so the next step cannot
        // repeat it.
        if (AirTime < 0.2f && jumoPressed == true )
        {
            isJump = true;
            animator.SetTrigger("j");
            rigidbody.velocity = new Vector2(rigidbody.velocity.x, 15);
            jumpCount--;
            jumoPressed = false;
            StartCoroutine(跳跃中断());
            AirTime = 0.22f;
        }
    }

    private void FixedUpdate()
    {
        jump();


        isGround = Physics2D.OverlapCircle(gruondCheck.position, 0.1f, groud);

        if (rigidbody.velocity.y < 0)
        {
            // While falling, this adds (fallMultiplier - 1) × gravity, so with 2.5 and gravity
            // -9.81 vertical speed gains an extra -14.7 per second.
            rigidbody.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rigidbody.velocity.y > 0 && !Input.GetKey(KeyCode.W) && !JumpButton.isDown)
        {
            // While rising without the jump input held, this adds (lowJumpMultiplier - 1) ×
            // gravity, which at the default 2 is one more gravity's worth and cuts the jump short.
            rigidbody.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }


    }


    [Header("手机端")]

    public ButttonE leftB;
    [Header("手机端")]
    public ButttonE rightB;
    [Header("手机端")]

    public ButttonE JumpButton;

    [Header("手机端")]
    public ButttonE FireButton;
}
