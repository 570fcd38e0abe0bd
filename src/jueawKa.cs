/*
 * Holds a skill slot's body object, animation name and cost. Start takes the Image on the same
 * object as Icon.
 */
using UnityEngine.UI;
using UnityEngine;

public class jueawKa : MonoBehaviour
{
    public GameObject juese体;

    public Image Icon;

    public string 动画;


    public int 消耗;

    // Start is called before the first frame update
    void Start()
    {
        Icon = GetComponent<Image>();
    }
}
