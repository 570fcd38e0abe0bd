/*
 * Asset holding an editable list of Item references, created from the editor's asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "new itemIDList", menuName = "#物品/New ItemID List")]
public class 物品ID列表 : ScriptableObject
{
    public List<Item> list;
}
