/*
 * Start and Update are both empty, so this component does nothing at runtime.
 */
using UnityEngine;

public class 法术武器 : MonoBehaviour
{
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
