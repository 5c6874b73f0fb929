/*
 * Turns this object every frame to face the assigned target transform, when one is set.
 */
using UnityEngine;

public class LookAtToCamera : MonoBehaviour
{
    public Transform targetCamera;

    private void Update()
    {
        if (targetCamera)
        {
            transform.LookAt(targetCamera);
        }
    }
}
