/*
 * Replaces this object with uslessObj at the same pose when it touches anything tagged Useless.
 */
using UnityEngine;

public class MakeUseless : MonoBehaviour {

    public GameObject uslessObj;

	void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Useless")
        {
            Instantiate(uslessObj, transform.position, transform.rotation);
            Destroy(gameObject);
        }
     
	}
}
