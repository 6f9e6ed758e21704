// Stand-in for Unity's UI: texts and toggles, without drawing.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0);
    }

    public class ToggleGroup : MonoBehaviour
    {
    }

    public class Toggle : MonoBehaviour
    {
        public ToggleGroup group;
        [SerializeField]
        bool m_IsOn;

        /// <summary>Turning one on turns the others of its group off.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                m_IsOn = value;
                if (value && group != null)
                {
                    foreach (Toggle other in FindObjectsOfType<Toggle>().Where(other => other.group == group && other != this))
                    {
                        other.m_IsOn = false;
                    }
                }
            }
        }
    }
}
