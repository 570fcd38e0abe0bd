/*
 * When an object tagged Player enters this object's 2D trigger, its sprite colour tweens to col
 * over half a second.
 */
using DG.Tweening;
using UnityEngine;

public class 遮挡隐藏 : MonoBehaviour
{
    SpriteRenderer sp;
    public Color col;
    // Start is called before the first frame update
    void Start()
    {
       sp = this.GetComponent<SpriteRenderer>();   
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log("D");
            sp.DOColor(col,0.5f);
        }
    }
}
