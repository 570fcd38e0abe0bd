/*
 * Equips the selected item on the party's active member when this button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class 使用按钮 : MonoBehaviour
{
    public 角色 对象;
    public Item selectedItem;
    private GameObject Player;
    GameObject dx;
    public Text labelText;
    Text message;
    void Start()
    {
        Player = GameObject.Find("Player");
        message = GameObject.FindGameObjectWithTag("Message").GetComponent<Text>();
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // Only item types 2, 3 and 4 are equipped; other types do nothing. The member is
            // looked up at click time from 切换角色's activeIndex, and the item type also drives that
            // member's Animator "Type" float.
            if (selectedItem.物品类型 == 2 || selectedItem.物品类型 == 3 || selectedItem.物品类型 == 4)
            {
                dx = Player.GetComponent<切换角色>().队伍[Player.GetComponent<切换角色>().activeIndex];
                对象 = dx.GetComponent<角色>();
                对象.GetComponent<Animator>().SetFloat("Type", selectedItem.物品类型);
                对象.weapon = selectedItem;
                对象.sprite.sprite = 对象.weapon.物品图片;
                message.text = "成功装备" + selectedItem.物品名称;
            }
        });
    }
}
