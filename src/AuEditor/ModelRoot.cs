/*
 * Component with only an empty Awake callback and no state.
 */
using UnityEngine;

namespace AuEditor
{
    public class ModelRoot : MonoBehaviour
    {
        void Awake()
        {
        }
    }
}
