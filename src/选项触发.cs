/*
 * Shows choice buttons while the player is inside this trigger. On entry it activates the option
 * buttons listed by the TransformList on the object named "选择", labels them with name, and wires
 * their click to SendMessage(函数) on this object. On exit it hides every button and clears the
 * selection flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 选项触发 : MonoBehaviour
{
    private GameObject 选项卡槽;
    public string 函数;
    public string name;
    private Transform[] 选项;
    bool 已选择;
    void Start()
    {
        选项卡槽 = GameObject.Find("选择");
        选项 = 选项卡槽.GetComponent<TransformList>().Points;
    }
    /// <summary>
    /// The coroutine disables this component for 0.2 real-time seconds after a click; a coroutine
    /// keeps running while its component is disabled.
    /// </summary>
    IEnumerator wait()
    {
        this.enabled = false;
        yield return new WaitForSecondsRealtime(0.2f);
        this.enabled = true;

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {

            for (int i = 0; i < 选项.Length; i++)
            {
                // A button is rewired when it is inactive or when no choice has been made yet;
                // after a choice, buttons that are already active keep their current handler.
                if (!选项[i].gameObject.activeInHierarchy || !已选择)
                {
                    选项[i].gameObject.SetActive(true);
                    选项[i].GetChild(0).GetComponent<Text>().text = name;
                    // Clearing older listeners stops one click from running handlers left over
                    // from earlier entries.
                    选项[i].GetComponent<Button>().onClick.RemoveAllListeners();
                    选项[i].GetComponent<Button>().onClick.AddListener(() =>
                    {
                        Debug.Log("ONC");
                        // Calls the method named 函数 on components of this object, passing this
                        // object as the argument.
                        SendMessage(函数, gameObject);
                        StartCoroutine(wait());
                        已选择 = true;
                    });
                }
            }
        }
        Debug.Log("Enter");

        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            已选择 = false;
            for (int i = 0; i < 选项.Length; i++)
            {
                选项[i].gameObject.SetActive(false);

            }
        }
    }



    void Update()
    {
        
    }
}
