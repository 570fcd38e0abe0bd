// Stand-in for UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.UI: events with
// listeners, pointer handlers, and the Button, Image, Slider and Text values. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>Listeners added while the host loads the scene are the inspector's, kept by a clone.</summary>
        internal List<(System.Delegate call, bool persistent)> calls = new List<(System.Delegate, bool)>();
        protected void Add(System.Delegate d) { calls.Add((d, Host.loading)); }
        public void RemoveAllListeners() { calls.RemoveAll(c => !c.persistent); }
        internal UnityEventBase Copy()
        {
            var e = (UnityEventBase)System.Activator.CreateInstance(GetType());
            e.calls.AddRange(calls.Where(c => c.persistent));
            return e;
        }
        protected void Call(params object[] args)
        {
            foreach (var c in calls.ToArray()) c.call.DynamicInvoke(args);
        }
    }
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke() { Call(); }
    }
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { Call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : EventSystems.UIBehaviour { public Color color = Color.white; }
    public class Selectable : EventSystems.UIBehaviour { }

    /// <summary>
    /// Has no pointer handling, so onClick runs only when invoked directly, whereas Unity's Button
    /// also invokes it on a pointer click or a submit.
    /// </summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic { public string text = ""; }

    public class Slider : Selectable
    {
        float min, max = 1, v;
        public float minValue { get { return min; } set { min = value; this.value = v; } }
        public float maxValue { get { return max; } set { max = value; this.value = v; } }
        public float value { get { return v; } set { v = Mathf.Clamp(value, min, max); } }
    }
}
