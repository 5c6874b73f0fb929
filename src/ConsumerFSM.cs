using UnityEngine;

public class ConsumerFSM : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        
    }
}
