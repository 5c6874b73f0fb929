/*
 * Component whose Start and Update callbacks are empty, so it adds no runtime behaviour.
 */
using UnityEngine;
using UnityEngine.AI;

namespace AuEditor
{
    public class DeviceChildPosition : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
