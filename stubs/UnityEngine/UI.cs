// Stand-in for the Unity engine: events (UnityEngine.Events), canvas groups and UI components
// (UnityEngine.UI) and the event system (UnityEngine.EventSystems). Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> _calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { _calls.Add(call); }
        public void RemoveAllListeners() { _calls.Clear(); }
        public void Invoke() { foreach (var call in _calls.ToArray()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (var call in _calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>Stand-in only: live, enabled and interactable, and no canvas group above it is hidden from input.</summary>
        public bool Clickable
        {
            get
            {
                if (!this || !isActiveAndEnabled || !interactable || !gameObject.IsLive) return false;
                for (var t = transform; t != null; t = t.parent)
                {
                    var group = t.GetComponent<CanvasGroup>();
                    if (group != null && (!group.interactable || !group.blocksRaycasts)) return false;
                }
                return true;
            }
        }

        /// <summary>Stand-in for a tap: clicks when Clickable, and returns whether it did.</summary>
        public bool Click()
        {
            if (!Clickable) return false;
            try { onClick.Invoke(); }
            catch (Exception e) { Debug.LogError("Exception: " + e); }
            return true;
        }
    }

    public class Slider : MonoBehaviour
    {
        float _value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem _current;
        public static EventSystem current { get { return _current ?? (_current = new EventSystem()); } }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
