/*
 * Deactivates its object once more than over seconds have built up, resetting the timer so the
 * countdown starts fresh when the object is reactivated.
 */
using UnityEngine;

public class 自动影藏 : MonoBehaviour
{
    public float over = 1;
    float time;
    void Start()
    {
        
    }

    
    void Update()
    {
        time += Time.deltaTime;
        if (time > over)
        {
            time = 0;
            gameObject.SetActive(false);
        }
    }
}
