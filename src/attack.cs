/*
 * Drives the player's melee input. Holding J or attackInput keeps the Animator bool a true, and
 * two skill buttons fire the triggers e and e2. A button or the Q key swaps the held weapon with
 * ZhuangBei on the 角色 component beside the Animator. Three timers count up every frame, and time2
 * and time3 gate the skills.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

public class attack : MonoBehaviour
{
    public Button 技能按钮;
    public Button secondSkillButton;
    public Button swapButton;

    public GameObject weapon;
    public Animator animator;
    public Tilemap GetTilemap;
    public Transform 打击特效;
    public Transform effectAnchor;

    public float 冷却时间;
    public float time3;
    public float time;
    public float time2;

    public ButttonE attackInput;

    Rigidbody2D rig;
    PlayerMovement movement;
    Image skillImage;

    public int comboIndex;
    public int 连击次数;

    // Start is called before the first frame update
    void Start()
    {
        skillImage = 技能按钮.GetComponent<Image>();
        movement = GetComponent<PlayerMovement>();
        rig = GetComponent<Rigidbody2D>();

        角色 character = animator.GetComponent<角色>();
        animator.SetFloat("Type", character.weapon.物品类型);

        // A skill fires only when both time2 and time3 exceed 8 seconds; the two buttons share
        // these timers, so using either skill locks out both for 8 seconds.
        技能按钮.onClick.AddListener(delegate ()
        {
            if (time2 > 8)
            {
                TriggerSkill1();
                time2 = 0;
            }
        });
        secondSkillButton.onClick.AddListener(delegate ()
        {
            if (time2 > 8)
            {
                TriggerSkill2();
                time2 = 0;
            }
        });
        swapButton.onClick.AddListener(delegate ()
        {
            角色 holder = animator.GetComponent<角色>();
            Item weapon = holder.weapon;
            // Swaps the two Item references, then updates the shown sprite and the Animator Type
            // float so both follow the new weapon.
            holder.weapon = holder.ZhuangBei;
            holder.ZhuangBei = weapon;

            holder.sprite.sprite = holder.weapon.物品图片;
            animator.SetFloat("Type", holder.weapon.物品类型);
        });


    }

    public void TriggerSkill1()
    {
        if (time3 > 8)
        {
            animator.SetTrigger("e");
            time3 = 0;
        }

    }

    public void TriggerSkill2()
    {
        if (time3 > 8)
        {
            animator.SetTrigger("e2");
            time3 = 0;
        }
    }

    /// <summary>
    /// Update sets the bool back to false on the next frame unless J or attackInput is still held,
    /// so on its own this lasts only until then.
    /// </summary>
    public void PerformAttack()
    {
        animator.SetBool("a", true);
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        time2 += Time.deltaTime;
        time3 += Time.deltaTime;

        if (Input.GetKey(KeyCode.J)|| attackInput.isDown == true)
        {
            animator.SetBool("a", true);
            time = 0;
        }
        else
        {
            animator.SetBool("a", false);
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            角色 character = animator.GetComponent<角色>();
            Item weapon = character.weapon;
            character.weapon = character.ZhuangBei;
            character.ZhuangBei = weapon;

            character.sprite.sprite = character.weapon.物品图片;
            animator.SetFloat("Type", character.weapon.物品类型);
        }
    }
}
