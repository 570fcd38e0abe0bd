/*
 * On each enable, hides this object when PlayerPrefs has the key Address, and also when the key is
 * missing if hideIfMissing is true.
 */
using UnityEngine;

public class 历史隐藏 : MonoBehaviour
{
    public string Address = "null";
    [Header("b为true时，代表当搜索不到address时将物体影藏")]
    public bool hideIfMissing;
    private void OnEnable()
    {
        if (PlayerPrefs.HasKey(Address))
        {
            gameObject.SetActive(false);
            return;
        }
        if (hideIfMissing)
        {
            gameObject.SetActive(false);
        }
            
    }

}
