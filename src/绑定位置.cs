/*
 * Every frame, places this object at target's position moved one unit further along z, plus the
 * offset v3.
 */
using UnityEngine;

public class 绑定位置 : MonoBehaviour
{
    public Transform target;
    public Vector3 v3;
    void Start()
    {
        
    }

    
    void Update()
    {
        transform.position = new Vector3(target.position.x,target.position.y,target.position.z+1)+v3;
    }
}
