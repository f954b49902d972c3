/*
 * Stand-ins for Unity's built-in components that the game scripts use: Camera, colliders and
 * Physics2D's point test, SpriteRenderer, Animator, AudioSource, ParticleSystem and CanvasGroup.
 * Nothing is drawn or heard; each keeps the state the scripts set, for the host to show.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main { get { return Engine.AllActive().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
        /// <summary>Screen points and world points are the same here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public static class Physics2D
    {
        /// <summary>The first active box collider whose box, centred on its position, holds the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Engine.AllActive().SelectMany(go => go.GetComponents().OfType<BoxCollider2D>()).FirstOrDefault(c => c.enabled
                && RectTransform.Contains(c.transform.position, c.size, point));
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public AudioClip lastOneShot;
        public void Play() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public class Animation : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public enum TextAnchor { MiddleCenter }
}
