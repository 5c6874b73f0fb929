/*
 * Subclasses the UGUI Image component without adding or overriding any members.
 */
using UnityEngine;
using UnityEngine.UI;
public class TestImage : Image
{

}
