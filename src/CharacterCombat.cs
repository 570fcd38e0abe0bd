/*
 * Runs one character's combat feel and upgrades. The charge ring is the Image on the object named
 * huan: it decays each frame, shows the Juhe button above half, and multiplies the damage of the
 * slashes that 释放刀气 spawns and fills from the current weapon. Short coroutines change time scale,
 * Animator speed or velocity for hit feel. Start must run first, because it finds the camera
 * shake, the Player's CombatUnit and PlayerMovement, and the ring. Then 升级 loads six element
 * levels from PlayerPrefs and wires the buttons that spend coins on them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class CharacterCombat : MonoBehaviour
{
    public GameObject 环;
    Image huan;
    角色 juese;

    public AudioSource AudioS;
    public AudioSource sfxSource;
    ShakeCamera sk;
    public Transform selfTransform;
    public Rigidbody2D body;
    public string hanshu;
    CombatUnit myhp;
    public 切换角色 switcher;
    PlayerMovement movement;

    Animator anim;

    [Header("居合斩按钮")]
    public GameObject Juhe;
    Button jh;

    [Header("元素点加成(0-3)")]
    public int red;
    [Header("元素点加成(0-3)")]
    public int gold;
    [Header("元素点加成(0-3)")]
    public int green;
    [Header("元素点加成(0-3)")]
    public int bule;
    [Header("元素点加成(0-3)")]
    public int purple;
    [Header("元素点加成(0-3)")]
    public int white;

    TextMesh 文字;

    [Header("升级系统")]
    public Button upgradeRedButton;
    [Header("升级系统")]
    public Button upgradeGoldButton;
    [Header("升级系统")]
    public Button upgradeGreenButton;
    [Header("升级系统")]
    public Button upgradeBlueButton;
    [Header("升级系统")]
    public Button upgradePurpleButton;
    [Header("升级系统")]
    public Button upgradeWhiteButton;

    public Slider redSlider;
    public Slider goldSlider;
    public Slider greenSlider;
    public Slider blueSlider;
    public Slider purpleSlider;
    public Slider whiteSlider;
    public GameObject 升级提示;

    public Text 升级所需;
    /// <summary>
    /// Total purchases across all six elements; it sets the shared cost 升级次数 * 10 + 15, so the
    /// first upgrade costs 15 and the third costs 35.
    /// </summary>
    public int 升级次数;

    // Start is called before the first frame update
    void Start()
    {
        sk = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ShakeCamera>();
        AudioS = GetComponent<AudioSource>();
        juese = GetComponent<角色>();
        // myhp is the CombatUnit on the Player-tagged object, and movement below is taken from it,
        // so this lookup must come first.
        myhp = GameObject.FindGameObjectWithTag("Player").GetComponent<CombatUnit>();
        anim = GetComponent<Animator>();
        movement = myhp.GetComponent<PlayerMovement>();
        环 = GameObject.Find("huan");
        huan = 环.GetComponent<Image>();
        jh = Juhe.GetComponent<Button>();

        // The Juhe button and the K key in Update do the same thing: fire trigger JH and empty the
        // ring.
        jh.onClick.AddListener(delegate ()
        {
            anim.SetTrigger("JH");
            huan.fillAmount = 0;
        });
        文字 = GameObject.Find("Player").transform.Find("TEXT").GetComponent<TextMesh>();
        // Called last because its button listeners read movement, which is only assigned above.
        升级();
    }

    public void Jump()
    {
        body.AddForce(new Vector2(0, 300f));
    }

    public void 播放(AudioClip ac)
    {
        sfxSource.PlayOneShot(ac);
    }

    /// <summary>
    /// Waits 0.3 seconds of real time, so slow motion from zanting or man does not stretch it. It
    /// then heals 10 if switcher.bule is above 20 and health is more than 10 below the slider's
    /// max; for example, health 85 of 100 rises to 95 and bule 30 drops to 10.
    /// </summary>
    IEnumerator 回血()
    {

        //被击后阶段
        yield return new WaitForSecondsRealtime(0.3f);

        //回血
        if (switcher.bule > 20 && myhp.Health < myhp.HealthSlider.maxValue - 10)
        {
            myhp.Health += 10;
            myhp.HealthSlider.value = myhp.Health;
            switcher.bule -= 20;
            switcher.BuleSlider.value = switcher.bule;
        }
    }



    /// <summary>
    /// Pushes along the facing direction given by the sign of selfTransform's x scale: x is used as
    /// is when the scale is positive and negated otherwise, and the Animator bool a is cleared.
    /// </summary>
    public void Backstep(int x)
    {



            if (selfTransform.localScale.x > 0)
            {
                body.AddForce(new Vector2(x, 0));
            }
            else
            {
                body.AddForce(new Vector2(-x, 0));
            }

            GetComponent<Animator>().SetBool("a", false);



        
    }

    public void Fall()
    {
    }

    void Pin()
    {
        // Starting the coroutine on myhp ties its lifetime to that CombatUnit, not to this
        // component.
        myhp.StartCoroutine(myhp.拼刀());
    }

    void GeDang()
    {
        myhp.StartCoroutine(myhp.格挡());
    }

    void cong()
    {
        movement.StartCoroutine(movement.冲刺());
    }

    /// <summary>
    /// Slows the game to 40% for 0.2 seconds of real time; the wait must be unscaled, since a
    /// scaled wait would last 0.5 seconds at this speed.
    /// </summary>
    IEnumerator zanting()
    {
        Time.timeScale = 0.4f;
        yield return new WaitForSecondsRealtime(0.2f);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Same pattern at 60% for 0.25 real seconds; if another slowdown is still running, whichever
    /// ends first restores full speed.
    /// </summary>
    IEnumerator man()
    {
        Time.timeScale = 0.6f;
        yield return new WaitForSecondsRealtime(0.25f);
        Time.timeScale = 1;
    }

    void 释放刀气(Transform 刀气)
    {

        //生成刀气
        Transform tf = Instantiate(刀气, selfTransform.position, transform.rotation);

        movement.StartCoroutine(movement.StartCooldown());
        movement.SpeedMultiplier = 0;

        // Mirrors the slash horizontally to match facing, scaled by weapon size; for example, size
        // 2 facing left gives a scale of (-2, 2, 1).
        if (selfTransform.localScale.x > 0)
        {
            tf.localScale = new Vector3(juese.weapon.size, juese.weapon.size, 1);
        }
        else
        {
            tf.localScale = new Vector3(-juese.weapon.size, juese.weapon.size, 1);
        }

        AttackHitbox hitbox = tf.GetComponent<AttackHitbox>();

        hitbox.Shake = sk;
        hitbox.Sound = AudioS;
        // Adds to the prefab's own Damage, so the base value set on the prefab still counts.
        hitbox.Damage += juese.角色伤害 * juese.weapon.number;

        // Charge bonus: a ring above 0.85 gives ×1.5, above 0.45 gives ×1.2, and otherwise
        // nothing. For example, prefab Damage 10, 角色伤害 5 and weapon.number 2 give 20, which
        // becomes 30 at a ring of 0.9 and 24 at 0.5. The ring itself is not reduced.
        if (huan.fillAmount > 0.85)
        {
            hitbox.Damage = hitbox.Damage * 1.5f;
        }
        else if (huan.fillAmount > 0.45)
        {
            hitbox.Damage = hitbox.Damage * 1.2f;
        }

        GetComponent<Animator>().SetBool("a", false);
        hitbox.函数 = juese.weapon.函数;
        hitbox.CharacterSwitch = switcher;
        hitbox.元素 = juese.weapon.元素;
        hitbox.GetComponent<SpriteRenderer>().material = juese.weapon.颜色;
        hitbox.Highlight = juese.weapon.颜色;
        hitbox.Owner = this;
        文字.color = juese.weapon.颜色.color;
    }

    public void 弹刀()
    {
        anim.SetTrigger("T");
        StartCoroutine(stopmove());
    }

    IEnumerator stopmove()
    {
        // IsCooldown is held for 0.15 scaled seconds; if 弹刀 runs again within that window, the
        // first call's end clears it early.
        movement.IsCooldown = true;
        yield return new WaitForSeconds(0.15f);
        movement.IsCooldown = false;
    }

    IEnumerator 悬空()
    {
        body.velocity = body.velocity * 0.55f;
        yield return new WaitForSeconds(0.15f);
        Debug.Log("Xuan");
    }

    /// <summary>
    /// After 0.1 scaled seconds, plays animations at 65% speed for 0.2 more; both waits use scaled
    /// time, so they run longer under zanting or man.
    /// </summary>
    public IEnumerator 顿帧()
    {
        //顿帧
        yield return new WaitForSeconds(0.1f);

        anim.speed = 0.65f;
        yield return new WaitForSeconds(0.2f);
        anim.speed = 1;

        Debug.Log("Dun");
    }

    /// <summary>
    /// Image.fillAmount clamps to the range 0 to 1, so adding 0.5 to a ring at 0.8 leaves it at 1.
    /// </summary>
    public void JiaHuan(float f)
    {
        huan.fillAmount += f;
    }

    // Update is called once per frame
    void Update()
    {
        // Decays 0.018 per second, so a full ring takes about 28 seconds to fall below the 0.5
        // that keeps Juhe shown; the clamp stops it at 0.
        huan.fillAmount -= 0.018f * Time.deltaTime;

        if (huan.fillAmount > 0.5f)
        {
            Juhe.SetActive(true);
        }
        else
        {
            Juhe.SetActive(false);
        }

        if (huan.fillAmount > 0.5f)
        {
            // GetKey fires while K is held, but emptying the ring drops it below 0.5, so one press
            // triggers JH once.
            if (Input.GetKey(KeyCode.K))
            {
                anim.SetTrigger("JH");
                huan.fillAmount = 0;
            }
        }
    }

    /// <summary>
    /// Sends the message name to every object tagged E within 7 units of this object; the list is
    /// gathered again on each call.
    /// </summary>
    void 战技(string name)
    {
        GameObject[] 敌人 = GameObject.FindGameObjectsWithTag("E");

        for (int i = 0; i < 敌人.Length; i++)
        {
            if (Vector3.Distance(transform.position, 敌人[i].transform.position) < 7)
            {
                敌人[i].SendMessage(name);
            }
        }
    }

    /// <summary>
    /// Reads the purchase count and six levels from PlayerPrefs, which return 0 for missing keys,
    /// and adds 0.25 per level to each slider on top of its scene value.
    /// </summary>
    void 升级()
    {
        
        升级次数 = PlayerPrefs.GetInt("升级次数");
        升级所需.text = "下次升级战魂需要" + (升级次数 * 10 + 15);

        redSlider.value += PlayerPrefs.GetInt("R") * 0.25f;
        red = PlayerPrefs.GetInt("R");
        gold = PlayerPrefs.GetInt("Y");
        goldSlider.value += PlayerPrefs.GetInt("Y") * 0.25f;
        green = PlayerPrefs.GetInt("G");
        greenSlider.value += PlayerPrefs.GetInt("G") * 0.25f;
        bule = PlayerPrefs.GetInt("B");
        blueSlider.value += PlayerPrefs.GetInt("B") * 0.25f;
        purple = PlayerPrefs.GetInt("P");
        purpleSlider.value += PlayerPrefs.GetInt("P") * 0.25f;
        white = PlayerPrefs.GetInt("W");
        whiteSlider.value += PlayerPrefs.GetInt("W") * 0.25f;

        // All six listeners share one pattern and differ only in slider, field and key (R, Y, G,
        // B, P, W). A purchase needs coins above the cost and a slider below 1; it then raises the
        // level and count, spends the coins, and saves everything to PlayerPrefs. With 0.25 steps
        // from 0, an element stops after 4 purchases.
        upgradeRedButton.onClick.AddListener(delegate ()
        {
            // Strictly greater: with 升级次数 at 0 and 15 coins the purchase is refused, while 16
            // coins buys it and leaves 1.
            if (movement.coin > 升级次数 * 10 + 15)
            {
                if (redSlider.value < 1)
                {
                    redSlider.value += 0.25f;
                    red += 1;
                    movement.coin -= 升级次数 * 10 + 15;
                    PlayerPrefs.SetInt("R", PlayerPrefs.GetInt("R") + 1);

                    升级提示.SetActive(true);
                    升级次数 +=1;
                    升级所需.text = "下次升级战魂需要" + (升级次数 * 10 + 15);
                    PlayerPrefs.SetInt("升级次数", PlayerPrefs.GetInt("升级次数") + 1);

                    PlayerPrefs.SetInt("COIN", movement.coin);
                    movement.CoinUI.text = movement.coin.ToString();
                }
            }
        });
        upgradeGoldButton.onClick.AddListener(delegate ()
        {
            if (movement.coin > 升级次数 * 10 + 15)
            {
                if (goldSlider.value < 1)
                {
                    goldSlider.value += 0.25f;
                    gold += 1;
                    movement.coin -= 升级次数 * 10 + 15;
                    PlayerPrefs.SetInt("Y", PlayerPrefs.GetInt("Y") + 1);

                    升级提示.SetActive(true);
                    升级次数 +=1;
                    升级所需.text = "下次升级战魂需要" + (升级次数 * 10 + 15);
                    PlayerPrefs.SetInt("升级次数", PlayerPrefs.GetInt("升级次数") + 1);

                    PlayerPrefs.SetInt("COIN", movement.coin);
                    movement.CoinUI.text = movement.coin.ToString();
                }
            }
        });
        upgradeGreenButton.onClick.AddListener(delegate ()
        {
            if (movement.coin > 升级次数 * 10 + 15)
            {
                if (greenSlider.value < 1)
                {
                    greenSlider.value += 0.25f;
                    green += 1;
                    movement.coin -= 升级次数 * 10 + 15;
                    PlayerPrefs.SetInt("G", PlayerPrefs.GetInt("G") + 1);

                    升级提示.SetActive(true);
                    升级次数 +=1;
                    升级所需.text = "下次升级战魂需要" + (升级次数 * 10 + 15);
                    PlayerPrefs.SetInt("升级次数", PlayerPrefs.GetInt("升级次数") + 1);

                    PlayerPrefs.SetInt("COIN", movement.coin);
                    movement.CoinUI.text = movement.coin.ToString();
                }
            }
        });
        upgradeBlueButton.onClick.AddListener(delegate ()
        {
            if (movement.coin > 升级次数 * 10 + 15)
            {
                if (blueSlider.value < 1)
                {
                    blueSlider.value += 0.25f;
                    bule += 1;
                    movement.coin -= 升级次数 * 10 + 15;
                    PlayerPrefs.SetInt("B", PlayerPrefs.GetInt("B") + 1);

                    升级提示.SetActive(true);
                    升级次数 +=1;
                    升级所需.text = "下次升级战魂需要" + (升级次数 * 10 + 15);
                    PlayerPrefs.SetInt("升级次数", PlayerPrefs.GetInt("升级次数") + 1);

                    PlayerPrefs.SetInt("COIN", movement.coin);
                    movement.CoinUI.text = movement.coin.ToString();
                }
            }
        });
        upgradePurpleButton.onClick.AddListener(delegate ()
        {
            if (movement.coin > 升级次数 * 10 + 15)
            {
                if (purpleSlider.value < 1)
                {
                    purpleSlider.value += 0.25f;
                    purple += 1;
                    movement.coin -= 升级次数 * 10 + 15;
                    PlayerPrefs.SetInt("P", PlayerPrefs.GetInt("P") + 1);

                    升级提示.SetActive(true);
                    升级次数 +=1;
                    升级所需.text = "下次升级战魂需要" + (升级次数 * 10 + 15);
                    PlayerPrefs.SetInt("升级次数", PlayerPrefs.GetInt("升级次数") + 1);

                    PlayerPrefs.SetInt("COIN", movement.coin);
                    movement.CoinUI.text = movement.coin.ToString();
                }
            }
        });
        upgradeWhiteButton.onClick.AddListener(delegate ()
        {
            if (movement.coin > 升级次数 * 10 + 15)
            {
                if (whiteSlider.value < 1)
                {
                    whiteSlider.value += 0.25f;
                    white += 1;
                    movement.coin -= 升级次数 * 10 + 15;
                    PlayerPrefs.SetInt("W", PlayerPrefs.GetInt("W") + 1);

                    升级提示.SetActive(true);
                    升级次数 +=1;
                    升级所需.text = "下次升级战魂需要" + (升级次数 * 10 + 15);
                    PlayerPrefs.SetInt("升级次数", PlayerPrefs.GetInt("升级次数") + 1);

                    PlayerPrefs.SetInt("COIN", movement.coin);
                    movement.CoinUI.text = movement.coin.ToString();
                }
            }
        });
    }
}
