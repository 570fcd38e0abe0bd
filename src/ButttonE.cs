/*
 * On-screen hold button: isDown is true from the pointer going down on it until the pointer goes
 * up. PlayerMovement and attack read it every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButttonE : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool isDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }
}
