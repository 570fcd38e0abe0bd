/*
 * Opens a chest. When Player enters the trigger, the chest plays the "T" animation, shows
 * OpenEffect, and spawns 掉落数量 copies of diao 0.1 s apart before deactivating itself. kai instead
 * adds one random item from 可能掉落的物品 to the player's bag and posts a message. Clicking within 3
 * units only plays the animation.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 箱子 : MonoBehaviour
{
    [Header("掉落物预设体")]
    public Transform diao;
    private Text message;

    public Item[] 可能掉落的物品;

    public Transform player;
    public int 掉落数量;

    public GameObject OpenEffect;
    private void Start()
    {
        message = GameObject.FindGameObjectWithTag("Message").GetComponent<Text>();
        player = GameObject.FindGameObjectWithTag("Player").transform ;
    }
    public void kai()
    {
        GetComponent<Animator>().SetTrigger("T");
        GetComponent<AudioSource>().Play();
        message.text = "哇，金色传说！(doge)";
        // The int overload of Random.Range excludes its upper bound, so any index from 0 to
        // Length-1 can be chosen; an empty array makes the indexing throw.
        player.GetComponent<背包储存>().物品.Add(可能掉落的物品[UnityEngine.Random.Range(0, 可能掉落的物品.Length)]);
        enabled = false;
    }
    void Update()
    {
        
    }
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // An active OpenEffect marks the chest as already opened, so entering again does not spawn
        // another batch.
        if (collision.gameObject.tag == "Player" && !OpenEffect.activeSelf)
        {
            GetComponent<Animator>().SetTrigger("T");
            StartCoroutine(KAI());
            OpenEffect.SetActive(true);
        }
    }

    IEnumerator KAI()
    {
        for (int i = 0; i <掉落数量; i++)
        {
            Instantiate(diao, transform.position, transform.rotation);
            yield return new WaitForSeconds(0.1f);
        }
        gameObject.SetActive(false);
    }

    private void OnMouseDown()
    {
        if (Vector3.Distance(player.position, transform.position) < 3)
        {
            GetComponent<Animator>().SetTrigger("T");
        }

    }



}
