// Stand-in for Unity's Animator, AnimatorStateInfo, AnimatorControllerParameter(Type) and RuntimeAnimatorController.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>A placeholder controller asset (no states are read from it).</summary>
    public class RuntimeAnimatorController : Object
    {
    }

    /// <summary>
    /// Has no clips: SetTrigger(name) at once makes name the current state, whose name and tag are
    /// both that name. The serialized events stand in for animation events: each "trigger:Method"
    /// entry calls Method, by name, on every component of this object that has it, when that
    /// trigger is set.
    /// </summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public string[] events;

        [NonSerialized] private string state = "";
        [NonSerialized] private Dictionary<string, AnimatorControllerParameter> parameterByName;

        /// <summary>The parameters that have been set so far, in the order first set.</summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                if (parameterByName == null) return new AnimatorControllerParameter[0];
                var list = new AnimatorControllerParameter[parameterByName.Count];
                parameterByName.Values.CopyTo(list, 0);
                return list;
            }
        }

        private void Declare(string name, AnimatorControllerParameterType type)
        {
            if (parameterByName == null) parameterByName = new Dictionary<string, AnimatorControllerParameter>();
            if (!parameterByName.ContainsKey(name))
                parameterByName[name] = new AnimatorControllerParameter { name = name, type = type };
        }

        public void SetTrigger(string name)
        {
            Declare(name, AnimatorControllerParameterType.Trigger);
            state = name;
            if (events == null) return;
            foreach (string entry in events)
            {
                int colon = entry == null ? -1 : entry.IndexOf(':');
                if (colon > 0 && entry.Substring(0, colon) == name)
                    CallEvent(entry.Substring(colon + 1));
            }
        }

        private void CallEvent(string methodName)
        {
            foreach (MonoBehaviour component in GetComponents<MonoBehaviour>())
            {
                for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                    if (m == null) continue;
                    m.Invoke(component, null);
                    break;
                }
            }
        }

        /// <summary>The trigger is used up as soon as it is set, so nothing stays to reset.</summary>
        public void ResetTrigger(string name) => Declare(name, AnimatorControllerParameterType.Trigger);

        /// <summary>No clip reads the value: it only declares the parameter.</summary>
        public void SetFloat(string name, float value) => Declare(name, AnimatorControllerParameterType.Float);

        /// <summary>No bool is set here, and a trigger reads false: it was used when set.</summary>
        public bool GetBool(string name) => false;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        /// <summary>Unity's name hash: the CRC-32 of the name.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return unchecked((int)~crc);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state ?? "";
        }

        public int fullPathHash => Animator.StringToHash("Base Layer." + (state ?? ""));

        public bool IsTag(string tag) => (state ?? "") == tag;
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
    }

    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Trigger = 9,
    }
}
