/*
 * Draws a laser with a LineRenderer from this object along its forward axis. In plain mode it
 * raycasts each frame, kills player objects the ray hits and ends the line at the hit. In mesh
 * mode it instead stretches theCube between the emitter and the hit as a solid beam. The move
 * methods shift the emitter on each call, and OnTriggerStay pushes it back, opposite its last
 * move, while it overlaps an obstacle.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]

public class LaserScript1 : MonoBehaviour {

    private LineRenderer lr;
    public GameObject deadBody;

    // Update our position
    public bool realtimeUpdated = false;
    public bool generatesMesh = false;
    public GameObject theCube;
    public float moveSpeed;
    private bool isColliding;
    /// <summary>
    /// These sentinels lie far from any real position, so the first mesh-mode raycast always
    /// rebuilds the cube.
    /// </summary>
    private Vector3 oldPos = new Vector3(9999999f, 1000000000000f, 1000000000f);
    private float oldPosX = 10000000000000f;
    private float oldPosY = 10000000000000f;
    /// <summary>
    /// 42 matches no move code, so nothing is pushed back before the first move call.
    /// </summary>
    private int lastDirection = 42;

    void Start () {
        lr = GetComponent<LineRenderer>();
        lr.SetPosition(0, transform.position);
    }

    void Update () {

        if (realtimeUpdated)
        {
            lr.SetPosition(0, transform.position);
        }

        if (!generatesMesh)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, transform.forward, out hit))
            {

                if (hit.collider.tag == "Player" || hit.collider.tag == "PlayerToKill" || hit.collider.tag == "PlayerWithSuperPowers")
                {
                    Instantiate(deadBody, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
                    Destroy(hit.collider.gameObject);
                }
  

                lr.SetPosition(1, hit.point);
            }
            else
            {
                // With nothing hit, the line ends at the fixed point (0, 0, 1000).
                lr.SetPosition(1, new Vector3(0f, 0f, 1000f));
            }
        }
        else {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, transform.forward, out hit))
            {
                // The cube is rebuilt only when the hit point or the emitter's x or y has changed.
                if (oldPos != hit.point || oldPosX != transform.position.x || oldPosY != transform.position.y)
                {
                    // Player, dead-body and Feder hits at or above the emitter keep the previous
                    // cube. Anything else, or those objects below the emitter, resizes it.
                    if (hit.collider.gameObject.transform.position.y < transform.position.y || !(hit.collider.gameObject.tag == "PlayerDead" || hit.collider.gameObject.transform.root.tag == "Feder" || hit.collider.gameObject.transform.root.tag == "Player" || hit.collider.gameObject.transform.root.tag == "PlayerToKill"))
                    {
                                                
                        oldPos = hit.point;
                        oldPosX = transform.position.x;
                        oldPosY = transform.position.y;
                        // Center x is the midpoint and width is the horizontal gap less 0.1. An
                        // emitter at x 2 and a hit at x 8 give center 5 and width 5.9, with
                        // thickness 0.17 and depth 3.7, at the hit's height.
                        theCube.transform.position = new Vector3((hit.point.x + gameObject.transform.position.x) / 2f, hit.point.y, 0f);
                        theCube.transform.localScale = new Vector3(Mathf.Abs(hit.point.x - gameObject.transform.position.x) - 0.1f, 0.17f, 3.7f);
                    }

                }              

            }


        }

    }

    void OnTriggerStay(Collider other)
    {
        if (generatesMesh)
        {
            // Only mesh mode updates isColliding. Other beams, players, dead bodies, Feder and
            // Brocken objects don't count as obstacles.
            isColliding = other != null && other.gameObject.tag != "BlueLaserMesh" && !(other.gameObject.tag == "PlayerDead" || other.gameObject.transform.root.tag == "Feder" || other.gameObject.transform.root.tag == "Brocken" || other.gameObject.transform.root.tag == "Player" || other.gameObject.transform.root.tag == "PlayerToKill");
        }

        if (isColliding)
        {
            // Moves the emitter back against lastDirection: after moveRight (1) it goes left, and
            // after moveUp (2) it goes down.
            if (lastDirection == 1)
            {
                transform.position += Vector3.left * Time.deltaTime * moveSpeed;
            }
            else if (lastDirection == -1)
            {
                transform.position += Vector3.right * Time.deltaTime * moveSpeed;
            }
            else if (lastDirection == -2)
            {
                transform.position += Vector3.up * Time.deltaTime * moveSpeed;
            }
            else if (lastDirection == 2)
            {
                transform.position += Vector3.down * Time.deltaTime * moveSpeed;
            }

        }
    }

    public void moveLeft()
    {
        // Each move records its code even when blocked, so the push-back knows which way to go.
        lastDirection = -1;
        if (!isColliding)
        {
            transform.position += Vector3.left * Time.deltaTime * moveSpeed;
        }
    }

    public void moveRight()
    {
        lastDirection = 1;
        if (!isColliding)
        {
            transform.position += Vector3.right * Time.deltaTime * moveSpeed;
        }
    }

    public void moveUp()
    {
        lastDirection = 2;
        if (!isColliding)
        {
            transform.position += Vector3.up * Time.deltaTime * moveSpeed;
        }
    }

    public void moveDown()
    {

        lastDirection = -2;
        if (!isColliding)
        {
             transform.position += Vector3.down * Time.deltaTime * moveSpeed;
        }

    }
}
