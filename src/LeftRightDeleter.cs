/*
 * While a Wand or Ground tagged collider stays inside this trigger, the target object is retagged
 * DontJump3.
 */
using UnityEngine;

public class LeftRightDeleter : MonoBehaviour
{
    public bool isLeft;

    public GameObject objToDestroy;

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Wand"|| other.gameObject.tag == "Ground")
        {
            objToDestroy.tag = "DontJump3";
        }
    }

}
