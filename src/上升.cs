using UnityEngine;

public class 上升 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionStay2D(Collision2D collision) {
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log("UPUP");
            collision.transform.Translate(0, 5f * Time.deltaTime,0);
        }
    }
}
