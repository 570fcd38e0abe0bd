/*
 * Shows lines in the shared "对话" panel when the player is within 3 units, typed with DOTween.
 * duihua and each left mouse click advance the lines. Moving 3 or more units away mid-talk closes
 * the panel and resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class 对话系统 : MonoBehaviour
{
    [TextArea]
    public string[] lines;
    public float lineCounter;
    public Text text;
    private GameObject 对话框;
    public Button nextButton;
    public Button openButton;
    public Transform player;
    
    // Start is called before the first frame update
    void Start()
    {
        lineCounter = 0;
        openButton = GameObject.Find("hd").GetComponent<Button>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        对话框 = GameObject.Find("对话");
        text = GameObject.Find("hua").GetComponent<Text>();
        nextButton = GameObject.Find("N").GetComponent<Button>();
    }
    private void OnMouseDown()
    {
        Debug.Log("OMD");
    }
    public void duihua()
    {
        if (player == null)
        {  player = GameObject.FindGameObjectWithTag("Player").transform; }
        Debug.Log(Vector3.Distance(player.position,transform.position));
        if (Vector3.Distance(player.position, transform.position) > 3)
        { 
            return; 
        }
        对话框.SetActive(true);
        // The counter rises by 1 each time, but the line shown is lineCounter/2 truncated, so each
        // line is typed twice. Counters 0 and 1 show lines[0], and 2 and 3 show lines[1]. With two
        // lines, counter 4 gives 2 and ends the talk.
        if ((int)(lineCounter / 2) != lines.Length)
        {
            text.DOText(lines[(int)(lineCounter / 2)], 0.5f);
            lineCounter += 1;
        }
        else
        {
            lineCounter = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so this runs on any left click. It also runs every frame once
        // a talk is under way and the player is 3 or more units away, and in that case the inner
        // check closes the panel.
        if (Input.GetMouseButtonDown(0) || lineCounter != 0 && Vector3.Distance(player.position, transform.position) >= 3)
        {
            if ((int)(lineCounter / 2) != lines.Length && Vector3.Distance(player.position, transform.position) < 3)
            {
                Debug.Log("+");
                text.DOText(lines[(int)(lineCounter / 2)], 0.5f);
                lineCounter += 1;
            }
            else
            {
                对话框.SetActive(false);
                lineCounter = 0;
            }
        }
    }
}
