/*
 * Activates every object in Targets while an object tagged Player is inside this trigger and
 * deactivates them when it leaves. OnFirstEnter fires only on the first entry.
 */
using UnityEngine;
using UnityEngine.Events;

public class 碰撞激活 : MonoBehaviour
{
    public GameObject[] Targets;
    public UnityEvent OnFirstEnter;
    /// <summary>
    /// This flag is never reset, so later entries skip OnFirstEnter for this component's lifetime.
    /// </summary>
    bool 已进入;
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            if (!已进入)
            {
                OnFirstEnter.Invoke();
                已进入 = true;
            }
            for (int i = 0; i < Targets.Length; i++)
            {
                Targets[i].SetActive(true);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            for (int i = 0; i < Targets.Length; i++)
            {
                Targets[i].SetActive(false);
            }
        }
    }
}
