/*
 * Enemy turret that turns toward a player and fires bullets on a random timer. A player can also
 * pick it up, which swaps that player for an armed player prefab. Start finds a target by tag and
 * launches Shoot, which restarts itself after each shot so firing goes on while the object exists.
 * Update retries the tag lookups while there is no target, and otherwise slerps the rotation
 * toward the target. OnTriggerEnter carries four PlayerMove fields over to the new player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShooterScript : MonoBehaviour
{

    Transform target;
    public float rotationSpeed;
    public Transform myTransform;

    public float shootCoolDown = 3f;

    public GameObject spawn;
    public GameObject bullet;

    public bool canBePicked;
    public GameObject newPlayerWithGun;

    /// <summary>
    /// Cleared on the first pickup so a second trigger before the deferred Destroy cannot spawn
    /// another player.
    /// </summary>
    bool canChange = true;

    // Use this for initialization
    void Start()
    {
        var tmp = GameObject.FindGameObjectWithTag("Player");
        if (tmp != null)
        {
            target = tmp.transform;
        }

        var tmp2 = GameObject.FindGameObjectWithTag("PlayerWithSuperPowers");

        if (target == null && tmp2 != null)
        {
            target = tmp2.transform;
        }

        myTransform = transform;
        StartCoroutine(Shoot());
    }

    // Update is called once per frame
    void Update()
    {
        // Unlike Start, this lookup tries the super-powered tag before the plain Player tag.
        if (target == null)
        {

            var tmp2 = GameObject.FindGameObjectWithTag("PlayerWithSuperPowers");

            if (tmp2 != null)
            {
                target = tmp2.transform;
            }
        }

        // A target found by the lookup above is rotated toward in this same frame; one found by
        // the Player lookup below only from the next frame.
        if (target == null)
        {
            var tmp = GameObject.FindGameObjectWithTag("Player");
            if (tmp != null)
            {
                target = tmp.transform;
            }
        } else
        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);

    }

    private void OnTriggerEnter(Collider other)
    {
        if (canBePicked && other.gameObject.GetComponent<PlayerMove>() != null && canChange)
        {
            canChange = false;
            Transform playertransform = other.gameObject.transform;
            var dontusePortalstuff = other.gameObject.GetComponent<PlayerMove>().dontUsePortal;
            var Playstuff = other.gameObject.GetComponent<PlayerMove>().CanBePlayed;
            var Reihenfolgestuff = other.gameObject.GetComponent<PlayerMove>().ReihenfolgeBei3;
            var are3stuff = other.gameObject.GetComponent<PlayerMove>().are3;
            // Destroy is deferred to the end of the frame, so playertransform still gives the old
            // pose for the spawn.
            Destroy(other.gameObject);
            var newPlayer2 = Instantiate(newPlayerWithGun, playertransform.position, playertransform.rotation);
            newPlayer2.GetComponent<PlayerMove>().dontUsePortal = dontusePortalstuff;
            newPlayer2.GetComponent<PlayerMove>().CanBePlayed = Playstuff;
            newPlayer2.GetComponent<PlayerMove>().ReihenfolgeBei3 = Reihenfolgestuff;
            newPlayer2.GetComponent<PlayerMove>().are3 = are3stuff;
            Destroy(gameObject);
        }
    }

    IEnumerator Shoot()
    {
        if (bullet.gameObject != null)
        {
            // Waits a random time between shootCoolDown and twice that before each shot, e.g. 3 to
            // 6 seconds with the default.
            yield return new WaitForSeconds(Random.Range(shootCoolDown, shootCoolDown * 2));
            Instantiate(bullet, spawn.transform.position, spawn.transform.rotation);
            StartCoroutine(Shoot());
        }
    }
}
