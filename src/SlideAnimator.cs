/*
 * Holds a PlayerMovement reference for the inspector; every method, including 滑行, has an empty
 * body.
 */
using UnityEngine;

public class SlideAnimator : MonoBehaviour
{
    public PlayerMovement playerMovement;

    // Start is called before the first frame update
    void Start()
    {

    }

    void 滑行(int i, int i2)
    {


    }

    // Update is called once per frame
    void Update()
    {
           
        }
    
}
