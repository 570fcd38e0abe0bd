/*
 * Acts as a save shrine. When the player is within 3 units and presses the shared "hd" button or
 * Space, or clicks this object, it saves progress, refills health and shows shrineObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class 复活点 : MonoBehaviour
{
    public int mapId;
    public GameObject shrineObject;
    private Transform player;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Every object listening to the shared button reacts to a single press; the distance check
        // keeps far-off shrines from responding.
        GameObject.Find("hd").GetComponent<Button>().onClick.AddListener(() => {
            if (Vector3.Distance(transform.position, player.position) > 3)
            {
                return;
            }
            储存();
            shrineObject.SetActive(true);
            Debug.Log("点击神像");
        });
    }
    void 储存()
    {
        GameObject player = GameObject.Find("Player");
        PlayerPrefs.SetFloat("PX", player.transform.position.x);
        PlayerPrefs.SetFloat("PY", player.transform.position.y);
        // The map ID is stored only here. 保存 then adds its full save and its own Save call.
        PlayerPrefs.SetInt("ditu", mapId);
        PlayerPrefs.Save();
        player.GetComponent<保存>().SaveByPlayerPrefs();
        CombatUnit HP = player.GetComponent<CombatUnit>();
        // Health is refilled to the slider's maximum, which 切换角色 sets from the active member's
        // MaxHealth.
        HP.Health = HP.HealthSlider.maxValue; 
        HP.HealthSlider.value = HP.HealthSlider.maxValue;
        Debug.Log(PlayerPrefs.GetInt("ditu"));
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (Vector3.Distance(transform.position, player.position) > 3)
            {
                return;
            }
            储存();
            shrineObject.SetActive(true);
            Debug.Log("点击神像");
        }
    }
    /// <summary>
    /// Mouse clicks skip the distance check, so they work from any range.
    /// </summary>
    private void OnMouseDown()
    {
        储存();
        shrineObject.SetActive(true);
        Debug.Log("点击神像");
    }
}
