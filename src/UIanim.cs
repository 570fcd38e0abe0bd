/*
 * Scales and fades a UI element with DOTween. Show tweens back to the scale recorded in Start.
 * Hide shrinks the element to zero over 0.4 s, then Invoke deactivates Target once that time
 * passes. FadeIn raises the Image alpha to 1 and chains FadeOut to bring it back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIanim : MonoBehaviour
{
    public Transform Target;
    private Vector3 originalScale;
    private Tweener twe;
    // Start is called before the first frame update
    void Start()
    {
        Target = transform;
        originalScale = Target.localScale;
    }
    public void Show()
    {
        Target.DOScale(originalScale, 0.25f);
    }
    public void Hide()
    {
        transform.DOScale(Vector3.zero,0.4f);
        Invoke("Deactivate",0.4f);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void FadeIn()
    {
        twe = GetComponent<Image>().DOFade(1f,0.5f);
        twe.OnComplete(FadeOut);
    }
    public void FadeOut()
    {
        GetComponent<Image>().DOFade(0, 0.5f);
    }
    private void Deactivate()
    {
        Target.gameObject.SetActive(false);
    }
}
