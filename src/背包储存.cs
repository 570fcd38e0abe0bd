/*
 * Item list that pickups and chests append to and that the bag UI reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class 背包储存 : MonoBehaviour
{
    public List<Item> 物品;
}
