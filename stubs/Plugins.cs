// Stand-in for the plugins the game names: AOT.MonoPInvokeCallbackAttribute, the ET namespace, and CameraManager's touch gesture controllers.
using System;
using UnityEngine;

namespace AOT
{
    /// <summary>Marks a static method that native code calls back; nothing reads it here.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}

namespace ET
{
    /// <summary>Only so that `using ET;` names a namespace.</summary>
    internal static class Placeholder { }
}

namespace CameraManager
{
    /// <summary>Holds the gesture callbacks: begin, move(finger delta), scale(change in finger distance), update, end.</summary>
    public class PlatformController : MonoBehaviour
    {
        protected Action onBegin;
        protected Action<Vector2> onMove;
        protected Action<float> onScale;
        protected Action onUpdate;
        protected Action onEnd;

        public void Init(Action onBegin, Action<Vector2> onMove, Action<float> onScale, Action onUpdate, Action onEnd)
        {
            this.onBegin = onBegin;
            this.onMove = onMove;
            this.onScale = onScale;
            this.onUpdate = onUpdate;
            this.onEnd = onEnd;
        }
    }

    /// <summary>
    /// Reads Input touches each frame. The first touched frame calls begin; one moving finger calls
    /// move with its deltaPosition; two fingers call scale with the change in the distance between
    /// them (positive when they spread); every touched frame calls update; end is called when the
    /// touches lift (all ended or none left).
    /// </summary>
    public class TouchController : PlatformController
    {
        private bool touching;

        private void Update()
        {
            int count = Input.touchCount;
            if (count == 0)
            {
                if (touching)
                {
                    touching = false;
                    if (onEnd != null) onEnd();
                }
                return;
            }

            if (!touching)
            {
                touching = true;
                if (onBegin != null) onBegin();
            }

            if (count == 1)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Moved && onMove != null)
                {
                    onMove(touch.deltaPosition);
                }
            }
            else
            {
                Touch first = Input.GetTouch(0);
                Touch second = Input.GetTouch(1);
                if ((first.phase == TouchPhase.Moved || second.phase == TouchPhase.Moved) && onScale != null)
                {
                    float now = Distance(first.position, second.position);
                    float before = Distance(
                        new Vector2(first.position.x - first.deltaPosition.x, first.position.y - first.deltaPosition.y),
                        new Vector2(second.position.x - second.deltaPosition.x, second.position.y - second.deltaPosition.y));
                    onScale(now - before);
                }
            }

            if (onUpdate != null) onUpdate();

            bool allLifted = true;
            for (int i = 0; i < count; i++)
            {
                TouchPhase phase = Input.GetTouch(i).phase;
                if (phase != TouchPhase.Ended && phase != TouchPhase.Canceled) allLifted = false;
            }
            if (allLifted)
            {
                touching = false;
                if (onEnd != null) onEnd();
            }
        }

        private static float Distance(Vector2 a, Vector2 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
