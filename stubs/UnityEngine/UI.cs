// Stand-in for Unity's UI components (UnityEngine.UI): state only, nothing is drawn. Cross-fades
// move the CanvasRenderer's alpha and colour over game time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps UI state without drawing anything: a cross-fade records start value, target, start
    /// time and duration on the CanvasRenderer, and GetAlpha and GetColor interpolate by Time.time,
    /// so a zero duration jumps straight to the target.
    /// </summary>
    public class CanvasRenderer : Component
    {
        internal float fromAlpha = 1, toAlpha = 1, alphaStart, alphaDuration;
        internal Color fromColor = Color.white, toColor = Color.white;
        internal float colorStart, colorDuration;

        public void SetAlpha(float alpha)
        {
            fromAlpha = toAlpha = alpha;
            alphaDuration = 0;
        }

        public float GetAlpha()
        {
            float t = alphaDuration <= 0 ? 1 : (Time.time - alphaStart) / alphaDuration;
            return Mathf.Lerp(fromAlpha, toAlpha, t);
        }

        public Color GetColor()
        {
            float t = colorDuration <= 0 ? 1 : (Time.time - colorStart) / colorDuration;
            return Color.Lerp(fromColor, toColor, t);
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }

        /// <summary>
        /// ignoreTimeScale is ignored and the fade always follows Time.time, while Unity's fade
        /// uses unscaled time when it is true.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var r = canvasRenderer;
            r.fromAlpha = r.GetAlpha();
            r.toAlpha = alpha;
            r.alphaStart = Time.time;
            r.alphaDuration = duration;
        }

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            var r = canvasRenderer;
            r.fromColor = r.GetColor();
            r.toColor = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, r.fromColor.a);
            r.colorStart = Time.time;
            r.colorDuration = duration;
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = string.Empty;
        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public int resizeTextMaxSize { get; set; } = 40;
    }

    public class Image : Graphic
    {
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1;
        [SerializeField] private FillMethod m_FillMethod = FillMethod.Radial360;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; } }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool IsInteractable() { return m_Interactable; }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleGroup m_Group;

        /// <summary>Turning a toggle on turns the others of its group off.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                m_IsOn = value;
                if (value && m_Group != null)
                {
                    foreach (var other in m_Group.toggles.ToArray()) if (other != this) other.m_IsOn = false;
                }
            }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.toggles.Remove(this);
                m_Group = value;
                if (value != null && isActiveAndEnabled && !value.toggles.Contains(this)) value.toggles.Add(this);
            }
        }

        private void OnEnable()
        {
            if (m_Group != null && !m_Group.toggles.Contains(this)) m_Group.toggles.Add(this);
        }

        private void OnDisable()
        {
            if (m_Group != null) m_Group.toggles.Remove(this);
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public IEnumerable<Toggle> ActiveToggles() { return toggles.Where(t => t.isOn); }
    }

    public class InputField : Selectable
    {
        [SerializeField] private string m_Text = string.Empty;
        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        /// <summary>
        /// Does nothing here; Unity's StopMovement stops the content's scroll motion.
        /// </summary>
        public void StopMovement() { }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Value;
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    public class LayoutElement : MonoBehaviour
    {
        [SerializeField] private float m_MinWidth = -1, m_MinHeight = -1, m_PreferredWidth = -1;
        public float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
        public float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
        public float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
    }

    /// <summary>
    /// Arranges nothing, unlike Unity's, which lays out its children.
    /// </summary>
    public class VerticalLayoutGroup : MonoBehaviour { }
}
