/*
 * Asset whose Play calls the method named s on go through SendMessage.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "new itemIDList", menuName = "#Tool/New WeiTuo")]
public class PlayableEffect : ScriptableObject
{
    [Header("挂有委托的物体")]
    public GameObject go;
    [Header("委托的函数名")]
    public string s;
    public void Play()
    {
        go.SendMessage(s);
    }
}
