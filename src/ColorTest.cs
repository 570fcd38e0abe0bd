/*
 * Each frame, starting from white, folds every entry of colors into one colour, adds 40 of 255 to
 * its red, green and blue, applies it to spriteRenderer and logs it.
 */
using UnityEngine;

public class ColorTest : MonoBehaviour
{
    public Color[] colors;
    Color clo;
    public SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
        clo = Color.white;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < colors.Length; i++)
        {
            clo = clo * clo.a + colors[i] * (1 - colors[i].a);
        }
        clo.r += 40 / 255f;
        clo.g += 40 / 255f;
        clo.b += 40 / 255f;
        spriteRenderer.color = clo;
        Debug.Log(clo);
        clo = Color.white;
    }
}
