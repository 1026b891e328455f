/*
 * Runs a trigger-zone button whose inspector flags choose its kind: plain buttons show, hide or
 * animate up to four linked objects while something stands on them and undo it on exit, yellow
 * buttons signal the canvas, bombs start a timed explosion, flying buttons swap the player for a
 * prefab, and laser buttons push LaserScript1 targets. Enter, stay and exit callbacks share the
 * playAudio flag so the click plays once per press, not every physics step. Pick-up buttons and
 * bombs hand their delayed work to coroutines.
 */
using UnityEngine;
using System.Collections;

public class Button2 : MonoBehaviour
{
	/// <summary>
	/// Cleared after the first click in OnTriggerStay and set again on exit and by the enter
	/// handlers, so a press held over many physics steps plays its sound once.
	/// </summary>
	public bool playAudio = true;
	public Animator anim;
	/// <summary>
	/// The toggle and animation branches skip empty target slots, but the bomb needs otherObject
	/// and otherObject3 set and the flying button needs otherObject.
	/// </summary>
	public GameObject otherObject;
	public GameObject otherObject1;
	public GameObject otherObject2;
	public GameObject otherObject3;
	public bool isLaserButton;
	public bool movingLeft;
	public bool movingRight;
	public bool movingUp;
	public bool movingDown;
	public bool Animated;
	public bool InverseAnimated;
	/// <summary>
	/// With Animated off, true shows the targets while pressed and hides them on release; false
	/// reverses that.
	/// </summary>
	public bool appear = true;
	public bool isPickUpButton;
	/// <summary>
	/// Keeps a pick-up press from starting a second waitAndChange until the running one has
	/// finished its wait and swap.
	/// </summary>
	bool canPickUpChange=true;
	public GameObject playerObj;
	public GameObject pickUpObjects;
	/// <summary>
	/// Marks that one spawned player already got CanBePlayed, so only the first spawn of a swap is
	/// playable.
	/// </summary>
	bool spawnedFirst;
	public bool isBomb;
	public bool isYellowButton;
	/// <summary>
	/// Set true in Start and cleared on the first qualifying contact, and nothing sets it back, so
	/// this bomb fires once.
	/// </summary>
	bool bombisActivated;
	public bool flyingButton;
	public bool noPortals;
	/// <summary>
	/// A Player only counts when its PlayerMove.inverseControlls equals this value; the other
	/// accepted tags skip that test.
	/// </summary>
	public bool forInverse;

