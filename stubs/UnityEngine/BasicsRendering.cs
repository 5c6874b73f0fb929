// Stand-in for Unity's rendering types: Sprite, Font, Texture, RenderTexture, Camera, Canvas, Renderer, Bounds, Collider, BoxCollider, ParticleSystem.
using System;

namespace UnityEngine
{
    /// <summary>A blank placeholder image; only its name counts.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A placeholder font asset.</summary>
    public class Font : Object
    {
    }

    public class Texture : Object
    {
        public int height { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.height = height;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The screen the stand-in pretends to draw on: a portrait phone.</summary>
        private const int screenHeight = 1920;

        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        public int pixelHeight => targetTexture != null ? targetTexture.height : screenHeight;
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public struct Bounds
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    /// <summary>Has no mesh: its bounds are an empty box at the object's position.</summary>
    public class Renderer : Component
    {
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>Plays for duration seconds of game time after Play, then stops by itself.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;

        [NonSerialized] private bool playing;
        [NonSerialized] private float startTime;

        public bool isPlaying => playing && Time.time - startTime < duration;

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }
    }
}
