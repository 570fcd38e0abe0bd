/*
 * Loads build scene 1 on the first left mouse click; clicked stops further clicks from requesting
 * the load again.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class start : MonoBehaviour
{
    bool clicked;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && clicked == false)
        {
            clicked = true;
            SceneManager.LoadScene(1);
        }
    }
}
