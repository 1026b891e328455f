/*
 * Shrinking slow-motion bubble around the player. While its scale is positive it shrinks each
 * frame, holds the player with heavy drag and slows missiles inside it. It ends when it reaches
 * zero, or on a right-click release over a background, enemy or spike surface. Ending sets
 * missiles back to speed 5 and player drag to 0, returns control to the player, shows sphere2 if
 * set and deactivates itself. A click inside the bubble also teleports the player there and turns
 * on the camera Fisheye.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class SphereScript : MonoBehaviour
{

    private Vector3 clickPos;
    public GameObject playerObj;
    public GameObject sphere2;
    public Transform target;

    void Update()
    {

        if (transform.localScale.x > 0)
        {
            // Shrinks 0.5 units per second, so a scale of 5 lasts 10 seconds.
            transform.localScale -= new Vector3(0.5f, 0.5f, 0.5f) * Time.deltaTime;
            if (sphere2 != null)
            {
                sphere2.transform.localScale -= new Vector3(0.5f, 0.5f, 0.5f) * Time.deltaTime;
            }
            playerObj.GetComponent<Rigidbody>().drag = 25;
            CheckDistance();
        }
        else
        {
            playerObj.GetComponent<PlayerMove>().CanBePlayed = true;
            playerObj.GetComponent<Rigidbody>().drag = 0;
            ResetMissileSpeed();
            if (sphere2 != null)
            {
                sphere2.SetActive(true);
            }
            gameObject.SetActive(false);
        }

        if (Input.GetMouseButtonUp(1))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 35f))
            {
                if (hit.collider.gameObject.tag == "BackGround" || hit.collider.gameObject.tag == "PlayerToKill" || hit.collider.gameObject.tag == "Spikes")
                {
                    // Hits below y = 1 are raised by 0.6; z is forced to 0 in both cases.
                    if (hit.point.y < 1)
                    {
                        clickPos = new Vector3(hit.point.x, hit.point.y + 0.6f, 0);
                    }
                    else
                    {
                        clickPos = new Vector3(hit.point.x, hit.point.y, 0);
                    }

                    var distance = Vector3.Distance(clickPos, transform.position);

                    // Scale acts as a diameter: at scale 4 the click must lie under 2 units from
                    // the centre to teleport.
                    if (distance * 2 < (transform.localScale.x))
                    {
                        playerObj.transform.position = clickPos;
                        Camera.main.gameObject.GetComponent<Fisheye>().enabled = true;
                        Camera.main.GetComponent<Fisheye>().strengthX = 0.5f;
                        Camera.main.GetComponent<Fisheye>().strengthY = 0.5f;
                    }
                    // Runs for any accepted hit, inside or outside the bubble, so such a click
                    // always ends it.
                    playerObj.GetComponent<Rigidbody>().drag = 0;
                    ResetMissileSpeed();
                    playerObj.GetComponent<PlayerMove>().CanBePlayed = true;
                    if (sphere2 != null)
                    {
                        sphere2.SetActive(true);
                    }
                    gameObject.SetActive(false);
                }
            }
        }
    }

    void ResetMissileSpeed()
    {
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Missile");

        if (objects.Length != 0)
        {
            foreach (GameObject obj in objects)
            {
                obj.GetComponent<Follow>().moveSpeed = 5;
            }
        }
    }

    void CheckDistance()
    {
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Missile");
        if (objects.Length != 0)
        {
            foreach (GameObject obj in objects)
            {
                // A missile counts as inside when distance * 10 / 4.7 is below the scale, e.g.
                // nearer than 4.7 units at scale 10; it stays at 0.5 until ResetMissileSpeed.
                if (Vector3.Distance(obj.transform.position, transform.position) * 10 / 4.7 < transform.localScale.x)
                {
                    obj.GetComponent<Follow>().moveSpeed = 0.5f;
                }
            }
        }
    }

}
