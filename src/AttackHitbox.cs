/*
 * Handles whatever a weapon hitbox trigger touches. Objects tagged DestroyTag are destroyed. "E"
 * enemies are either parried, when their CombatUnit is invincible, or take Damage × 伤害倍数 with hit
 * effects and the element effect matching 元素, leveled by Owner's values. "Finish" fires a 技能触发,
 * and "Ding" pushes the owner back. When 持续 is set, OnTriggerStay2D also deals damage per second
 * to enemies that stay inside.
 */
using System.Collections.Generic;
using UnityEngine;
using UI = UnityEngine.UI;
public class AttackHitbox : MonoBehaviour
{
    [Header("加蓝")]
    public int Bule;

    public bool 可否拼刀;
    public List<PlayableEffect> Effects;
    public AudioSource Sound;
    public AudioClip pin;
    public Material Highlight;
    public AudioClip[] 命中音效;
    public ShakeCamera Shake;

    private void Start()
    {
     
    }

    [Header("伤害（不需要手动赋值）")]
    public float Damage = 1;

    public float 伤害倍数 = 1;
    [Header("是否触发")]
    public bool IsTriggered;

  
    public bool 持续;
    public CharacterCombat Owner;
    public bool Falling;
    public string DestroyTag;

    public string 函数;


    public Transform 打击;

    public 切换角色 CharacterSwitch;
    public string 元素;
    public TextMesh 文字;

    public Transform player;
    public Transform 弹刀特效;
    // Update is called once per frame
    void Update()
    {
      
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == DestroyTag)
        {
            Destroy(other.gameObject);
        }
        else
        if (other.gameObject.tag == "E")
        {
           CombatUnit h = other.GetComponent<CombatUnit>();
            
            if (h.IsInvincible==true)
            {
                // The +6 is only added below 75, so parries can raise bule to at most 80 (74 + 6).
                if (CharacterSwitch.bule < 75)
                {

                    CharacterSwitch.bule += 6;
                    CharacterSwitch.BuleSlider.value = CharacterSwitch.bule;
                }
                Owner.Backstep(-90);
                // Damage 0 against an invincible target runs GetHurt's parry branch, which gives
                // hit-stop and a push but leaves Health unchanged.
                h.GetHurt(0);
                if (可否拼刀)
                {
                    Owner.弹刀();
                    Instantiate(弹刀特效, other.transform.position, Quaternion.identity);
                }
               
                Sound.PlayOneShot(pin);
                return;
            }
           CharacterSwitch.bule += (Bule);
           CharacterSwitch.BuleSlider.value = CharacterSwitch.bule;
            h.GetHurt(Damage * 伤害倍数);
            other.GetComponent<Animator>().SetTrigger("h");
            Owner.JiaHuan(0.045f);
            Owner.Backstep(-90);
            Shake.GetComponent<Cinemachine.CinemachineImpulseSource>().GenerateImpulse();
           // Integer Range(0, 2) picks index 0 or 1, so 命中音效 needs at least two clips.
           Sound.PlayOneShot(命中音效[Random.Range(0,2)]);
            Owner.StartCoroutine(Owner.顿帧());
            // Anything thrown from here on, such as a missing child at index 0, is swallowed and
            // skips the remaining effects, the element coroutine included.
            try
        {
                transform.GetChild(0).gameObject.SetActive(true);
                    Instantiate(打击, other.transform.position, Quaternion.identity);
             
            // Element coroutines run on the target's CombatUnit, and the matching Owner value sets
            // their level.
            switch (元素)
            {
                case "红":
                            h.StartCoroutine(h.红(Owner.red));
                    break;

                case "黄":
                            h.StartCoroutine(h.黄(Owner.gold));
                    break;

                case "绿":
                            h.StartCoroutine(h.绿(Owner.green));
                    break;

                case "蓝":
                            h.StartCoroutine(h.蓝(Owner.bule));
                    break;

                case "紫":
                            h.StartCoroutine(h.紫(Owner.purple, Damage * 伤害倍数));
                    break;

                case "白":
                            h.StartCoroutine(h.白(Owner.white));
                    break;

                default:
                    break;
            }
        }
                catch
                {

                }

            }
        else if (other.gameObject.tag == "Finish")
        {
           other.gameObject.GetComponent<技能触发>().ChuFa();
        }
        else if (other.gameObject.tag == "Ding")
        {
            Owner.Backstep(-200);
        }
    }



    private void OnTriggerStay2D(Collider2D c)
    {
        //技能触发需要滞留的情况
        if (持续 == false) { return; }

        if (c.gameObject.tag == "E")
        {
            // Skips targets already at or below zero so they are not hurt again.
            if (c.gameObject.GetComponent<CombatUnit>().Health <= 0) return;
            c.GetComponent<Animator>().SetTrigger("h");
            // Damage counts per second here: each physics step deals Damage × the fixed step, for
            // example 10 × 0.02 = 0.2, which adds up to 10 per second. 伤害倍数 is not applied.
            c.gameObject.GetComponent<CombatUnit>().GetHurt(Damage * Time.deltaTime);
            Debug.Log("命中");

            for (int i = 0; i < Effects.Count; i++)
            {
                Effects[i].Play();
            }

        }

    }
}
