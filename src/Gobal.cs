/*
 * A component whose Start and Update are empty, so it has no effect.
 */
using UnityEngine;

public class Gobal : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
