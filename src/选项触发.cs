using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 选项触发 : MonoBehaviour
{
    private float time;
    private GameObject 选项卡槽;
    public string 函数;
    int ii;
    public string name;
    private Transform[] tt;
    bool b;
    void Start()
    {
        选项卡槽 = GameObject.Find("选择");
        tt = 选项卡槽.GetComponent<TransformList>().Points;
    }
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

            for (int i = 0; i < tt.Length; i++)
            {
                if (!tt[i].gameObject.activeInHierarchy || !b)
                {
                    tt[i].gameObject.SetActive(true);
                    tt[i].GetChild(0).GetComponent<Text>().text = name;
                    tt[i].GetComponent<Button>().onClick.RemoveAllListeners();
                    tt[i].GetComponent<Button>().onClick.AddListener(() =>
                    {
                        Debug.Log("ONC");
                        SendMessage(函数, gameObject);
                        StartCoroutine(wait());
                        ii = i;
                        b = true;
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
            b = false;
            for (int i = 0; i < tt.Length; i++)
            {
                tt[i].gameObject.SetActive(false);

            }
        }
    }



    void Update()
    {
        
    }
}
