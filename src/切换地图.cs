/*
 * Switches map sections when something tagged "Player" enters this trigger. It fires the "Black"
 * Animator's "a" trigger, then Update waits until more than 0.5 s have passed before showing 要加载的,
 * moving the player to 加载的位置 and hiding 要隐藏的.
 */
using UnityEngine;

public class 切换地图 : MonoBehaviour
{
    public GameObject 要加载的;
    public GameObject 要隐藏的;
    public Transform 加载的位置;
    private float time;
    private bool 切换中;
    void Start()
    {
        
    }
    private void OnEnable()
    {
      
    }
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Player")
        {
            Debug.Log("L");
            // Entering the trigger again during the wait resets time and restarts the delay.
            time = 0;
            切换中 = true;
            GameObject.Find("Black").GetComponent<Animator>().SetTrigger("a");
        }
    }
    private void Update()
    {
        if (切换中)
        {
            if (time > 0.5f)
            {
                要加载的.SetActive(true);
                GameObject.Find("Player").transform.position = 加载的位置.position;
                要隐藏的.SetActive(false);
                切换中 = false;
                time = 0;
            }
            else
            {
                time += Time.deltaTime;
            }
        }
    }
}
