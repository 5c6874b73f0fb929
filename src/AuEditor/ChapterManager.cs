/*
 * Empty MonoBehaviour in the editor namespace, with no fields or callbacks.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using TMPro;

namespace AuEditor
{
    public class ChapterManager : MonoBehaviour
    {
    }
}
