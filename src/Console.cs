/*
 * Copies message into this object's Text each LateUpdate, after every Update call has had a chance
 * to set it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Console : MonoBehaviour
{
    public string message;

    Text label;

    // Start is called before the first frame update
    void Start()
    {
        label = GetComponent<Text>();
    }

    void LateUpdate()
    {
        label.text = message;
    }
}
