// Stand-in for Unity's Social sign-in, WWW, Gizmos, GUI, Rect, the inspector attributes, SpriteAtlas and the namespaces Networking, Assertions and Rendering.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>There is no sign-in service here: Authenticate answers false at once.</summary>
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        }

        private static readonly ILocalUser user = new LocalUser();

        public static ILocalUser localUser => user;
    }

    /// <summary>A web request that is never sent: it never finishes.</summary>
    public class WWW
    {
        public WWW(string url) { }

        public bool isDone => false;
        public string error => null;
        public string text => null;
    }

    /// <summary>Editor drawing: does nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn, so no button is ever pressed.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, GUIContent content) => false;
    }

    public class GUIContent
    {
        public GUIContent(string text) { }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>AddComponent adds the type named here (m_Type0) before the component itself.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.U2D
{
    /// <summary>
    /// An atlas asset that lists sprite names. GetSprite gives a blank Sprite of a listed name (the
    /// same object each time for that name), or null for a name it does not list.
    /// </summary>
    public class SpriteAtlas : Object
    {
        public List<string> sprites = new List<string>();

        [NonSerialized] private Dictionary<string, Sprite> madeSprites;

        public Sprite GetSprite(string name)
        {
            if (sprites == null || name == null || !sprites.Contains(name)) return null;
            if (madeSprites == null) madeSprites = new Dictionary<string, Sprite>();
            if (!madeSprites.TryGetValue(name, out Sprite sprite))
            {
                sprite = new Sprite();
                sprite.name = name;
                madeSprites[name] = sprite;
            }
            return sprite;
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Placeholder: src only names this namespace.</summary>
    public class UnityWebRequest
    {
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Placeholder: src only names this namespace.</summary>
    public static class Assert
    {
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Placeholder: src only names this namespace.</summary>
    public static class GraphicsSettings
    {
    }
}
