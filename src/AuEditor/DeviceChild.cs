/*
 * Editor gizmos for a device object: a yellow two-unit line along its local up axis drawn always,
 * and a red box around its Renderer bounds when selected; the lifecycle callbacks are empty.
 */
using UnityEngine;


namespace AuEditor
{
    public class DeviceChild : MonoBehaviour
    {

        // Use this for initialization
        void Awake()
        {

        }

        void OnEnable()
        {

        }
        // Use this for initialization
        void Start()
        {

        }

        void OnDisable()
        {

        }

        void OnDestroy()
        {

        }


        private void OnDrawGizmos()
        {
            //绘制射线
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(transform.position, transform.position + transform.up * 2);
        }

        //组件被选中才会被执行
        private void OnDrawGizmosSelected()
        {
            //绘制包围盒
            Gizmos.color = Color.red;
            // Fails without a Renderer on this GameObject.
            Gizmos.DrawWireCube(GetComponent<Renderer>().bounds.center, GetComponent<Renderer>().bounds.size);
        }
    }
}
