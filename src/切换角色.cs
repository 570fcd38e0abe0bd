/*
 * Keeps a party in 队伍 with one member active and lets the player build three skill buttons. Start
 * wires the seven skillIcons to pick a jueawKa, and the three slotButtons copy the picked icon and
 * animation trigger name into peizhi. Confirm then rebinds 技能按钮 to fire those triggers on the
 * active member's Animator. Update runs a 10 s cooldown per skill and shows it as the button's
 * fill. Next switches members, handing the active Animator to PlayerMovement and attack and
 * loading that member's health into the shared CombatUnit and its slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class 切换角色 : MonoBehaviour
{
    public int activeIndex;
    private CombatUnit HP;
    [Header("角色对应的GameObject")]
    public GameObject[] 角色体;
   public GameObject[] 队伍;
    public string[] peizhi;
    public int[] 拥有的角色;
    public Image[] 角色卡槽;
    [Header("ji是技能图片，jk是卡槽")]
    public Button[] skillIcons;
    [Header("ji是技能图片，jk是卡槽")]
    public Button[] slotButtons;
    public GameObject 角色界面;
    private jueawKa GetJueawKa;
    public Button[] 技能按钮;
    public Slider BuleSlider;
    public int bule = 80;
    private float TIME;
    private float TIME1;
    private float TIME2;
    private Image i1,i2,i3;
    void Start()
    {
    
        HP = GetComponent<CombatUnit>();
        activeIndex = 0;
        // These fixed indexes assume at least seven skillIcons, three slotButtons, three 技能按钮 and
        // one party member, with member 0 shown first.
        队伍[0].SetActive(true);
        i1 = 技能按钮[0].GetComponent<Image>();
        i2 = 技能按钮[1].GetComponent<Image>();
        i3 = 技能按钮[2].GetComponent<Image>();
        HP.Health = 队伍[0].GetComponent<角色>().Health;
        HP.HealthSlider.value = 队伍[activeIndex].GetComponent<角色>().Health;
        GetComponent<PlayerMovement>().animator = 队伍[activeIndex].GetComponent<Animator>();
        GetComponent<attack>().animator = 队伍[activeIndex].GetComponent<Animator>();
        HP.HealthSlider.maxValue = 队伍[activeIndex].GetComponent<角色>().MaxHealth;
        // An icon click only records the pick; nothing changes on screen until a slot is clicked.
        skillIcons[0].onClick.AddListener(() =>
        {
            GetJueawKa = skillIcons[0].GetComponent<jueawKa>();
            Debug.Log("L");
        });
        skillIcons[1].onClick.AddListener(() =>
        {
            GetJueawKa = skillIcons[1].GetComponent<jueawKa>();
            Debug.Log("L");
        });
        skillIcons[2].onClick.AddListener(() =>
        {
            GetJueawKa = skillIcons[2].GetComponent<jueawKa>();
            Debug.Log("L");
        });
        skillIcons[3].onClick.AddListener(() =>
        {
            GetJueawKa = skillIcons[3].GetComponent<jueawKa>();
            Debug.Log("L");
        });
        skillIcons[4].onClick.AddListener(() =>
        {
            GetJueawKa = skillIcons[4].GetComponent<jueawKa>();
            Debug.Log("L");
        });
        skillIcons[5].onClick.AddListener(() =>
        {
            GetJueawKa = skillIcons[5].GetComponent<jueawKa>();
            Debug.Log("L");
        });
        skillIcons[6].onClick.AddListener(() =>
        {
            GetJueawKa = skillIcons[6].GetComponent<jueawKa>();
            Debug.Log("L");
        });
        slotButtons[0].onClick.AddListener(() =>
        {
            // A slot clicked before any icon has been picked is ignored.
            if (GetJueawKa == null) return;
            slotButtons[0].GetComponent<Image>().sprite = GetJueawKa.Icon.sprite;
            peizhi[0] = GetJueawKa.动画;
        });
        slotButtons[1].onClick.AddListener(() =>
        {
            if (GetJueawKa == null) return;
            slotButtons[1].GetComponent<Image>().sprite = GetJueawKa.Icon.sprite;
            peizhi[1] = GetJueawKa.动画;
        });
        slotButtons[2].onClick.AddListener(() =>
        {
            if (GetJueawKa == null) return;
            slotButtons[2].GetComponent<Image>().sprite = GetJueawKa.Icon.sprite;
            peizhi[2] = GetJueawKa.动画;
        });
    }
    public void Confirm()
    {
        // Confirm changes nothing until all three peizhi entries are non-null.
        if (peizhi[0] == null || peizhi[1] == null || peizhi[2] == null)
        {
            return;
        }
        // Old listeners are removed first so that repeated Confirm calls don't stack handlers that
        // fire several triggers per click.
        技能按钮[0].onClick.RemoveAllListeners();
        技能按钮[1].onClick.RemoveAllListeners();
        技能按钮[2].onClick.RemoveAllListeners();
        技能按钮[0].GetComponent<Image>().sprite = slotButtons[0].GetComponent<Image>().sprite;
        技能按钮[1].GetComponent<Image>().sprite = slotButtons[1].GetComponent<Image>().sprite;
        技能按钮[2].GetComponent<Image>().sprite = slotButtons[2].GetComponent<Image>().sprite;
        技能按钮[0].onClick.AddListener(() =>
        {
            // A skill fires only when bule is at least 20 and its own timer has reached 10 s.
            // Firing restarts that timer.
            if (bule < 20 || TIME < 10)//CD
            {
                return;
            }
            // activeIndex is read on each click, so the trigger goes to whoever is active at that
            // moment.
            队伍[activeIndex].GetComponent<Animator>().SetTrigger(peizhi[0]);
            Debug.Log("EE");
            TIME = 0;
        });
        技能按钮[1].onClick.AddListener(() =>
        {
            if (bule < 20 || TIME1 < 10)//CD
            {
                return;
            }
            队伍[activeIndex].GetComponent<Animator>().SetTrigger(peizhi[1]);
            Debug.Log("EE");
            TIME1 = 0;
        });
        技能按钮[2].onClick.AddListener(() =>
        {
            if (bule < 20 || TIME2 < 10)//CD
            {
                return;
            }
            队伍[activeIndex].GetComponent<Animator>().SetTrigger(peizhi[2]);
            Debug.Log("EE");
            TIME2 = 0;
        });
    }
    public void Next()
    {
        // Trace with three members: from 0 it moves to 1, or on to 2 if member 1 has no health.
        // From 1 it moves to 2, or wraps to 0 if member 2 has no health. From 2 it wraps to 0 with
        // no health check. Only the first candidate's health is checked.
        if (activeIndex<=1)
        {
            activeIndex++;
            if (队伍[activeIndex].GetComponent<角色>().Health <= 0)
            {
                if (activeIndex > 1)
                {
                    activeIndex = 0;
                }
                else
                {
                    activeIndex++;
                }
            }
            GetComponent<PlayerMovement>().animator = 队伍[activeIndex].GetComponent<Animator>();
            GetComponent<attack>().animator = 队伍[activeIndex].GetComponent<Animator>();
        }
        else
        {
            activeIndex = 0;
        }
        // Hiding every member and then showing the chosen one leaves exactly one member active.
        for (int i = 0; i< 队伍.Length; i++)
        {
            队伍[i].SetActive(false);
        }
        队伍[activeIndex].SetActive(true);
        GetComponent<PlayerMovement>().animator = 队伍[activeIndex].GetComponent<Animator>();
        GetComponent<attack>().animator = 队伍[activeIndex].GetComponent<Animator>();
        HP.Health = 队伍[activeIndex].GetComponent<角色>().Health;
        HP.HealthSlider.value = 队伍[activeIndex].GetComponent<角色>().Health;
        HP.HealthSlider.maxValue = 队伍[activeIndex].GetComponent<角色>().MaxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // The timers start at 0, so skills are locked for the first 10 s. The +0.1 makes the icon
        // read full at 9.9 s, since (9.9+0.1)/10 = 1, and fillAmount stays clamped to 1 after
        // that.
        TIME += Time.deltaTime;
        TIME1 += Time.deltaTime;
        TIME2 += Time.deltaTime;
        i1.fillAmount=(TIME+0.1f)/10;
        i2.fillAmount = (TIME1 + 0.1f) / 10;
        i3.fillAmount = (TIME2 + 0.1f) / 10;
    }
}
