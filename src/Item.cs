/*
 * Asset describing an item: display name, sprite and description, ID and type, plus combat data
 * such as size, bonus vector, material and element string.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "new item", menuName = "#物品/New Item")]
public class Item : ScriptableObject
{
    public string 物品名称;
    public Sprite 物品图片;
    public float number;
    [TextArea]
    public string 物品描述;

    public int 物品ID;

    public int 物品类型;

    public string 函数;

    [Header("刀气大小")]
    public float size = 1;

    public Vector3 加成;

    public Material 颜色;

    [Header("红，黄，绿，蓝，紫，白")]
    public string 元素;
}
