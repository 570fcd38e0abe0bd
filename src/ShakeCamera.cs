/*
 * Fires one Cinemachine impulse from the source on the same object when the component starts and,
 * if KeepUpright is set, resets the object's rotation every frame.
 */
using UnityEngine;
using Cinemachine;

public class ShakeCamera : MonoBehaviour
{
    Vector3 shakePos = Vector3.zero;
    public float time=0.1f;
    public bool KeepUpright;
    public float 强度;

    Transform mtransform;

    CinemachineImpulseSource impulse;
    // Start is called before the first frame update
    void Start()
    {
        mtransform = transform;
        impulse = GetComponent<CinemachineImpulseSource>();
        impulse.GenerateImpulse();//imputse的速度和力度由其图像决定
    }

    // Update is called once per frame
    void Update()
    {
        if (KeepUpright)
        {
            mtransform.rotation = Quaternion.identity;
        }
    }
}
