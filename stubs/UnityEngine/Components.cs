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
        public bool applyRootMotion;

        public void AddClipEvent(string parameter, float value, float delay, string message)
        {
            clipEvents.Add(new ClipEvent { parameter = parameter, value = value, delay = delay, message = message });
        }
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
        public void SetTrigger(string name) { Set(name, 1f); }
        public void ResetTrigger(string name) { values[name] = 0f; }
        public float GetFloat(string name) { return Get(name); }
        public int GetInteger(string name) { return (int)Get(name); }
        public bool GetBool(string name) { return Get(name) != 0f; }
        public void Play(string stateName) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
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
        public void Pause() { at = time; playing = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Camera : Behaviour
    {
        public Rect pixelRect = new Rect(0, 0, 1280, 720);
        public float fieldOfView = 60f, orthographicSize = 5f;
        public bool orthographic;
        public static Camera main
        {
            get
            {
                foreach (var g in GameObject.FindGameObjectsWithTag("MainCamera")) { var c = g.GetComponent<Camera>(); if (c && c.enabled) return c; }
                return null;
            }
        }
    }

    public class Projector : Behaviour
    {
        public float aspectRatio = 1f, orthographicSize = 10f, fieldOfView = 60f, nearClipPlane = 0.1f, farClipPlane = 100f;
        public bool orthographic;
        public Material material;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool enableEmission = true, loop = true, playOnAwake = true;
        public float startSize = 1f, startLifetime = 5f, startSpeed = 5f, duration = 5f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { Stop(); }
    }

    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }
    public class Renderer : Component { public bool enabled = true; public Material material; }
    public class MeshRenderer : Renderer { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }

    public class Mesh : Object { public Bounds bounds; }
    public class Material : Object { public Color color = Color.white; }
    public class AudioClip : Object { public float length; }
    public class AnimationClip : Object { public float length = 1f; }
    public class Sprite : Object { }
    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { }
    public class GUISkin : Object { }
}
