/*
 * Resumes this object's PlayableDirector when a touch begins, then disables itself so later
 * touches do nothing. A touch counts only when it is the single active touch.
 */
using UnityEngine;
using UnityEngine.Playables;
public class TouchResumer : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.touchCount==1)
        {
            switch(Input.touches[0].phase)
            {
                case TouchPhase.Began:
                    GetComponent<PlayableDirector>().Resume();
                    enabled = false;
                    break;
            }
        }
    }
}
