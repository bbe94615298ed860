// Stands in for the Unity engine: Animator, audio, camera, projector, particles, meshes, canvas group and assets (hold values, draw and play nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        internal class ClipEvent { public string parameter, message; public float value, delay; }
        internal Dictionary<string, float> values = new Dictionary<string, float>();
        internal List<ClipEvent> clipEvents = new List<ClipEvent>();
        public float speed = 1f;

        public void AddClipEvent(string parameter, float value, float delay, string message)
        {
            clipEvents.Add(new ClipEvent { parameter = parameter, value = value, delay = delay, message = message });
        }
        /// <summary>
        /// Clip events fire here only when a parameter is set to the registered value, queued for
        /// Time.time + delay and sent by EngineHost.Step. In Unity, animation events come from
        /// points on a playing clip's timeline.
        /// </summary>
        void Set(string name, float v)
        {
            values[name] = v;
            foreach (var e in clipEvents)
                if (e.parameter == name && e.value == v)
                    EngineHost.animEvents.Add(new EngineHost.Pending { owner = this, method = e.message, due = Time.time + e.delay });
        }
        float Get(string name) { return values.TryGetValue(name, out var v) ? v : 0f; }
        public void SetFloat(string name, float value) { Set(name, value); }
        public void SetInteger(string name, int value) { Set(name, value); }
        public void SetBool(string name, bool value) { Set(name, value ? 1f : 0f); }
        /// <summary>
        /// The trigger stays at 1 in this stub. Unity clears a trigger once a transition consumes
        /// it.
        /// </summary>
        public void SetTrigger(string name) { Set(name, 1f); }
        public bool GetBool(string name) { return Get(name) != 0f; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f, pitch = 1f;
        float at, since;
        bool playing;
        public float time
        {
            get
            {
                if (!playing) return at;
                float t = at + (Time.unscaledTime - since) * pitch, l = clip ? clip.length : 0f;
                return l > 0 ? (loop ? t % l : Math.Min(t, l)) : t;
            }
            set { at = value; since = Time.unscaledTime; }
        }
        public bool isPlaying { get { return playing && (loop || !clip || clip.length <= 0 || time < clip.length); } }
        public void Play() { playing = true; time = 0f; }
        public void Stop() { playing = false; at = 0f; }
        /// <summary>
        /// PlayOneShot is empty in this stub, so nothing sounds; in Unity it plays the given clip
        /// once at volumeScale without touching clip or the source's current playback.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class Camera : Behaviour
    {
        public Rect pixelRect = new Rect(0, 0, 1280, 720);
        public bool orthographic;
    }

    public class Projector : Behaviour
    {
        public float aspectRatio = 1f, orthographicSize = 10f;
        public bool orthographic;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class MeshFilter : Component { public Mesh mesh; }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Mesh : Object { public Bounds bounds; }
    public class AudioClip : Object { public float length; }
    public class AnimationClip : Object { public float length = 1f; }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class GUISkin : Object { }
}
