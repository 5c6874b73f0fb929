/*
 * On Start, subscribes PlayHaptic to the click event of a Button on the same GameObject if one is
 * present; objects without a Button get no listener.
 */
using UnityEngine;
using UnityEngine.UI;


     public class ButtonHaptic : MonoBehaviour
     {

        public int hapticType;

        private Button Btn;
         void Start() {
             if( gameObject.GetComponent<Button>() ) {
                 Btn = gameObject.GetComponent<Button>();
                 Btn.onClick.AddListener (PlayHaptic);
            }
         }
         void PlayHaptic() {
         }
     }
