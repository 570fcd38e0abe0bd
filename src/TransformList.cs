/*
 * Holds an array of transform points; Start, Update and 刷新 have no effect.
 */
using UnityEngine;

public class TransformList : MonoBehaviour
{
    public Transform[] Points;
    // Start is called before the first frame update
    void Start()
    {
    
       
    }
    void 刷新(int ii)
    { 
        for (int i = 0; i < Points.Length; i++)
        {
        }
        
       
    }



    // Update is called once per frame
    void Update()
    {
       
    }
}
