/*
 * Draws a play button with OnGUI. The button calls PlayAnimation on the actor and device
 * TestAnimator references, skipping either one if it is unassigned.
 */
using UnityEngine;

public class TestAnimatotManager : MonoBehaviour
{
    public TestAnimator actorAnim;
    public TestAnimator deviceAnim;

    void OnGUI()
    {

        // The button is a 111 by 111 pixel square placed at screen position (111, 111).
        if (GUI.Button(new Rect(111, 111, 111, 111), new GUIContent("play")))
        {
            PlayAnimation();
        }
    }

    public void PlayAnimation()
    {
        if(actorAnim)
            actorAnim.PlayAnimation();
        if(deviceAnim)
            deviceAnim.PlayAnimation();
    }
}
