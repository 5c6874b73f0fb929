/*
 * Test component that fires an Animator trigger. PlayAnimation uses the argument or, if that is
 * empty, the serialized animName. It sets the trigger unless the current layer-0 state already has
 * a tag of that name, and it raises the animator speed to at least 1.
 */
using System.Linq;
using UnityEngine;

public class TestAnimator : MonoBehaviour
{
    public Animator animator;
    public string animName;
    public float speed;
    void Start()
    {
        // Replaces any inspector value with the first Animator found on this object or its
        // children.
        animator = transform.GetComponentInChildren<Animator>();
    }

    public void TestFunction()
    {
        Debug.LogError("TestFunction");
    }

    public void PlayAnimation(string animName = null)
    {
        if (string.IsNullOrEmpty(animName))
            animName = this.animName;
        if (animator)
        {
            Debug.Log($"name:{name}--fullPathHash:{animator.GetCurrentAnimatorStateInfo(0).fullPathHash}");
            if (!animator.GetCurrentAnimatorStateInfo(0).IsTag(animName))
                animator.SetTrigger(animName);
            // Example: speed 0.5 becomes 1 and speed 2 stays 2.
            var spd = System.Math.Max(speed, 1);
            if(animator.speed!=spd)
            animator.speed = spd;
        }
    }
}
