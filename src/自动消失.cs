/*
 * Destroys its object once more than overtime seconds (0.2 by default) have passed.
 */
using UnityEngine;

public class 自动消失 : MonoBehaviour
{
    public float overtime=0.2f;
    public float time;
    private void Update()
    {
        time += Time.deltaTime;
        if (time > overtime)
        {
            Destroy(gameObject);
        }
    }
}
