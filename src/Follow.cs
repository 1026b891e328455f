/*
 * Homing missile. Start picks the Player-tagged object, or the super-powered one if there is none,
 * and Update turns toward that target and flies forward until the target is gone. On contact the
 * missile kills a player and keeps flying. Against any other obstacle it blows itself up and also
 * destroys a Shooter it hit. Each explosion slows every Missile-tagged Follow to speed 5.
 */
using UnityEngine;
using System.Collections;

public class Follow : MonoBehaviour {

	private Transform target;
	public float moveSpeed;
	public float rotationSpeed;
	
	public Transform myTransform;               //current transform data of this enemy
	public GameObject hit;
    private int number;
    public GameObject elektro;
    public GameObject explosion;
    public GameObject ShooterDown;
    public bool dontChangePos;
    public bool canMove = true;
	// Use this for initialization
	void Start () {
        GameObject go = GameObject.FindGameObjectWithTag("Player");
        if (go != null)
        {
			target = go.transform;
		}
        GameObject goSuperPowers = GameObject.FindGameObjectWithTag("PlayerWithSuperPowers");
        if (target == null && goSuperPowers != null)
        {
			target = goSuperPowers.transform;
		}

        myTransform = transform;



	}
	
	// Update is called once per frame
	void Update () {
        // A missing target, including a player already destroyed, removes the missile.
        if (target == null)
        {
            Destroy(gameObject);
        }
        else if (canMove)
        {
		    //rotate to look at the player
		    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed*Time.deltaTime);

		    //move towards the player
            if (!dontChangePos)
            {
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
            }
        }

	
	}


    void OnTriggerEnter(Collider other) {
        // Sphere-tagged colliders are ignored entirely.
        if (other.tag != "Sphere" )
        {
            // number keeps one missile from killing more than once.
            if ((other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers") && number == 0)
            {
                number = 1;
                Instantiate(hit, other.gameObject.transform.position, other.gameObject.transform.rotation);
                Destroy(other.gameObject);
            }
            else if(canMove && other.gameObject.tag != "Laser" && other.gameObject.tag != "BackGround" && other.gameObject.tag != "BackGround")
            {
                if (other.gameObject.tag == "Shooter")
                {
                    Instantiate(ShooterDown, other.transform.position, other.transform.rotation);
                    Destroy(other.gameObject);
                }

                 number = 1;
                 canMove = false;
		         ResetMissileSpeed();
                 // Retagging to BackGround before the deferred Destroy makes other missiles that
                 // touch it in the same frame skip it as an obstacle.
                 gameObject.tag = "BackGround";
                 Instantiate(explosion, transform.position, transform.rotation);
     
                 Destroy(gameObject);
            }
        }
    }

    void ResetMissileSpeed()
    {
        GameObject[] missiles = GameObject.FindGameObjectsWithTag("Missile");
        if (missiles.Length != 0)
        {
            foreach (GameObject missile in missiles)
            {
                // Every Missile-tagged object must carry a Follow component.
                missile.GetComponent<Follow>().moveSpeed = 5f;
            }
        }
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(4f);
        Destroy(gameObject);
    }

}
