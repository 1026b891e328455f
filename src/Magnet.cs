/*
 * Flips gravity each time a player or Brocken block enters the trigger. Every flip negates the
 * global Physics.gravity and plays the sound. It also toggles normal, tells every Player and
 * PlayerWithSuperPowers mover its gravity state, turns every Brocken upside down or back and
 * switches the animation.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {


    public Animator anim;
    /// <summary>
    /// Holds the last object that flipped gravity; that object can't flip it again until it leaves,
    /// so one touch gives one flip.
    /// </summary>
    private GameObject lastHitObj;
    /// <summary>
    /// normal is kept per Magnet, while Physics.gravity is shared by the whole scene.
    /// </summary>
    private bool normal = true;
    void OnTriggerEnter(Collider other) {
        if ((other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "Brocken") && lastHitObj != other.gameObject)
        { 
            lastHitObj = other.gameObject;
            // Because the flip is a negation, two flips restore the original gravity.
            Physics.gravity *= -1;
            GetComponent<AudioSource>().Play();           
            if (normal)
            {
                GameObject[] go = GameObject.FindGameObjectsWithTag("Player");
                foreach(GameObject go1 in go)
                {
                    // Every Player-tagged object must have a PlayerMove component.
                    go1.GetComponent<PlayerMove>().normalGravity = false;
                }
                GameObject[] go2 = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");
                foreach (GameObject go1 in go2)
                {
                    go1.GetComponent<PlayerMove>().normalGravity = false;
                }
                GameObject[] go3 = GameObject.FindGameObjectsWithTag("Brocken");
                foreach (GameObject go1 in go3)
                {
                    // Brocken blocks are rolled 180 degrees about z; the other branch sets them
                    // back to 0.
                    go1.transform.eulerAngles = new Vector3(0f, 0f, 180f);
                }
                anim.SetInteger("Anim", 1);
                normal = false;
            }
            else
            {
                GameObject[] go = GameObject.FindGameObjectsWithTag("Player");
                foreach (GameObject go1 in go)
                {
                    go1.GetComponent<PlayerMove>().normalGravity = true;
                }
                GameObject[] go2 = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");
                foreach (GameObject go1 in go2)
                {
                    go1.GetComponent<PlayerMove>().normalGravity = true;
                }
                GameObject[] go3 = GameObject.FindGameObjectsWithTag("Brocken");
                foreach (GameObject go1 in go3)
                {
                    go1.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                }

                anim.SetInteger("Anim", 0);
                normal = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.gameObject == lastHitObj)
        {
            lastHitObj = null;
        }
    }


}
