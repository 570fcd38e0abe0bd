/*
 * Positions the player and picks which map object is active, according to StartMode, both at Start
 * and when this object is clicked. Mode 1 restores the saved position and map index from
 * PlayerPrefs. On a first run, mode 1 instead activates map 7 at a fixed spot and writes starting
 * values for those keys and for the First, Bule, HP and Att keys. Mode 3 hides HideOnNext, shows
 * ShowOnNext and moves the player to TargetPosition; mode 2 does nothing.
 */
using UnityEngine;

public class 开始 : MonoBehaviour
{
    [Header("1继续，2重生点，3传送门")]
    public short StartMode=3;
    public GameObject[] 地图列表;
    public GameObject HideOnNext, ShowOnNext;
    public int ExtraCount;
    public Transform TargetPosition;
    void Start()
    {
        switch (StartMode)
        {
            case 1: 继续(); break;
            case 2: break;
            case 3: Next(); break;
        }
        Debug.Log(PlayerPrefs.GetInt("ditu"));
    }
    public void 继续()
    {
        // Both coordinates must be stored; a save holding only one of them is handled like a first
        // run and overwritten.
        if (PlayerPrefs.HasKey("PX") & PlayerPrefs.HasKey("PY"))
        {
            GameObject.Find("Player").transform.position = new Vector3(PlayerPrefs.GetFloat("PX"), PlayerPrefs.GetFloat("PY"), 0);
            int 地图 = PlayerPrefs.GetInt("ditu");
            for (int i = 0; i < 地图列表.Length; i++)
            {
                if (i != 地图)
                {
                    地图列表[i].SetActive(false);
                }
            }
            // The saved index must lie within 地图列表, or this indexing throws.
            地图列表[地图].SetActive(true);
            Debug.Log(PlayerPrefs.GetInt("ditu"));
            Debug.Log(PlayerPrefs.GetInt("First"));
            
        }
        else
        {
            GameObject.Find("Player").transform.position = new Vector3(-116.6f, -93.4f, 0);
            地图列表[7].SetActive(true);
            for (int i = 0; i < 地图列表.Length; i++)
            {
                if (i != 7)
                {
                    地图列表[i].SetActive(false);
                }
            }
            PlayerPrefs.SetInt("First", 0);
            PlayerPrefs.SetInt("ditu", 7);
            PlayerPrefs.SetFloat("PX", -116);
            PlayerPrefs.SetFloat("PY", -93);
            PlayerPrefs.SetInt("Bule", 0);
            PlayerPrefs.SetInt("HP", 0);
            PlayerPrefs.SetInt("Att",0);
        }
        Debug.Log("c");
    }
    void Next()
    {
        HideOnNext.SetActive(false);
        ShowOnNext.SetActive(true);
        GameObject.Find("Player").transform.position = TargetPosition.position;
    }
    private void OnMouseDown()
    {
        switch (StartMode)
        {
            case 1: 继续(); break;
            case 2: break;
            case 3: Next(); break;
        }

    }
}
