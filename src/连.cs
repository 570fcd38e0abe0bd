/*
 * Every frame, stretches a two-point LineRenderer between StartPoint and EndPoint, tapering its
 * width from 0.2 to 0.15.
 */
using UnityEngine;

public class 连 : MonoBehaviour
{
    public Transform StartPoint, EndPoint;
    private LineRenderer lr;
    void Start()
    {
        lr = GetComponent<LineRenderer>();
        lr.startWidth = 0.2f;
        lr.endWidth = 0.15f;
    }

    
    void Update()
    {
        lr.SetPosition(0,StartPoint.position);
        lr.SetPosition(1, EndPoint.position);
    }
}
