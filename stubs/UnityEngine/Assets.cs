// Stand-in for the Unity engine: assets, sound, animation and renderers, which only keep their state
// for the host to show.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // Every clip that started, in order; the host empties it once it has shown them.
        public static readonly List<AudioClip> Played = new List<AudioClip>();

        public AudioClip clip { get; set; }

        public void PlayOneShot(AudioClip clip)
        {
            Played.Add(clip);
        }

        public void Play()
        {
            Played.Add(clip);
        }

        public void PlayDelayed(float delay)
        {
            Engine.StartCoroutine(this, PlayAfter(delay));
        }

        IEnumerator PlayAfter(float delay)
        {
            yield return new WaitForSeconds(delay);
            Play();
        }
    }

    public class Animator : Behaviour
    {
        // The bools and triggers last set; a trigger stays true here once set.
        public readonly Dictionary<string, bool> Parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            Parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            Parameters[name] = true;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
