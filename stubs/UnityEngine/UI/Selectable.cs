// Stand-in for Unity's UnityEngine.UI Button, Toggle and Slider; a tap arrives as OnPointerClick.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Button : UIBehaviour, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Unity's Button and Toggle also ignore taps with any button but the left and taps on
            // a non-interactable control; these stubs check only IsActive.
            if (IsActive()) onClick.Invoke();
        }
    }

    public partial class Toggle : UIBehaviour, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on = true;
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive()) isOn = !isOn;
        }
    }

    public partial class Slider : UIBehaviour
    {
        float val;
        // Clamped to Unity's default range, 0 to 1.
        public float value { get { return val; } set { val = Mathf.Clamp01(value); } }
    }
}
