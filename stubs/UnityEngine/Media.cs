// Stand-in for the Unity engine: sound, animation, rendering, textures and collisions. There is no
// screen or speaker: what a player would see or hear is printed as one line.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log(name + " plays sound " + clip?.name);
        }
    }

    public enum PlayMode
    {
        StopSameLayer,
        StopAll
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation, PlayMode mode)
        {
            Debug.Log(name + " plays animation " + animation);
            return true;
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Debug.Log(this.name + " animator trigger " + name);
        }
    }

    public class Material : Object
    {
        Color m_Color;

        public Color color
        {
            get { return m_Color; }
            set
            {
                m_Color = value;
                Debug.Log("material of " + name + " turns " + value);
            }
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        /// <summary>The host's physics: the other object of the collision.</summary>
        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }
}
