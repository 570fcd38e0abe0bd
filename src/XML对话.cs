/*
 * Runs a dialogue one line per call of st, which both the shared "hd" button and the Space key
 * trigger, typing each line into the shared text with DOTween. The first call opens the panel,
 * later calls advance index, and the call on the last line closes the panel, resets index and
 * invokes OnFinish. While the dialogue is open, the player's PlayerMovement is disabled and its
 * body frozen. At the close, a set nextDialogue replaces content and steps to its NextOne, which
 * chains dialogues across talks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;

public class XML对话 : MonoBehaviour
{
    public bool 开局触发;
    [Header("储存对话内容的xml节点名")]
    public string Address;
    [TextArea]
    public List<string> content;
    private int index;//初始下标
    [Header("对话完成时触发")]
    public UnityEvent OnFinish;
    [Header("对话时面向主角")]
    public bool isFace;
    [Header("对话图标")]
    public Text text;//DialogeShowWords
    public Image Dgameobject;
    public Button nextButton;
    public Button skipButton;
    public Transform player;
    private bool FirstTime = false;
    public Talkment nextDialogue;
    private PlayerMovement m;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;

        Dgameobject = GameObject.Find("对话").GetComponent<Image>();
        Dgameobject.enabled = false;
        m = player.GetComponent<PlayerMovement>();
        text = GameObject.Find("hua").GetComponent<Text>();
        nextButton = GameObject.Find("hd").GetComponent<Button>();
        nextButton.onClick.AddListener(() => { st(); });     
        if (开局触发)
        {
            st();  
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            st();
        }
    }
    void st()
    {
        // Beyond 3 units input is ignored unless 开局触发 is set. The close clears that flag, so later
        // runs need the player nearby.
        if (Vector3.Distance(player.position, transform.position) > 3f && !开局触发)
        {
            return;
        }
        if (!FirstTime)
        {
            Debug.Log("DS");
            Dgameobject.enabled = true;
            text.DOText(content[index], 0.5f);
            Debug.Log("DE" + index);
            FirstTime = true;
            Face();
            m.enabled = false;
            m.rigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
        }
        else if (index < content.Count - 1)
        {
            Dgameobject.enabled = true;
            index++;
            text.DOText(content[index], 0.1f);
            Face();
            m.rigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
            Debug.Log(index);
            m.enabled = false;
        }
        else if (index == content.Count - 1)
        {
            Dgameobject.enabled = false;
            开局触发 = false;
            FirstTime = false;
            text.DOText(" ", 0.5f);
            index = 0;
            m.enabled = true;
            OnFinish.Invoke();
            m.rigidbody.constraints = RigidbodyConstraints2D.None;
            // This last assignment wins, leaving only rotation frozen.
            m.rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
            if (nextDialogue != null)
            {
                content = nextDialogue.内容.ToList();
                nextDialogue = nextDialogue.NextOne;
            }
            Debug.Log(index);
        }
    }
    void Face()
    {
        //通过对比触发本脚本物体的x坐标与player的x坐标
        //决定本物体的朝向


        if (isFace)
        {
            if (player.position.x > transform.position.x)
            {
                transform.localScale = new Vector3(0.25f, 0.25f, 1);
            }
            else
            {
                transform.localScale = new Vector3(-0.25f, 0.25f, 1);
            }
        }
    }
    /// <summary>
    /// Records s as a PlayerPrefs key; 历史隐藏 checks only whether such a key exists.
    /// </summary>
    public void 存档变量(string s)
    {
        PlayerPrefs.SetString(s, "");
    }
}
