/*
 * Stretches the line's end point to the mouse hit each frame, then on a click or Left Alt hands
 * any layer 18 object under the cursor to the connecting object and deactivates this line.
 */
using UnityEngine;

public class DrawLineScript : MonoBehaviour
{
    /// <summary>
    /// Static, so each instance's Start overwrites the one shared reference.
    /// </summary>
    public static LineRenderer lR;

    public GameObject objThatIsConnecting;

    void Start()
    {
        lR = gameObject.GetComponent<LineRenderer>();
    }

    void Update()
    {
        RaycastHit hit;

        Ray raycast = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(raycast, out hit, 100.0f))
        {
            transform.GetChild(0).position = new Vector3(hit.point.x, hit.point.y, 0);

            lR.SetPosition(1, transform.GetChild(0).position);
        }


        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetKeyDown(KeyCode.LeftAlt))
        {
            //if the hit object is on a layer where objects can be placed
            if (objThatIsConnecting != null)
            {
                if (Physics.Raycast(raycast, out hit, 100.0f) && hit.collider.gameObject.layer == 18)
                {
                    objThatIsConnecting.GetComponent<ObjectToBePlacedScript>().insertToBeCombinedObject(hit.collider.gameObject);
                    // Cleared so that a later click after reactivation does not insert into the
                    // same object again.
                    objThatIsConnecting = null;
                }
            }


            //turn off this linerendere
            gameObject.SetActive(false);
        }
    }
}
