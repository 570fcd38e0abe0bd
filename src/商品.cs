/*
 * Shop slot that shows an item's price and picture and sells the item when its button is clicked.
 * Start wires the button. A purchase takes coins from the player's PlayerMovement and updates its
 * coin label. A weapon is swapped with the first team member's weapon, and 刷新 then makes the slot
 * offer the traded-in weapon at the same price.
 */
using UnityEngine;
using UnityEngine.UI;

public class 商品 : MonoBehaviour
{
    [Header("购买的商品")]
    public Item SelectedItem;
    public int 价格 = 100;
    public Button 购买;
    private GameObject player;
    public enum 类型
    {
        武器,
        占位道具,
        技能
    }
    public 类型 MyClass;
    [Header("UI")]
    public Text JiaGe;
    public Image image;
    public void 刷新(Item i)
    {
        // Also pushes the item into the sibling 背包单位 so it matches the picture.
        SelectedItem = i;
        JiaGe.text = 价格.ToString();
        GetComponent<背包单位>().i = SelectedItem;
        image.sprite = SelectedItem.物品图片;
    }


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        JiaGe.text = 价格.ToString();
        GetComponent<背包单位>().i = SelectedItem;
        image.sprite = SelectedItem.物品图片;
        购买.onClick.AddListener(() =>
        {
            //查看玩家是否有足够余额
            PlayerMovement m = player.GetComponent<PlayerMovement>();
            // An exact balance is enough: with 100 coins and a price of 100, the purchase goes
            // through and leaves 0.
            if (m.coin >= 价格)
            {
                m.coin -= 价格;//交易物品数量
                m.CoinUI.text = m.coin.ToString();
                m.CoinUI.gameObject.SetActive(true);
                // Types 0 and 5 only record the category here. Every other value counts as a
                // weapon, and the same value is written to the animator's Type float.
                switch (SelectedItem.物品类型)
                {
                    case 0:
                        MyClass = 类型.占位道具;
                        break;
                    case 5:
                        MyClass = 类型.技能;
                        break;
                    default:
                        MyClass = 类型.武器;
                        //将出售的物品和玩家武器交换
                        Item weaponTemp = GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<角色>().weapon;
                        GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<角色>().weapon = SelectedItem;
                        GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<角色>().sprite.sprite = SelectedItem.物品图片;
                        GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<Animator>().SetFloat("Type", SelectedItem.物品类型);
                        // The slot now holds the player's old weapon, so buying again swaps it
                        // back at the same price.
                        SelectedItem = weaponTemp;
                        刷新(weaponTemp);
                        break;
                }
            }
        });
    }
}
