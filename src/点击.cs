/*
 * Each click flips TargetObject's own active flag.
 */
using UnityEngine;

public class 点击 : MonoBehaviour
{
    public GameObject TargetObject;
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    private void OnMouseDown()
    {
        if (TargetObject.active)
        {
            TargetObject.SetActive(false);
        }
        else
        {
            TargetObject.SetActive(true);
        }
    }
}
