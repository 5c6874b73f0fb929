// Stand-in for Unity's UnityEngine.UI controls: Selectable, Button, Toggle, ToggleGroup, InputField.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public enum Transition { ColorTint, Animation }

        public bool interactable = true;
        public Transition transition = Transition.ColorTint;
        public Graphic targetGraphic;

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        public virtual bool IsInteractable()
        {
            // A parent CanvasGroup is not consulted here; Unity's Selectable also reports false
            // when a CanvasGroup above it disallows interaction.
            return interactable;
        }

        public virtual void OnMove(AxisEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        [field: System.NonSerialized]
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>A left click reaches onClick only when the button is active, enabled and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [field: System.NonSerialized]
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        [SerializeField]
        private bool m_IsOn;

        [SerializeField]
        private ToggleGroup m_Group;

        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; }
        }

        /// <summary>
        /// Setting a different value raises onValueChanged. In an active group, turning on turns the
        /// group's other toggles off, and the last one on stays on unless the group allows switching off.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group != null && m_Group.IsActive() && IsActive())
                {
                    if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                    {
                        m_IsOn = true;
                        m_Group.NotifyToggleOn(this);
                    }
                }
                // When the group refuses to switch this toggle off, no event is raised here; Unity
                // invokes onValueChanged with true in that case.
                if (m_IsOn == value) onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    /// <summary>Keeps at most one of its toggles on: the toggles under it whose group it is.</summary>
    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;

        public void NotifyToggleOn(Toggle toggle)
        {
            // Only toggles under the group in the hierarchy are found here; Unity's group keeps a
            // list of the toggles registered to it, wherever they sit.
            foreach (var other in GetComponentsInChildren<Toggle>(true))
            {
                if (other != toggle && other.group == this) other.isOn = false;
            }
        }

        public bool AnyTogglesOn()
        {
            foreach (var toggle in GetComponentsInChildren<Toggle>(true))
            {
                if (toggle.group == this && toggle.isOn) return true;
            }
            return false;
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        [field: System.NonSerialized]
        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();

        [SerializeField]
        private string m_Text = "";

        /// <summary>Setting a different text raises onValueChanged.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = value ?? "";
                if (m_Text == newText) return;
                m_Text = newText;
                onValueChanged.Invoke(m_Text);
            }
        }
    }
}
