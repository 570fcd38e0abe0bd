/*
 * Swaps the first team member's weapon with the one lying here when the player is within 3 units
 * and either presses Space or clicks the button on the object named "hd".
 */
using UnityEngine;
using UnityEngine.UI;

public class 得到武器 : MonoBehaviour
{
    private Button b;
    public Item wuqi;
    //自己的武器的图片
    public SpriteRenderer weaponRenderer;
    private Transform player;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        b = GameObject.Find("hd").GetComponent<Button>();
        b.onClick.AddListener(() =>
        {
            if (Vector3.Distance(player.position, transform.position) > 3f) { return; }
            WQQH();
        });
    }
    /// <summary>
    /// The member's old weapon is held in i. The member then takes wuqi's sprite and its 物品类型 as
    /// the Animator "Type" value. This pickup then holds and shows the old weapon, so a second call
    /// swaps them back.
    /// </summary>
    public  void WQQH()
    {
        Debug.Log("S");
        Item i = GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<角色>().weapon;
        GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<角色>().weapon = wuqi;
        GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<角色>().sprite.sprite = wuqi.物品图片;
        GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>().队伍[0].GetComponent<Animator>().SetFloat("Type", wuqi.物品类型);
        this.wuqi = i;
        weaponRenderer.sprite = i.物品图片;
        Debug.Log("E");
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (Vector3.Distance(player.position, transform.position) > 3f) { return; }
            WQQH();
        }
    }
}
