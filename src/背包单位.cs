/*
 * A bag slot button: clicking it shows item i's name and description and passes i to the 使用按钮 on
 * hudong.
 */
using UnityEngine;
using UnityEngine.UI;

public class 背包单位 : MonoBehaviour
{
    public Item i;
    public Text 物品描述;
    public Text 物品名称;
    [Header("互动按钮")]
    public GameObject hudong;
    private Button b;
    public Text text;
    public short SlotType;
    public 角色 Owner;
    public Image IconImage;


    private void Update()
    {
        // With SlotType 0 the slot keeps the item 背包管理 assigned. SlotType 1 mirrors Owner's weapon
        // every frame, and any other value mirrors Owner's ZhuangBei.
        if (SlotType != 0)
        {
            if (SlotType == 1)
            {
                IconImage.sprite =Owner.weapon.物品图片;
                i = Owner.weapon;
            }
            else
            {
                IconImage.sprite = Owner.ZhuangBei.物品图片;
                i = Owner.ZhuangBei;
            }
        }
    }
    private void Start()
    {
        b = GetComponent<Button>();
        b.onClick.AddListener(() =>
        {
            物品名称.text = i.物品名称;
            物品描述.text = i.物品描述;
            hudong.GetComponent<使用按钮>().selectedItem = i;
        });
    }

}
