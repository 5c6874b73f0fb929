/*
 * Editor gizmos for a chapter object: a yellow up-line drawn always, and a red bounds box drawn
 * when selected.
 */
using UnityEngine;

namespace AuEditor
{
    public class ChapterChild : MonoBehaviour
    {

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
            // Needs a Renderer on the same GameObject.
            Gizmos.DrawWireCube(GetComponent<Renderer>().bounds.center, GetComponent<Renderer>().bounds.size);
        }
    }
}
