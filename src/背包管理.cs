/*
 * Fills the bag slots, found by the 背包单位 tag, with sprites and items from the player's 背包储存 list.
 * OnEnable puts item n into slot n. AddOffset moves the mapping down by JiaHigh slots and redraws
 * through 刷新. Start deactivates the panel, so OnEnable refills it each time it is shown again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class 背包管理 : MonoBehaviour
{
    
    public int JiaHigh;
    private 背包储存 baglist;
    public GameObject[] bagSlots;
    private void OnEnable()
    {
        baglist = GameObject.FindGameObjectWithTag("Player").GetComponent<背包储存>();
        Item[] list = baglist.物品.ToArray();
        // FindGameObjectsWithTag returns only active objects and does not promise an order, so the
        // slot order depends on the scene.
        bagSlots = GameObject.FindGameObjectsWithTag("背包单位");
        
        for (int i = 0; i < list.Length; i++)
        {
            // Items beyond the number of slots are not shown.
            if (i >= bagSlots.Length)
            {
                return;
            }
            if (list[i] != null)
            {
                bagSlots[i].GetComponent<Image>().sprite = list[i].物品图片;
                bagSlots[i].GetComponent<背包单位>().i = list[i];
            }
        }
    }
    private void 刷新()
    {
        Item[] list = baglist.物品.ToArray();
        bagSlots = GameObject.FindGameObjectsWithTag("背包单位");

        for (int i = 0; i < list.Length; i++)
        {
            if (i > bagSlots.Length)
            {
                return;
            }
            if (list[i] != null)
            {
                // Example: with JiaHigh 2, 3 items and 6 slots, the items go to slots 2 to 4,
                // slots 0 and 1 lose their sprites and slot 5 is cleared. An item whose shifted
                // slot falls past the end stops the loop.
                if (i + JiaHigh >= bagSlots.Length)
                {
                    return;
                }
                bagSlots[i + JiaHigh].GetComponent<Image>().sprite = list[i].物品图片;
                bagSlots[i + JiaHigh].GetComponent<背包单位>().i = list[i];
                if (JiaHigh > 0)
                {
                    bagSlots[0].GetComponent<Image>().sprite = null;
                    bagSlots[JiaHigh-1].GetComponent<Image>().sprite = null;
                }
                if (JiaHigh + list.Length < bagSlots.Length)
                {
                    bagSlots[JiaHigh + list.Length].GetComponent<Image>().sprite = null;
                }
            }
        }
    }
    public void AddOffset(int i)
    {
        JiaHigh += i;
        刷新();
    }
    
    void Start()
    {
       
        gameObject.SetActive(false);
    }

    
    void Update()
    {
        
    }
}