	void Start()
	{
		bombisActivated=true;
		// Inverse-animated targets start in state 1, the state a release returns them to, so a
		// press, which sets 0, plays the reverse animation.
		if (InverseAnimated) {
			if (otherObject != null)
				otherObject.GetComponent<Animator>().SetInteger ("Anim", 1);
			if (otherObject1 != null)
				otherObject1.GetComponent<Animator>().SetInteger ("Anim", 1);
			if (otherObject2 != null)
				otherObject2.GetComponent<Animator>().SetInteger ("Anim", 1);
			if (otherObject3 != null)
				otherObject3.GetComponent<Animator>().SetInteger ("Anim", 1);
		}
	}
	void OnTriggerEnter(Collider collider)
	{
		if (isYellowButton) {
			if ((collider.gameObject.tag == "Player"&&collider.gameObject.GetComponent<PlayerMove>().inverseControlls==forInverse) || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.tag == "Brocken" || collider.gameObject.tag == "DynamicParticle" || collider.gameObject.tag == "Feder"||collider.gameObject.tag=="PlayerToKill"||collider.gameObject.tag=="UpPicker") {
				// Tells the canvas to switch players, then clicks and shows the button as released
				// with Anim 0.
				GameObject.FindGameObjectWithTag ("Canvas").GetComponent<CanvasScriptMine> ().ChangeSwitchPlayer = true;
				playAudio = true;
				GetComponent<AudioSource> ().Play ();
				anim.SetInteger ("Anim", 0);
				
			}
		}
		if (flyingButton) {
			if ((collider.gameObject.tag == "Player"&&collider.gameObject.GetComponent<PlayerMove>().inverseControlls==forInverse) || collider.gameObject.tag == "PlayerWithSuperPowers") {
				// Spawns otherObject half a unit below the button, facing the way the entering
				// player faced, then removes both the player and this button; the clone is
				// activated so it runs even when otherObject is kept inactive.
				GameObject temp=Instantiate (otherObject,new Vector3(transform.position.x,transform.position.y-0.5f,transform.position.z),collider.gameObject.transform.rotation);
				Destroy (collider.gameObject);
				temp.SetActive(true);
				playAudio = true;
				GetComponent<AudioSource> ().Play ();
				anim.SetInteger ("Anim", 0);
				Destroy (gameObject);
			}
		}
		if (isBomb) {
			if ((collider.gameObject.tag == "Player"&&collider.gameObject.GetComponent<PlayerMove>().inverseControlls==forInverse) || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.tag == "Brocken" || collider.gameObject.tag == "DynamicParticle" || collider.gameObject.tag == "Feder"||collider.gameObject.tag=="PlayerToKill"||collider.gameObject.tag=="UpPicker") {
				// The flag is cleared before the coroutine starts so further contacts during the
				// wait cannot start a second explosion.
				if(bombisActivated){
					bombisActivated=false;
					otherObject.GetComponent<AudioSource> ().Play ();
					StartCoroutine (waitAndExplode ());
				}
				
			}
		}
		// A PlayerDead object resets the button as a release would: Anim 0 and targets set by the
		// same appear, Animated and InverseAnimated table as OnTriggerExit.
		if (collider.gameObject.tag == "PlayerDead") {
			playAudio = true;
			anim.SetInteger ("Anim", 0);
			if (appear == false&&!Animated) {
				if (otherObject != null)
					otherObject.SetActive (true);
				if (otherObject1 != null)
					otherObject1.SetActive (true);
				if (otherObject2 != null)
					otherObject2.SetActive (true);
				if (otherObject3 != null)
					otherObject3.SetActive (true);
			} else if(!Animated){
				if (otherObject != null)
					otherObject.SetActive (false);
				if (otherObject1 != null)
					otherObject1.SetActive (false);
				if (otherObject2 != null)
					otherObject2.SetActive (false);
				if (otherObject3 != null)
					otherObject3.SetActive (false);
			}
			else if(!InverseAnimated){
				if (otherObject != null)
					otherObject.GetComponent<Animator> ().SetInteger ("Anim", 0);
					if (otherObject1 != null)
						otherObject1.GetComponent<Animator> ().SetInteger ("Anim", 0);
						if (otherObject2 != null)
							otherObject2.GetComponent<Animator> ().SetInteger ("Anim", 0);
							if (otherObject3 != null)
								otherObject3.GetComponent<Animator> ().SetInteger ("Anim", 0);
			}
			else {
				if (otherObject != null)
					otherObject.GetComponent<Animator> ().SetInteger ("Anim", 1);
				if (otherObject1 != null)
					otherObject1.GetComponent<Animator> ().SetInteger ("Anim", 1);
				if (otherObject2 != null)
					otherObject2.GetComponent<Animator> ().SetInteger ("Anim", 1);
				if (otherObject3 != null)
					otherObject3.GetComponent<Animator> ().SetInteger ("Anim", 1);
			}
			GetComponent<AudioSource> ().Play ();
		}
	}
	void OnTriggerStay(Collider collider)
	{
		// Plain buttons only; laser, yellow and bomb buttons take the else branch. Tags are read
		// from the collider's root object, so a child collider of a player or crate still counts,
		// while PlayerWithSuperPowers is read from the collider itself.
		if (!isLaserButton&&!isYellowButton&&!isBomb) {
			if ((collider.gameObject.transform.root.gameObject.tag == "Player"&&collider.gameObject.transform.root.GetComponent<PlayerMove>().inverseControlls==forInverse) || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.transform.root.gameObject.tag == "Brocken" || collider.gameObject.transform.root.gameObject.tag == "DynamicParticle" || collider.gameObject.transform.root.gameObject.tag == "Feder"||collider.gameObject.transform.root.gameObject.tag == "PlayerToKill"||collider.gameObject.transform.root.gameObject.tag=="UpPicker") {
				anim.SetInteger ("Anim", 1);
				// A pick-up press turns every UpPicker to Anim 1 at once and schedules the swap in
				// waitAndChange.
				if (isPickUpButton) {
					if(canPickUpChange){
						GameObject[] tempLBrocken = GameObject.FindGameObjectsWithTag("UpPicker");
						foreach(GameObject brock in tempLBrocken)
						{
							brock.GetComponent<Animator>().SetInteger("Anim",1);
						}
						canPickUpChange=false;
						StartCoroutine(waitAndChange());
					}
				}
				// Press side of the target table. Example: appear true with Animated false shows
				// the targets now and OnTriggerExit hides them; Animated true with InverseAnimated
				// false sets targets to Anim 1 now and 0 on exit, and InverseAnimated swaps those
				// two numbers.
				if (appear == true && !Animated) {
					if (otherObject != null)
						otherObject.SetActive (true);
					if (otherObject1 != null)
						otherObject1.SetActive (true);
					if (otherObject2 != null)
						otherObject2.SetActive (true);
					if (otherObject3 != null)
						otherObject3.SetActive (true);
				} else if (!Animated){
					if (otherObject != null)
						otherObject.SetActive (false);
					if (otherObject1 != null)
						otherObject1.SetActive (false);
					if (otherObject2 != null)
						otherObject2.SetActive (false);
					if (otherObject3 != null)
						otherObject3.SetActive (false);
				}
				else if(InverseAnimated){
					if (otherObject != null)
						otherObject.GetComponent<Animator> ().SetInteger ("Anim", 0);
					if (otherObject1 != null)
						otherObject1.GetComponent<Animator> ().SetInteger ("Anim", 0);
					if (otherObject2 != null)
						otherObject2.GetComponent<Animator> ().SetInteger ("Anim", 0);
					if (otherObject3 != null)
						otherObject3.GetComponent<Animator> ().SetInteger ("Anim", 0);
				}

				else{
					if (otherObject != null)
						otherObject.GetComponent<Animator> ().SetInteger ("Anim", 1);
					if (otherObject1 != null)
						otherObject1.GetComponent<Animator> ().SetInteger ("Anim", 1);
					if (otherObject2 != null)
						otherObject2.GetComponent<Animator> ().SetInteger ("Anim", 1);
					if (otherObject3 != null)
						otherObject3.GetComponent<Animator> ().SetInteger ("Anim", 1);
				}
				// DynamicParticle contacts neither click nor clear playAudio, so a particle
				// resting on the button leaves the next real press audible.
				if(playAudio==true && collider.gameObject.tag!="DynamicParticle"){
					GetComponent<AudioSource> ().Play ();
					playAudio=false;
				}
			}
		} else {
			// Brocken objects only press a laser button through a CapsuleCollider. The move calls
			// repeat on every physics step the contact lasts, and each set moving flag calls its
			// method in turn.
			if (isLaserButton && ((collider.gameObject.transform.root.gameObject.tag == "Player"&&collider.gameObject.transform.root.GetComponent<PlayerMove>().inverseControlls==forInverse) || collider.gameObject.tag == "PlayerWithSuperPowers" || (collider.gameObject.tag == "Brocken" && collider.GetType () == typeof(CapsuleCollider)) || collider.gameObject.tag == "DynamicParticle" || collider.gameObject.tag == "Feder"||collider.gameObject.tag=="PlayerToKill"||collider.gameObject.tag=="UpPicker")) {
				GetComponent<Animator> ().SetInteger ("Anim", 1);
				if(playAudio==true && collider.gameObject.tag!="DynamicParticle"){
					GetComponent<AudioSource> ().Play ();
					playAudio=false;
				}
				if (otherObject != null) {
					if (movingUp == true)
						otherObject.GetComponent<LaserScript1> ().moveUp ();
					if (movingDown == true)
						otherObject.GetComponent<LaserScript1> ().moveDown ();
					if (movingLeft == true)
						otherObject.GetComponent<LaserScript1> ().moveLeft ();
					if (movingRight == true)
						otherObject.GetComponent<LaserScript1> ().moveRight ();
				}
				if (otherObject1 != null) {
					if (movingUp == true)
						otherObject1.GetComponent<LaserScript1> ().moveUp ();
					if (movingDown == true)
						otherObject1.GetComponent<LaserScript1> ().moveDown ();
					if (movingLeft == true)
						otherObject1.GetComponent<LaserScript1> ().moveLeft ();
					if (movingRight == true)
						otherObject1.GetComponent<LaserScript1> ().moveRight ();
				}
				if (otherObject2 != null) {
					if (movingUp == true)
						otherObject2.GetComponent<LaserScript1> ().moveUp ();
					if (movingDown == true)
						otherObject2.GetComponent<LaserScript1> ().moveDown ();
					if (movingLeft == true)
						otherObject2.GetComponent<LaserScript1> ().moveLeft ();
					if (movingRight == true)
						otherObject2.GetComponent<LaserScript1> ().moveRight ();
				}
				if (otherObject3 != null) {
					if (movingUp == true)
						otherObject3.GetComponent<LaserScript1> ().moveUp ();
					if (movingDown == true)
						otherObject3.GetComponent<LaserScript1> ().moveDown ();
					if (movingLeft == true)
						otherObject3.GetComponent<LaserScript1> ().moveLeft ();
					if (movingRight == true)
						otherObject3.GetComponent<LaserScript1> ().moveRight ();
				}
			}else if ((collider.gameObject.transform.root.gameObject.tag == "Player"&&collider.gameObject.transform.root.GetComponent<PlayerMove>().inverseControlls==forInverse) || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.tag == "Brocken" || collider.gameObject.tag == "DynamicParticle" || collider.gameObject.tag == "Feder"||collider.gameObject.tag=="PlayerToKill"||collider.gameObject.tag=="UpPicker") {
				GetComponent<Animator> ().SetInteger ("Anim", 1);
				if(playAudio==true&& collider.gameObject.tag!="DynamicParticle"){
					GetComponent<AudioSource> ().Play ();
					playAudio=false;
				}
			}
		}
	}
	void OnTriggerExit(Collider collider)
	{
		// Every non-yellow button, bombs and laser buttons included, releases here. In the test &&
		// binds tighter than ||, so UpPicker counts on its own and Player only with matching
		// controls.
		if (!isYellowButton) {
			if ((collider.gameObject.tag == "UpPicker" ||collider.gameObject.transform.root.gameObject.tag == "Player"&&collider.gameObject.transform.root.GetComponent<PlayerMove>().inverseControlls==forInverse) || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.tag == "DynamicParticle" || collider.gameObject.transform.root.gameObject.tag == "Brocken" || collider.gameObject.transform.root.gameObject.tag == "Feder" || collider.gameObject.tag == "PlayerToKill") {
				// Re-arms the click for the next press, except for DynamicParticle, which never
				// used it up.
				if (collider.gameObject.tag != "DynamicParticle")
					playAudio = true;
				anim.SetInteger ("Anim", 0);
				if (appear == false && !Animated) {
					if (otherObject != null)
						otherObject.SetActive (true);
					if (otherObject1 != null)
						otherObject1.SetActive (true);
					if (otherObject2 != null)
						otherObject2.SetActive (true);
					if (otherObject3 != null)
						otherObject3.SetActive (true);
				} else if (!Animated){
					if (otherObject != null)
						otherObject.SetActive (false);
					if (otherObject1 != null)
						otherObject1.SetActive (false);
					if (otherObject2 != null)
						otherObject2.SetActive (false);
					if (otherObject3 != null)
						otherObject3.SetActive (false);
				}
				else if(!InverseAnimated){
					if (otherObject != null)
						otherObject.GetComponent<Animator> ().SetInteger ("Anim", 0);
					if (otherObject1 != null)
						otherObject1.GetComponent<Animator> ().SetInteger ("Anim", 0);
					if (otherObject2 != null)
						otherObject2.GetComponent<Animator> ().SetInteger ("Anim", 0);
					if (otherObject3 != null)
						otherObject3.GetComponent<Animator> ().SetInteger ("Anim", 0);
				}
				else {
					if (otherObject != null)
						otherObject.GetComponent<Animator> ().SetInteger ("Anim", 1);
					if (otherObject1 != null)
						otherObject1.GetComponent<Animator> ().SetInteger ("Anim", 1);
					if (otherObject2 != null)
						otherObject2.GetComponent<Animator> ().SetInteger ("Anim", 1);
					if (otherObject3 != null)
						otherObject3.GetComponent<Animator> ().SetInteger ("Anim", 1);
				}

				if(collider.gameObject.tag!="DynamicParticle") GetComponent<AudioSource> ().Play ();
			}
		} else {
			// Yellow buttons just click, re-arm playAudio and show released; a DynamicParticle
			// leaving does nothing.
			if (collider.gameObject.tag == "UpPicker" || collider.gameObject.tag == "Player"&&collider.gameObject.GetComponent<PlayerMove>().inverseControlls==forInverse || collider.gameObject.tag == "PlayerWithSuperPowers" || collider.gameObject.tag == "Brocken" || collider.gameObject.tag == "Feder" || collider.gameObject.tag == "PlayerToKill") {
				GetComponent<AudioSource> ().Play ();
				playAudio = true;
				anim.SetInteger ("Anim", 0);
			}
		}
	}
	/// <summary>
	/// After 3 seconds each Player becomes a pickUpObjects prefab, and each PlayerWithSuperPowers
	/// and UpPicker becomes a playerObj prefab at the same position and rotation. spawnedFirst is
	/// reset first so exactly the first new player gets CanBePlayed true.
	/// </summary>
	IEnumerator waitAndChange()
	{
		spawnedFirst=false;
		yield return new WaitForSeconds (3f);
		GameObject[] tempLPlayer = GameObject.FindGameObjectsWithTag("Player");
		GameObject[] tempLPlayer2 = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");
		GameObject[] tempLBrocken = GameObject.FindGameObjectsWithTag("UpPicker");
		foreach(GameObject player in tempLPlayer)
		{
			// The transform can still be read after Destroy because Unity removes the object only
			// at the end of the frame.
			Transform tMine= player.transform;
			Destroy(player);
			Instantiate(pickUpObjects,tMine.position,tMine.rotation);
		}
		foreach(GameObject player in tempLPlayer2)
		{
			Transform tMine= player.transform;
			Destroy(player);
			GameObject temp= Instantiate(playerObj,tMine.position,tMine.rotation);
			if(spawnedFirst){
				temp.GetComponent<PlayerMove>().CanBePlayed=false;
			}
			else{
				temp.GetComponent<PlayerMove>().CanBePlayed=true;
				spawnedFirst=true;
			}
		}
		foreach(GameObject player in tempLBrocken)
		{
			Transform tMine= player.transform;
			Destroy(player);
			GameObject temp= Instantiate(playerObj,tMine.position,tMine.rotation);
			// Only players spawned from UpPicker objects take this button's noPortals setting.
			temp.GetComponent<PlayerMove>().dontUsePortal=noPortals;
			if(spawnedFirst){
				temp.GetComponent<PlayerMove>().CanBePlayed=false;
			}
			else{
				temp.GetComponent<PlayerMove>().CanBePlayed=true;
				spawnedFirst=true;
			}
		}
		// Re-arms the pick-up button only after the swap, so presses during the wait are ignored.
		canPickUpChange=true;
	}
	/// <summary>
	/// About 3.33 seconds after the bomb is set off, spawns otherObject3 where otherObject stands
	/// and destroys otherObject.
	/// </summary>
	IEnumerator waitAndExplode()
	{
		yield return new WaitForSeconds (3.33333333f);
		Instantiate (otherObject3, otherObject.transform.position, otherObject.transform.rotation);
		Destroy (otherObject);


	}
}
