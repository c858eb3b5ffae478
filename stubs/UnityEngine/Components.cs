// Stand-in for the Unity engine: the built-in components, assets and audio that print what they play.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Moves by the full motion with no collision, unlike Unity, whose Move stops and slides
        /// against colliders.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Out.WriteLine("sound: " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Out.WriteLine("sound: " + clip.name);
        }
    }
}
