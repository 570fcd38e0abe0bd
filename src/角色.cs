/*
 * Holds a team member's health, weapon, ZhuangBei item and base damage. At Start, MaxHealth takes
 * the inspector Health value and damage becomes 5 plus the saved Att, with Att counting as 0 when
 * unsaved.
 */
using UnityEngine;
using UnityEngine.UI;

public class 角色 : MonoBehaviour
{
    public float Health=40, MaxHealth;
    [Header("武器的SpriteRenender")]
    public SpriteRenderer sprite;
    [Header("所使用的武器")]
    public Item weapon;
    public int 使用的物品类型;
    [Header("角色基础伤害")]
    public float 角色伤害;
    [Header("收藏")]
    public Item ZhuangBei;
    public GameObject 对应的角色图片;
    void Start()
    {
        MaxHealth = Health;
        角色伤害 = 5+PlayerPrefs.GetInt("Att");
    }
    /// <summary>
    /// 改变装备
    /// </summary>
    public void Change_ZB()
    {

    }

   
    void Update()
    {
        
    }
}
