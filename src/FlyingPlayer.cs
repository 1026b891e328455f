/*
 * Moves a player that flies in one of four directions until it hits something solid. canMove holds
 * the state. While idle, Update reads one keyboard or stick input and starts a flight. While
 * flying, Update advances the player 15 units a second, enables the trigger that matches the
 * flight axis and turns the player toward the travel direction. OnTriggerEnter ends the flight on
 * a solid wall, ground or block, pushes or breaks blocks, kills the player on spikes and reloads
 * the scene at the finish.
 */
using UnityEngine;

public class FlyingPlayer : MonoBehaviour {
    public Animator anim;
    public GameObject UpDownTrigger;
    public GameObject LeftRightTrigger;
    public GameObject deadObj;
    public Material matDefault;
    public Material matMoving;
    public AudioSource firstAudio;
    public AudioSource secondAudio;
    public AudioSource dauerAudio;
    private bool canMove = true;
    public GameObject sleepSign;
    public GameObject desructiveObj;
    /// <summary>
    /// -42, like the -1 set later, matches no direction code from 0 to 3, so the next input in any
    /// direction is accepted.
    /// </summary>
    private int direction = -42;
    private bool canBePlayed = true;
    public GameObject bugFixerMovedCube;
	// Use this for initialization
	void Start () {
        canMove = true;
        direction = -42;
        dauerAudio.mute = true;
        Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().enabled = true;
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().strengthX = 0.8f;
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().strengthY = 0.8f;
	}
	
	// Update is called once per frame
	void Update () {
        // A destroyed trigger compares equal to null, so losing it removes this player. Destroy
        // only takes effect after the frame, so the flying branch checks the trigger again.
        if (UpDownTrigger == null) {
            Destroy(gameObject);
        }

        if (canMove) {
            bugFixerMovedCube.transform.localPosition = new Vector3(0f, 0f, 0f);
            dauerAudio.mute = true;
            GetComponentInChildren<Renderer>().material = matDefault;
            // Eases the player back upright: at 60 frames a second, each frame covers 7/60, about
            // 0.12, of the remaining angle.
            gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, 0f, 0f), 7f * Time.deltaTime);
            anim.SetInteger("Anim", 0);

            if (Input.GetKeyDown("c"))
            {
                canBePlayed = !canBePlayed;
            }
            if (canBePlayed)
            {
                sleepSign.SetActive(false);
                // A key fires once per press, but a stick past 0.4 reads true every frame.
                // Refusing the current direction keeps a held stick from relaunching the player
                // into the wall it just hit. Right is 1, left 0, up 2 and down 3; up comes from a
                // negative FlyingUpDownController reading.
                if ((Input.GetKeyDown("d") || Input.GetAxis("LeftRightController") > 0.4f) && direction != 1) {
                    direction = 1;
                    canMove = false;
                    firstAudio.Play();
                } else if ((Input.GetKeyDown("a") || Input.GetAxis("LeftRightController") < -0.4f) && direction != 0) {
                    direction = 0;
                    canMove = false;
                    firstAudio.Play();
                } else if ((Input.GetKeyDown("w") || Input.GetAxis("FlyingUpDownController") < -0.4f) && direction != 2) {
                    direction = 2;
                    canMove = false;
                    firstAudio.Play();
                } else if ((Input.GetKeyDown("s") || Input.GetAxis("FlyingUpDownController") > 0.4f) && direction != 3) {
                    direction = 3;
                    canMove = false;
                    firstAudio.Play();
                }
            }
            else if (!sleepSign.activeInHierarchy)
            {
                sleepSign.SetActive(true);
            }
        } else {
            if (UpDownTrigger != null) {
                dauerAudio.mute = false;
                GetComponentInChildren<Renderer>().material = matMoving;
                anim.SetInteger("Anim", 1);
                // Horizontal flights enable LeftRightTrigger and vertical flights enable
                // UpDownTrigger, one at a time. Each direction turns to its own yaw: left 90,
                // right -90, up 180 and down 0 degrees.
                if (direction == 0) {
                    UpDownTrigger.SetActive(false);
                    LeftRightTrigger.SetActive(true);
                    transform.position += Vector3.left * Time.deltaTime * 15f;
                    gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, 90f, 0f), 15f * Time.deltaTime);

                } else if (direction == 1) {
                    UpDownTrigger.SetActive(false);
                    LeftRightTrigger.SetActive(true);
                    transform.position += Vector3.right * Time.deltaTime * 15f;
                    gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, -90f, 0f), 15f * Time.deltaTime);

                } else if (direction == 2) {
                    UpDownTrigger.SetActive(true);
                    LeftRightTrigger.SetActive(false);
                    transform.position += Vector3.up * Time.deltaTime * 15f;
                    gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, 180f, 0f), 15f * Time.deltaTime);

                } else if (direction == 3) {
                    UpDownTrigger.SetActive(true);
                    LeftRightTrigger.SetActive(false);
                    transform.position += Vector3.down * Time.deltaTime * 15f;
                    gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, 0f, 0f), 15f * Time.deltaTime);

                }

            }
        }

	}

    void OnTriggerEnter(Collider other)
    {
        // Only a flight is stopped, and only by a non-trigger collider; trigger volumes with these
        // tags are flown through.
        if (!canMove && (other.gameObject.tag == "Wand" || other.gameObject.tag == "Ground" || other.gameObject.tag == "Breakable" || other.gameObject.tag == "Brocken")  && !other.gameObject.GetComponent<Collider>().isTrigger)
        {
            canMove = true;
            secondAudio.Play();

            if (other.gameObject.tag == "Brocken")
            {
                // A Brocken block gets a force of 170 along a horizontal flight; a vertical flight
                // stops on it without a push.
                Rigidbody rigitbody = other.gameObject.GetComponent<Rigidbody>();
                if (direction == 0)
                {
                    rigitbody.AddForce(Vector3.left * 170f);
                }
                else if (direction == 1)
                {
                    rigitbody.AddForce(Vector3.right * 170f);
                }
                // Reset so the player may fly the same way again; after a wall or the ground, the
                // old direction stays and blocks a repeat.
                direction = -1;
            }
            else if (other.gameObject.tag == "Breakable")
            {
                Instantiate(desructiveObj, other.transform.position, other.transform.rotation);
                Destroy(other.gameObject);
                direction = -1;
            }
        }
        else if (other.gameObject.tag == "Spikes")
        {
             // Spikes kill in either state and leave deadObj at the player's pose.
             Instantiate(deadObj, transform.position, transform.rotation);
             Destroy(gameObject);
        }
        else if (other.gameObject.tag == "Finish")
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }



}
