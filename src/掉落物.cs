/*
 * Shows an item on the ground. When it is clicked while the player is closer than 3 units, it adds
 * ItemData to the player's 背包储存 list and destroys itself.
 */
using UnityEngine;

public class 掉落物 : MonoBehaviour
{
    public Transform player;
    public Item ItemData;
    public SpriteRenderer ItemRenderer;
    private void Start()
    {
        ItemRenderer = GetComponent<SpriteRenderer>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    private void OnMouseDown()
    {
        Debug.Log("Chilk");
        if (Vector3.Distance(player.position, transform.position) < 3)
        {
            player.GetComponent<背包储存>().物品.Add(ItemData);
            Destroy(gameObject);
        }

    }
    void Update()
    {
        // Setting the sprite every frame keeps it matching ItemData even if ItemData is reassigned
        // after spawning.
        ItemRenderer.sprite = ItemData.物品图片;
    }
}
