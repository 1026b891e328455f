/*
 * Moves this object to the mouse's world position every frame.
 */
using UnityEngine;

public class JumpToInputPosition : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
