/*
 * Counts whole minutes played and shows them as "Nmin" in the attached Text. The count is stored
 * under the PlayerPrefs key "Time", so it carries on across sessions.
 */
using UnityEngine;
using UnityEngine.UI;

public class 计时器 : MonoBehaviour
{
    public int time;
    public float timer;
    Text t;
    // Start is called before the first frame update
    void Start()
    {
        t = GetComponent<Text>();
        if (PlayerPrefs.HasKey("Time"))
        {
            time = PlayerPrefs.GetInt("Time");
            t.text = time.ToString() + "min";
        }
        else
        {
            PlayerPrefs.SetInt("Time", 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Setting timer to zero drops any time past 60 seconds, so each counted minute can run up
        // to a frame long.
        if(timer > 60f)
        {
            time++;
            PlayerPrefs.SetInt("Time",time);
            t.text = time.ToString() + "min";
            timer = 0;
        }
    }
}
