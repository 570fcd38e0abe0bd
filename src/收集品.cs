/*
 * Pickup that reacts to its first contact with the Player. It spawns an effect, adds 增加 to the
 * PlayerPrefs counter named by Jia, writes 0 under Address and saves, then runs IE. IE freezes
 * player movement for two seconds, shows a copy of the subtitle, applies the stat and hides the
 * pickup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class 收集品 : MonoBehaviour
{
    /// <summary>
    /// Blocks repeat triggers during the two seconds before the object is deactivated.
    /// </summary>
    private bool 已拾取 = false;
    public Transform 特效;
    public int 增加 = 5;
    public string Address;
    [Header("值为HP或Bule")]
    public string Jia;
    public GameObject Subtitle;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator IE()
    {
        PlayerMovement move = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
        move.enabled = false;
        yield return new WaitForSeconds(2);
        move.enabled = true;

        GameObject obj = Instantiate(Subtitle, transform.position, transform.rotation);
        obj.SetActive(true);
        if (Jia == "HP")
        {
            CombatUnit hp = GameObject.FindGameObjectWithTag("Player").GetComponent<CombatUnit>();

            // Max health is 80 plus the saved HP counter. With HP at 10, the slider max and
            // current health both become 90.
            hp.HealthSlider.maxValue = 80 + PlayerPrefs.GetInt("HP");
            hp.Health = hp.HealthSlider.maxValue;
        }
        else if (Jia == "Att")
        {
            // Attack is added directly to the character found by this name rather than read back
            // from PlayerPrefs, though the Att counter is also saved on pickup.
            GameObject.Find("延乔").GetComponent<角色>().角色伤害 += 增加;
        }

        gameObject.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            //上限消除
            if (已拾取)
            {
                return;
            }
            已拾取 = true;
            Instantiate(特效, transform.position, Quaternion.identity);
            //收集品计数，MaxHp
            PlayerPrefs.SetInt(Jia, PlayerPrefs.GetInt(Jia) + 增加);
            PlayerPrefs.SetInt(Address, 0);//标记获得
            PlayerPrefs.Save();

            //转换字幕
            StartCoroutine(IE());
        }
    }
}
