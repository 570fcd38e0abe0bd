/*
 * Tracks health and hit reactions for both the player and enemies, which are told apart by tag
 * "Player" or "E". GetHurt either treats a hit as parried while IsInvincible, or lowers Health,
 * updates the slider and the shared damage number, flashes the sprite red and, at zero, starts
 * 死亡判定. That coroutine invokes OnDead, then drops coins and retires an enemy, or runs the player
 * respawn path. Awake must run before any hit, since it fixes the starting Health as the slider
 * maximum and finds the player and its components.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CombatUnit : MonoBehaviour
{
    //任何添加的改变血量的函数，记得要把被改变的角色的OnDead赋值，不然死亡不会触发。
    public Rigidbody2D Body;
    public float 防御力 = 1;
    /// <summary>
    /// Invoked first in 死亡判定, before the tag-specific death handling.
    /// </summary>
    public UnityEvent OnDead;
    public float 延时死亡 = 0.2f;
    public AudioSource Audio;

    public Transform Coin;
    public int 金币数量;


    public GameObject[] 地图列表;


    private Transform player;
    private 切换角色 QJ;

    private Tweener twe;
    public Transform 死亡特效;
    public void Die()
    {
        Destroy(gameObject, 2);
    }
    public TextMesh 文字;
    public UnityAction myAction;

    public UnityEvent myEvent;
    public Slider HealthSlider;
    /// <summary>
    /// The Inspector value is the maximum: Awake copies it into HealthSlider.maxValue, and
    /// ResetHealth reads it back from there.
    /// </summary>
    public float Health;

    public Transform diaoPre;

    [Header("架势 一次拼刀+1架势值")]
    public float 架势;

    /// <summary>
    /// While true, GetHurt deals no damage. 拼刀, 格挡 and the player's dash set it for fixed real-time
    /// windows.
    /// </summary>
    public bool IsInvincible;

    [Header("掉落物与出现掉落物的概率(n分之一)")]
    public Item diao;
    public void ResetHealth()
    {
        Health = HealthSlider.maxValue;
        HealthSlider.value = Health;
    }
    public Animator anim;
    public int DropChance;
    public SpriteRenderer SpriteRenderer;

    [Header("拼刀音频")]
    public AudioClip HitSound;


    /// <summary>
    /// Refills only enabled CombatUnits still tagged "E". Enemies killed earlier were untagged and
    /// disabled in 死亡判定, so they are skipped.
    /// </summary>
    private void PlayerDie()
    {
        //动画
        GameObject.Find("Black").GetComponent<Animator>().SetTrigger("a");
        GameObject[] g = GameObject.FindGameObjectsWithTag("E");
        StartCoroutine(复活());
        for (int i = 0; i < g.Length; i++)
        {
            var f = g[i].GetComponent<CombatUnit>();
            if (f.enabled == true)
            {
                f.ResetHealth();
            }
        }
    }

    public void 存档变量(string s)
    {
        PlayerPrefs.SetString(s, "");
    }

    IEnumerator 复活()
    {
        // The real-time wait means a slowed Time.timeScale cannot delay the respawn.
        yield return new WaitForSecondsRealtime(0.5f);
        Health = 40;
        GameObject.Find("开始").GetComponent<开始>().继续();
    }

    [Header("架势条")]
    public Slider PostureSlider;
    [Header("架势 一次拼刀+1架势值")]
    public float 架势上限 = 1;
    public IEnumerator 拼刀()
    {
        IsInvincible = true;
        yield return new WaitForSecondsRealtime(0.23f);
        IsInvincible = false;
    }

    public IEnumerator 格挡()
    {
        IsInvincible = true;
        yield return new WaitForSecondsRealtime(0.65f);
        IsInvincible = false;
    }

    /// <summary>
    /// Hit-stop runs at 0.35 scale for 0.2 real seconds, then sets the scale to 1 rather than to
    /// the previous value, so the first overlapping call to finish restores normal speed.
    /// </summary>
    public IEnumerator zanting()
    {
        Time.timeScale = 0.35f;
        yield return new WaitForSecondsRealtime(0.2f);
        Time.timeScale = 1f;
    }


    public IEnumerator zantingDuan()
    {
        Time.timeScale = 0.7f;
        yield return new WaitForSecondsRealtime(0.15f);
        Time.timeScale = 1f;
    }

    public GameObject red;
    public void 播放(AudioClip ac)
    {
        Audio.PlayOneShot(ac);
    }
    [Header("断肢")]
    public bool Duan;

    public GameObject[] 肢体;

    void 拼刀判定()
    {
        StartCoroutine(拼刀());
    }

    Color 原色;
    /// <summary>
    /// The invincible branch returns before Health changes, so a parried hit such as AttackHitbox's
    /// GetHurt(0) only causes slow motion and a -200 push.
    /// </summary>
    public void GetHurt(float f)
    {
        if (IsInvincible)
        {
            StartCoroutine(zanting());
            KnockBack(-200);
            Debug.Log("Pin");
            return;
        }
        Health -= f;
        HealthSlider.value = Health;
        KnockBack(-80);
        if (Health <= 0 && Health + f > 0)
        {
            StartCoroutine(死亡判定());
        }
        if (this.gameObject.tag == "Player")
        {
            QJ.队伍[QJ.activeIndex].GetComponent<角色>().Health = Health;
            twe = SpriteRenderer.DOColor(Color.red,0.1f);
            twe.OnComplete(ChangeColour);
            red.GetComponent<Animator>().SetTrigger("a");
            QJ.队伍[QJ.activeIndex].GetComponent<CharacterCombat>().JiaHuan(0.15f);
        }
        anim.SetTrigger("h");
        twe = SpriteRenderer.DOColor(Color.red, 0.1f);
        twe.OnComplete(ChangeColour);
        // Matching the player's x scale keeps the digits readable on the shared TextMesh;
        // math.round shows a hit of 3.6 as "4".
        文字.transform.localScale = new Vector3(player.localScale.x, 0.5f, 1);
        文字.gameObject.SetActive(true);
        文字.text = math.round(f).ToString();
    }

    void ChangeColour()
    {
        twe = SpriteRenderer.DOColor(原色, 2);
    }
    IEnumerator 死亡判定()
    {
        OnDead.Invoke();
        if (this.gameObject.tag == "E")
        {
            // Cancels any hit-stop slow motion that the killing hit started.
            Time.timeScale = 1;
            this.gameObject.tag = "Untagged";// 防止各个道具重复触发
            KnockBack(-300);
            QJ.队伍[QJ.activeIndex].GetComponent<CharacterCombat>().JiaHuan(0.25f ) ;
            // yield return 0 waits one frame, so 5 coins spawn over five frames.
            for (int i = 0; i < 金币数量; i++)
            {
                Instantiate(Coin, transform.position,transform.rotation);
                yield return 0;
            }
            Instantiate(死亡特效, transform.position, transform.rotation);
          
            //原地消失
            gameObject.AddComponent<自动消失>();
            GetComponent<自动消失>().overtime= 延时死亡;
            if (Duan)
            {
                for (int i = 0; i < 肢体.Length; i++)
                {
                    // The push x is an integer from -100 to 99, because Range excludes the max,
                    // and y is 50. One limb is launched per frame.
                    肢体[i].AddComponent<Rigidbody2D>();
                    肢体[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-100,100),50));
                    yield return 0;
                }
            }
            anim.enabled = false ;
            enabled = false;
          

        }
        else
        {
            if(this.gameObject.tag=="Player")
            {
                PlayerDie();
                GetComponent<保存>().LoadByPlayerPrefs();//复活时读档
            }
        }
    }
    /// <summary>
    /// Steps run in order, and an exception in any of them skips the rest without error; for
    /// example, a null HealthSlider leaves player, QJ and 文字 unset.
    /// </summary>
    private void Awake()
    {
        //初始化血量
        try
        {
            HealthSlider.maxValue = Health;
            HealthSlider.value = Health;
            player=GameObject.FindGameObjectWithTag("Player").transform;
            QJ = player.GetComponent<切换角色>();
            if(anim==null)
            {
                anim = GetComponent<Animator>();
            }
            Body = GetComponent<Rigidbody2D>();
            Audio = GetComponent<AudioSource>();
            文字 = player.Find("TEXT").GetComponent<TextMesh>();
            myEvent.Invoke();
            原色 = SpriteRenderer.color;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Negative x pushes against the facing: x = -80 with localScale.x &gt; 0 gives (-80, 0), and a
    /// left-facing unit gets (80, 0).
    /// </summary>
    public void KnockBack(int x)
    {
        if(transform.localScale.x>0)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(x, 0));
        }
        else
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-x, 0));
        }
    }

    #region 异常状态
    public void SetAnimatorSpeed(Animator animator, float speed)
    {
        if ( null == animator)
        {
            return;
        }
        animator.speed = speed;
    }
    public void 设置速度(float f)
    {
        SetAnimatorSpeed(anim,f);
    }

    IEnumerator 迟缓()
    {

        SetAnimatorSpeed(anim, 0.5f);
        yield return new WaitForSecondsRealtime(0.8f);
        SetAnimatorSpeed(anim, 1);
        Debug.Log("hanshu");
    }

    /// <summary>
    /// Deals two hits of 1.5 + i, half a real second apart, so i = 2 gives 3.5 each. Both pass
    /// through GetHurt, so an invincible window blocks them.
    /// </summary>
    public IEnumerator 红(int i)
    {
        yield return new WaitForSecondsRealtime(0.5f);
        GetHurt(1.5f + i);
        yield return new WaitForSecondsRealtime(0.5f);
        GetHurt(1.5f + i);
        Debug.Log("hanshu");
    }

    public IEnumerator 黄(int i)
    {
        // i = 1 adds 3 to QJ.bule and calls JiaHuan(0.075) on the player's "延乔" child.
        QJ.bule += 1 + i * 2;
        player.Find("延乔").GetComponent<CharacterCombat>().JiaHuan(0.05f + i * 0.025f);
        yield break;
    }

    public IEnumerator 绿(int i)
    {
        // Heals the player's CombatUnit by 3 + i, not this unit.
        player.GetComponent<CombatUnit>().Health += 3 + i;
        yield break;
    }

    /// <summary>
    /// The freeze lasts 0.3 + 0.15i real seconds, which is 0.6 s at i = 2. Speed is then set to 1
    /// and the colour fades back via ChangeColour.
    /// </summary>
    public IEnumerator 蓝(int i)
    {
        SetAnimatorSpeed(anim, 0.1f);
        SpriteRenderer.color = Color.blue;
        yield return new WaitForSecondsRealtime(0.3f + i * 0.15f);
        SetAnimatorSpeed(anim, 1f);
        ChangeColour();
        Debug.Log("hanshu");
    }

    /// <summary>
    /// Range(1, 11 - i) excludes the max, so the double hit lands 1 time in (10 - i): 1 in 10 at i
    /// = 0 and 1 in 6 at i = 4.
    /// </summary>
    public IEnumerator 紫(int i, float f)
    {
        if (UnityEngine.Random.Range(1, 11 - i) == 1)
        {
            GetHurt(f * 2);
        }
        Debug.Log("hanshu");
        yield break;
    }

    public IEnumerator 白(int i)
    {
        // i = 0 gives -320 and i = 1 gives -640.
        KnockBack(-320 * (i + 1));
        Debug.Log("hanshu");
        yield break;
    }
    IEnumerator 击退()
    {
        KnockBack(-580);
        Debug.Log("hanshu");
        yield break;
    }
    #endregion

    public struct buff
    {
        public int index;
        public GameObject gameObject;
    }
}
