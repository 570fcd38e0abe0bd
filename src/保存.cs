/*
 * Saves and restores progress through PlayerPrefs: position, coins, the first party member's
 * weapon and equipment IDs, and the bag as BagLength plus numbered BagID and BagInt keys. Loading
 * turns each stored ID back into an item by indexing IdList.list, so an item's 物品ID must equal its
 * index in that list. Start loads when the scene starts, and loading reads neither position nor
 * BagInt back.
 */
using UnityEngine;
using UnityEngine.UI;

public class 保存 : MonoBehaviour
{
    private Text message;//提示消息
    public 物品ID列表 IdList;
    public void SaveByPlayerPrefs()
    {
        PlayerPrefs.SetFloat("PX", transform.position.x);
        PlayerPrefs.SetFloat("PY", transform.position.y);
        PlayerPrefs.SetInt("COIN",GetComponent<PlayerMovement>().coin);
        Item[] it = GetComponent<背包储存>().物品.ToArray();
        PlayerPrefs.SetInt("BagLength",it.Length);
        PlayerPrefs.SetInt("Weapon",GetComponent<切换角色>().队伍[0].GetComponent<角色>().weapon.物品ID);
        PlayerPrefs.SetInt("Zhuangbei", GetComponent<切换角色>().队伍[0].GetComponent<角色>().ZhuangBei.物品ID);
        for (int i = 0; i < it.Length; i++)
        {
            PlayerPrefs.SetInt("BagID"+i.ToString(),it[i].物品ID);
            Debug.Log(it[i].物品ID); 
            PlayerPrefs.SetFloat("BagInt" + i.ToString(), it[i].number);
            Debug.Log("以保存BagID" + i.ToString());
        }
        PlayerPrefs.Save();
        Debug.Log("成功保存");
        message.text = "成功保存";
    }
    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
    public void LoadByPlayerPrefs()
    {
        GetComponent<背包储存>().物品.Clear();
        if (PlayerPrefs.HasKey("Weapon"))
        {
            GetComponent<切换角色>().队伍[0].GetComponent<角色>().weapon = IdList.list[PlayerPrefs.GetInt("Weapon")];
            GetComponent<切换角色>().队伍[0].GetComponent<角色>().sprite.sprite = IdList.list[PlayerPrefs.GetInt("Weapon")].物品图片;
        }
        if (PlayerPrefs.HasKey("Zhuangbei"))
        {
            GetComponent<切换角色>().队伍[0].GetComponent<角色>().ZhuangBei = IdList.list[PlayerPrefs.GetInt("Zhuangbei")];
        }
        // This line sits outside the HasKey check. With no save, GetInt returns 0, so the type of
        // list entry 0 is applied.
        GetComponent<切换角色>().队伍[0].GetComponent<Animator>().SetFloat("Type",IdList.list[PlayerPrefs.GetInt("Weapon")].物品类型);
        // With no save, BagLength reads 0, so the bag stays empty after the Clear.
        for (int i = 0; i < PlayerPrefs.GetInt("BagLength"); i++)
        {
            GetComponent<背包储存>().物品.Add(IdList.list[PlayerPrefs.GetInt("BagID" + i.ToString())]);
            Debug.Log(PlayerPrefs.GetInt("BagID" + i.ToString()));
        }
        GetComponent<PlayerMovement>().coin = PlayerPrefs.GetInt("COIN");
    }
    void Start()
    {
        // SaveByPlayerPrefs writes to message, so it needs Start to have run first.
        message = GameObject.FindGameObjectWithTag("Message").GetComponent<Text>();
        LoadByPlayerPrefs();
    }
    void Update()
    {

    }
}
