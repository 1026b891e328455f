/*
 * Kills any player or super-powered player that enters this trigger and leaves deadbody at its
 * position and rotation.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour {

    public GameObject deadbody;




    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers")
        {
            Instantiate(deadbody, other.gameObject.transform.position, other.gameObject.transform.rotation);
            Destroy(other.gameObject);
        }
     
    }
}
