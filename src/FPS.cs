/*
 * Shows, in this object's Text, the number of frames counted in each window of about one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    float frames;
    float elapsed=0;

    Text label;

    // Start is called before the first frame update
    void Start()
    {
        label = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
       
        frames ++;
        elapsed+= Time.deltaTime;

        // Both counters reset once elapsed passes 1 second, so a window of 1.02 seconds still
        // reports its raw frame count.
        if (elapsed>1)
        {
            label.text = "帧数" + frames;
            frames = 0;
            elapsed = 0;
        }
    }
}
