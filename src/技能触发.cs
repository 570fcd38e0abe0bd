/*
 * Fires OnTriggered, records the trigger under Address in PlayerPrefs, and tweens TargetObject
 * toward this position plus Offset over one second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class 技能触发 : MonoBehaviour
{
    [Header("要触发的物体")]
    public GameObject TargetObject;
    [Header("要触发的脚本")]
    public string TargetScriptName;
    public Vector3 Offset;
    public string 存储地址;
    public bool 隐藏;
    public UnityEvent OnTriggered;

    public string Address;
    public bool Triggered;
    private void Start()
    {
        // A stored Address replays the trigger at Start, so the triggered state comes back after a
        // reload; an Address shorter than two characters is never saved.
        if (Address.Length>1 && PlayerPrefs.HasKey(Address))
        {
            ChuFa();
        }
    }
    public void ChuFa()
    {
        OnTriggered.Invoke();
        Debug.Log("Chufa");
        if (Address.Length > 1)
        {
            PlayerPrefs.SetString(Address, "ON");
        }
        TargetObject.transform.DOLocalMove(transform.position + Offset,1);
        this.gameObject.SetActive(隐藏);

    }
}
