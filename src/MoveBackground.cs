/*
 * Slides the object along x at speed units per second and snaps it back to PontoOriginal once x
 * reaches PontoDeDestino, which loops a scrolling layer.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour
{
    public float speed;
    private float x;
    public float PontoDeDestino;
    public float PontoOriginal;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        x = this.transform.position.x;
        x += speed * Time.deltaTime;
        this.transform.position = new Vector3(x, this.transform.position.y, this.transform.position.z);

        // The test is <=, so speed must be negative for the snap-back to happen.
        if (x <= PontoDeDestino)
        {
            Debug.Log("hhhh");
            x = PontoOriginal;
            this.transform.position = new Vector3(x, this.transform.position.y, this.transform.position.z);
        }
    }
}
