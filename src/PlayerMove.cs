/*
 * Drives one playable character: each frame it reads keyboard, mouse and controller input to move,
 * jump, shoot and wrap around the screen edges, and trigger callbacks decide whether jumping and
 * sideways movement are allowed. Start prepares the camera effect, global gravity and the
 * rigidbody. Update reads flags such as canJump, BigAllowToJump, cantMoveLeft and cantMoveRight,
 * which the trigger callbacks and two short coroutines set. SwitchStatus turns input handling on
 * or off through CanBePlayed and shows or hides the sleeping object. Some triggers replace the
 * character with another prefab, copy selected fields onto it and then destroy this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class PlayerMove : MonoBehaviour
{
	/// <summary>
	/// Gates the whole input block in Update and the SuperPlayer and SuperFocus swaps. SwitchStatus
	/// flips it, and a right-click that activates the sphere clears it.
	/// </summary>
	public bool CanBePlayed = true;
	/// <summary>
	/// Movement in units per second along X, or along Z in four-direction mode. It starts at 0, so
	/// the character stays still until a value is set in the Inspector.
	/// </summary>
	public float MoveSpeed = 0f;
	private 	float clickXPos = 0f;
	
	private float PlayerXPos;
	
	private Rigidbody rb;

	public Animator animator;
	public GameObject deadPlayer;
	/// <summary>
	/// Cleared when a jump starts. Set back to true by OnTriggerEnter on ground-like tags, or by
	/// leaving a DontJump2 or DontJump3 trigger.
	/// </summary>
	public bool canJump = true;
	public AudioClip[] runningClipsNormal;

	public AudioSource audioRun;
	public AudioSource audioJump;
	public AudioSource audioFeder;
	
	/// <summary>
	/// False while inside a DontJump trigger; jumping needs this and canJump both true.
	/// </summary>
	public bool BigAllowToJump = true;
	/// <summary>
	/// Chooses the jump force: +840 along transform.up when true, -390 when false.
	/// </summary>
	public bool normalGravity = true;

	public GameObject sleeping;

	public bool are3 = false;
	/// <summary>
	/// With are3 set, SwitchStatus cycles this through 0, 1 and 2, and the character is playable
	/// only at 0.
	/// </summary>
	public int ReihenfolgeBei3 = 0;

	/// <summary>
	/// True after moving along X or going idle, false after moving along Z. OnTriggerStay uses it
	/// to pick which position axis to freeze on bodies the character pushes.
	/// </summary>
	public bool movingNormal = true;

	Animator CamAnim;

	public GameObject SuperPlayer;
	public GameObject SuperFocus;
	public bool isSuperDude = false;
	public GameObject superSphere;
	public GameObject superSphere2;
	Vector3 oldclick;
	public bool isExtraGamemode = false;
	public bool hasFocus = false;
	/// <summary>
	/// Enables W/S movement along Z and stops W from counting as a jump key.
	/// </summary>
	public bool canMove4Directions = false;
	public GameObject DirectionGuy;
	public LayerMask mask;

	public bool dontUsePortal = false;
	public GameObject portalEffect;
	public bool canShoot = false;
	public GameObject bulletToShoot;

	/// <summary>
	/// Blocks a second jump until jumpBugFixer reopens it 0.3 s after the jump.
	/// </summary>
	private bool jumpAgain = true;

	public bool cantMoveLeft = false;
	public bool cantMoveRight = false;

	/// <summary>
	/// Swaps left and right movement and the matching facing direction.
	/// </summary>
	public bool inverseControlls = false;

	/// <summary>
	/// Returns the animator's Jump parameter to 0 after 0.3 s, ending the -1 state that the jump
	/// set.
	/// </summary>
	IEnumerator waitAndChange()
	{
		yield return new WaitForSeconds(0.3f);
		animator.SetInteger("Jump",0);
	}

	/// <summary>
	/// 0.3 s after a jump, clears canJump again and allows the next jump. Any landing trigger that
	/// fired in that window is overridden, so a new OnTriggerEnter on a ground-like tag is needed
	/// before the next jump.
	/// </summary>
	IEnumerator jumpBugFixer()
	{
		yield return new WaitForSeconds(0.3f);
		canJump = false;
		jumpAgain = true;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Only objects tagged neither PlayerToKill nor Untagged get a preset jump clip.
		// Random.Range with ints leaves out the upper bound, so the index runs from 0 to Length-1
		// and the array needs at least one clip.
		if(gameObject.tag != "PlayerToKill" && gameObject.tag != "Untagged")
		{
			audioJump.clip = runningClipsNormal[UnityEngine.Random.Range(0,runningClipsNormal.Length)];
		}

        // Assumes the main camera carries a Fisheye and an Animator; both strengths are set to
        // 0.8.
        Camera.main.gameObject.GetComponent<Fisheye>().enabled = true;		
		Camera.main.GetComponent<Fisheye>().strengthX = 0.8f;
		Camera.main.GetComponent<Fisheye>().strengthY = 0.8f;
		
		CamAnim = Camera.main.GetComponent<Animator>();
		
		// Physics.gravity is shared by the whole scene, so it is reset to a plain downward value
		// each time a character starts.
		Physics.gravity = new Vector3(0, -9.81f, 0);
		rb = GetComponent<Rigidbody>();

		if(!CanBePlayed)
		{
			sleeping.SetActive(true);
		}

        // A super character outside the extra game mode notifies the canvas, gets an upward push
        // of 720 and starts its running sound.
        if (isSuperDude && !isExtraGamemode)
        {

            GameObject.FindGameObjectWithTag("Canvas").GetComponent<CanvasScriptMine>().SwitchplayerStatusCanChange();
            rb.AddForce(transform.up * 720f);

            if (!audioRun.isPlaying)
            {

                audioRun.clip = runningClipsNormal[UnityEngine.Random.Range(0, runningClipsNormal.Length)];
                audioRun.Play();
            }
            
            

        }
		
		// Not exclusive with the block above: with isSuperDude and hasFocus both true and
		// isExtraGamemode false, the canvas call and the 720 push happen twice.
		if(hasFocus)
		{
			GameObject.FindGameObjectWithTag("Canvas").GetComponent<CanvasScriptMine>().SwitchplayerStatusCanChange();
            rb.AddForce(transform.up * 720f);

            if (!audioRun.isPlaying)
            {

                audioRun.clip = runningClipsNormal[UnityEngine.Random.Range(0, runningClipsNormal.Length)];
                audioRun.Play();
            }
		}
	}	
    
    void Update()
    {

        // F10 stores Cheater=1 in PlayerPrefs and loads the next build index, except in the five
        // named scenes.
        if (Input.GetKeyDown(KeyCode.F10))
        {
            if (Application.loadedLevelName != "NewGameIntroScene" && Application.loadedLevelName != "LevelBuilderTest" && Application.loadedLevelName != "PublishLevelRoomA" && Application.loadedLevelName != "PublishLevelRoomB" && Application.loadedLevelName != "PublishLevelRoomC")
            {
                PlayerPrefs.SetInt("Cheater", 1);
                Application.LoadLevel(Application.loadedLevel + 1);
            }
            
        }

	
		if(isSuperDude)
		{	
			if(!hasFocus)
			{
				// While the sphere is inactive it grows 0.5*1.5 = 0.75 per second on each axis
				// until x reaches 15. From a scale of 0 that takes 20 s.
				if(superSphere.transform.localScale.x < 15f && !superSphere.activeInHierarchy)
				{
					superSphere.transform.localScale += new Vector3(0.5f,0.5f,0.5f) * 1.5f*Time.deltaTime;
					
					if(isExtraGamemode)
					{
						superSphere2.transform.localScale += new Vector3(0.5f,0.5f,0.5f) * 1.5f*Time.deltaTime;
					}
				}
			}
			
			if(hasFocus)
			{	
				// With focus the limit is 25 and the rate 0.7 per second, and superSphere2 grows
				// too, so it must be assigned.
				if(superSphere.transform.localScale.x < 25f)
				{

					if(!superSphere.activeInHierarchy)
					{
						superSphere.transform.localScale += new Vector3(0.5f,0.5f,0.5f) * 1.4f*Time.deltaTime;
						superSphere2.transform.localScale += new Vector3(0.5f,0.5f,0.5f) * 1.4f*Time.deltaTime;
					}
				}
			}
		}

		// Input is handled only while playable and while the pointer is not over a UI element.
		// EventSystem.current must exist in the scene.
		if(CanBePlayed && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
		{
            if (canShoot)
            {

                // Q has priority over E. A bullet is spawned only on the frame the key goes down,
                // while holding the key keeps turning the character toward the shot side.
                if (Input.GetKey("q") || Input.GetButton("ShootControllerLeft"))
                {
                    if (Input.GetKeyDown("q") || Input.GetButtonDown("ShootControllerLeft"))
                    {
                        GameObject temp = Instantiate(bulletToShoot, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
                        // Tells the bullet's ChangeTagAfter which side it was fired to (0 for Q, 1
                        // for E) and which object fired it.
                        temp.GetComponent<ChangeTagAfter>().direction = 0;
                        temp.GetComponent<ChangeTagAfter>().whoShotIt = gameObject;

                    }
                    // Slerp by 7*deltaTime covers only part of the remaining angle each frame, so
                    // the turn eases in over several frames.
                    gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 180, 0), 7f * Time.deltaTime);
                }
                else if (Input.GetKey("e") || Input.GetButton("ShootControllerRight"))
                {
                    if (Input.GetKeyDown("e") || Input.GetButtonDown("ShootControllerRight"))
                    {
                        GameObject temp = Instantiate(bulletToShoot, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
                        temp.GetComponent<ChangeTagAfter>().direction = 1;
                        temp.GetComponent<ChangeTagAfter>().whoShotIt = gameObject;

                    }
                    gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 7f * Time.deltaTime);
                }

            }
			if(!hasFocus)
			{
				// Wraps the character to the opposite edge at x = ±8 (±14 with focus).
				// localPosition is set from world coordinates, and the two agree only when the
				// object has no parent.
				if(transform.position.x < -8f && !dontUsePortal)
				{
					
					Instantiate(portalEffect,transform.position, transform.rotation);

					transform.localPosition = new Vector3(8f,transform.position.y,transform.position.z);
				}
				else if(transform.position.x > 8f && !dontUsePortal)
				{
					Instantiate(portalEffect,transform.position, transform.rotation);
					transform.localPosition = new Vector3(-8f,transform.position.y,transform.position.z);
				}
				
				// Caps upward speed every frame at 6 (5.8 with focus), which limits how high a
				// jump goes.
				if(rb.velocity.y > 6f)
				{
					rb.velocity = new Vector3(rb.velocity.x,6f,rb.velocity.z);
				}
			
			}
			else
			{
				if(transform.position.x < -14f)
				{
					transform.localPosition = new Vector3(14f,transform.position.y,transform.position.z);
				}
				else if(transform.position.x > 14f)
				{
					transform.localPosition = new Vector3(-14f,transform.position.y,transform.position.z);
				}
				
				if(rb.velocity.y > 5.8f)
				{
					rb.velocity = new Vector3(rb.velocity.x,5.8f,rb.velocity.z);
				}
			}
			
			// Space, Up and W react on key-down, but JumpController uses GetButton. Holding that
			// button therefore jumps again as soon as canJump, BigAllowToJump and jumpAgain are
			// all true.
			if(((Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButton("JumpController")) || (Input.GetKeyDown("w") && !canMove4Directions)) )				
			{
				if(canJump && BigAllowToJump && jumpAgain)
				{
					// Clearing canJump and jumpAgain here, and starting the coroutines below,
					// stops the same press from jumping on later frames.
					audioRun.Stop();
					animator.SetInteger("Jump",-1);

					canJump = false;
					jumpAgain = false;

					audioJump.pitch = UnityEngine.Random.Range(0.9f,1.1f);

					audioJump.clip = runningClipsNormal[UnityEngine.Random.Range(0,runningClipsNormal.Length)];
					audioJump.Play();


					// The jump total lives in PlayerPrefs. The achievement checks compare with ==,
					// so a threshold reached while SteamManager is not initialized is not granted
					// by later jumps.
					int nrOfJumps = PlayerPrefs.GetInt("NrOfJumps") + 1;

					PlayerPrefs.SetInt("NrOfJumps", nrOfJumps);

					if(SteamManager.Initialized)
                    {
					   if(nrOfJumps == 75)
					   {

						   UnityEngine.Debug.Log("NrOfJumps AchievementUnlocked");
						   Steamworks.SteamUserStats.SetAchievement ("Jump75");
						   Steamworks.SteamUserStats.StoreStats();
					   }
					   else if(nrOfJumps == 200)
					   {

						   UnityEngine.Debug.Log("NrOfJumps AchievementUnlocked");
						   Steamworks.SteamUserStats.SetAchievement ("Jump200");
						   Steamworks.SteamUserStats.StoreStats();
					   }
					   else if(nrOfJumps == 300)
					   {

						   UnityEngine.Debug.Log("NrOfJumps AchievementUnlocked");
						   Steamworks.SteamUserStats.SetAchievement ("Jump300");
						   Steamworks.SteamUserStats.StoreStats();
					   }
					   else if(nrOfJumps == 1000)
					   {

						   UnityEngine.Debug.Log("NrOfJumps AchievementUnlocked");
						   Steamworks.SteamUserStats.SetAchievement ("Jump1000");
						   Steamworks.SteamUserStats.StoreStats();
					   }
					   else if(nrOfJumps == 1500)
					   {

						   UnityEngine.Debug.Log("NrOfJumps AchievementUnlocked");
						   Steamworks.SteamUserStats.SetAchievement ("Jump1500");
						   Steamworks.SteamUserStats.StoreStats();
					   }
					   else if(nrOfJumps == 2000)
					   {

						   UnityEngine.Debug.Log("NrOfJumps AchievementUnlocked");
						   Steamworks.SteamUserStats.SetAchievement ("Jump2000");
						   Steamworks.SteamUserStats.StoreStats();
					   }
					   else if(nrOfJumps == 3000)
					   {


						   UnityEngine.Debug.Log("NrOfJumps AchievementUnlocked");
						   Steamworks.SteamUserStats.SetAchievement ("Jump3000");
						   Steamworks.SteamUserStats.StoreStats();
					   }
                    }
					

					
					if(normalGravity)
					{
                    	rb.AddForce(transform.up * 840f);
					}
					else
					{

                    	rb.AddForce(transform.up * -390f);
					}
					// waitAndChange restores the animation and jumpBugFixer reopens jumping; both
					// fire 0.3 s from now.
					StartCoroutine(waitAndChange());
					StartCoroutine(jumpBugFixer());
				}
			}
			
			// Right-click activates the sphere, which also stops its growth because growth needs
			// it inactive. It ends input for this character, and in the extra game mode it hides
			// the second sphere.
			if(Input.GetMouseButtonDown(1) && isSuperDude)
			{
                if (superSphere != null)
                {
                    superSphere.SetActive(true);
                    CanBePlayed = false;
                    if (isExtraGamemode)
                    {
                        superSphere2.SetActive(false);
                    }
                }
			}

			// Moving right requires that A is not held, so holding A and D together moves neither
			// way. The 0.4 axis threshold acts as a controller dead zone.
			if((Input.GetKey(KeyCode.RightArrow) || Input.GetKey("d") || Input.GetAxis("LeftRightController") > 0.4f) && !Input.GetKey("a") && !cantMoveRight)
			{
                    if (!inverseControlls)
                    {
                        transform.position += new Vector3(1, 0, 0) * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 7f * Time.deltaTime);

						movingNormal = true;
                        CamAnim.SetInteger("Anim", 1);

						// The running sound restarts only when on the ground and not already
						// playing, with a new random clip each time.
						if(!audioRun.isPlaying && canJump)
						{

							audioRun.clip = runningClipsNormal[UnityEngine.Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}
                    }
                    else
                    {
                        transform.position += new Vector3(-1, 0, 0) * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 180, 0), 7f * Time.deltaTime);

						movingNormal = true;
                        CamAnim.SetInteger("Anim", 1);

						if(!audioRun.isPlaying && canJump)
						{

							audioRun.clip = runningClipsNormal[UnityEngine.Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}
                    }

                }
			else if((Input.GetKey(KeyCode.LeftArrow) || Input.GetKey("a") || Input.GetAxis("LeftRightController") < -0.4f) && !Input.GetKey("d") && !cantMoveLeft)
				
			{
                    if (!inverseControlls)
                    {
                        transform.position += new Vector3(-1, 0, 0) * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 180, 0), 7f * Time.deltaTime);
                        movingNormal = true;
                        CamAnim.SetInteger("Anim", 1);

						if(!audioRun.isPlaying && canJump)
						{

							audioRun.clip = runningClipsNormal[UnityEngine.Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}
					}
                    else
                    {

                        transform.position += new Vector3(1, 0, 0) * Time.deltaTime * MoveSpeed;
                        animator.SetInteger("Anim", 1);
                        gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), 7f * Time.deltaTime);
                        movingNormal = true;
                        CamAnim.SetInteger("Anim", 1);

						if(!audioRun.isPlaying && canJump)
						{
							audioRun.clip = runningClipsNormal[UnityEngine.Random.Range(0,runningClipsNormal.Length)];
							audioRun.Play();
						}
					}
			}

			else if(canMove4Directions && !(Input.GetKey("s") && Input.GetKey("w")) && (Input.GetKey("s") || Input.GetKey("w")) )
			{
				if(!Input.GetKey("s") && Input.GetKey("w"))
				{
					transform.position += new Vector3(0, 0, 1) * Time.deltaTime * MoveSpeed;
					animator.SetInteger("Anim",1);
					gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,-90,0) ,15f*Time.deltaTime);
					movingNormal = false;
					CamAnim.SetInteger("Anim",1);

					if(!audioRun.isPlaying && canJump)
					{

						audioRun.clip = runningClipsNormal[UnityEngine.Random.Range(0,runningClipsNormal.Length)];
						audioRun.Play();
					}
				}
				else if(Input.GetKey("s") && !Input.GetKey("w"))
				{
					transform.position += new Vector3(0, 0, -1) * Time.deltaTime * MoveSpeed;
					animator.SetInteger("Anim",1);
					gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,90,0) ,7f*Time.deltaTime);
					movingNormal = false;
					CamAnim.SetInteger("Anim",1);

					if(!audioRun.isPlaying && canJump)
					{

						audioRun.clip = runningClipsNormal[UnityEngine.Random.Range(0,runningClipsNormal.Length)];
						audioRun.Play();
					}
				}

				
			}
			else
			{
				// Reached when no movement branch ran, for example when a direction is blocked. A
				// WASD key-down sets Anim to 2 for that frame, otherwise the character idles with
				// Anim 0.
				if(Input.GetKeyDown("w") || Input.GetKeyDown("s") || Input.GetKeyDown("a") || Input.GetKeyDown("d"))
				{

					animator.SetInteger("Anim",2);
					gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,90,0) ,7f*Time.deltaTime);
					movingNormal = false;
					CamAnim.SetInteger("Anim",2);

				}
				else
				{
					animator.SetInteger("Anim",0);
					gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,90,0) ,7f*Time.deltaTime);
					movingNormal = false;
					
					
					// The camera animation is reset to idle only when the loaded scene has build
					// index 0.
					if(Application.loadedLevel < 1)
					{
						CamAnim.SetInteger("Anim",0);
						
					}
				}
			}
		}
        else if ((!(Input.GetKey("q") || Input.GetButton("ShootControllerLeft"))) && (!(Input.GetButton("ShootControllerRight") || Input.GetKey("e"))))
		{
			animator.SetInteger("Anim",0);
			gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,0,0) ,7f*Time.deltaTime);
			movingNormal = true;
		}

	}
	
	public void SuperPower()
	{
		superSphere.SetActive(true);
	}
	
	
	/// <summary>
	/// Each call applies one partial Slerp step. Without are3 it toggles between awake and asleep.
	/// With are3 it advances ReihenfolgeBei3, so starting from 0 the calls give 1 (asleep), 2
	/// (asleep), then 0 (awake).
	/// </summary>
	public void SwitchStatus()
	{
		if(!are3)
		{
			if(CanBePlayed)
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,90,0) ,7f*Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive(true);
				CanBePlayed = false;
			}
			else
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,90,0) ,7f*Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive(false);
				CanBePlayed = true;
			}
		}
		else
		{
			ReihenfolgeBei3 ++;
			if(ReihenfolgeBei3 > 2)
			{
				ReihenfolgeBei3 = 0;
			}
			
			if(ReihenfolgeBei3 == 0)
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,90,0) ,7f*Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive(false);
				CanBePlayed = true;
			}
			else
			{
				animator.SetInteger("Anim",0);
				gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,90,0) ,7f*Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive(true);
				CanBePlayed = false;
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(CanBePlayed)
		{
			// DontJump2 blocks jumping while DontJump3 does not. A trigger named RIGHT blocks
			// moving left, LEFT blocks moving right, and any other name clears both blocks.
			if(other.tag == "DontJump2" || other.tag == "DontJump3")
			{

				if(other.tag != "DontJump3")
				{
					canJump = false;
				}

				if(other.name == "RIGHT")
				{
					cantMoveLeft = true;
				}	
				else if(other.name == "LEFT")
				{
					cantMoveRight = true;
				}	
				else
				{
					cantMoveLeft = cantMoveRight = false;
				}
			}
			
			if(other.gameObject.layer != 8)
			{
				// Pushable objects with these tags, outside layers 8 and 15, get all rotation
				// frozen plus one position axis. Z is frozen while moving along X; X is frozen in
				// four-direction mode while moving along Z.
				if((other.gameObject.tag == "Brocken" || other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "UpPicker"))
				{

					if(other.gameObject.layer != 15)	
					{
						if(canMove4Directions && other.gameObject.GetComponent<Rigidbody>())
						{
							
							if(other.gameObject.tag == "UpPicker")
							{
								if(movingNormal)
								{
									other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
								}	
								else
								{
									other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
								}	
							}

							if(movingNormal)
							{

								
								other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ;
							}
							else
							{
								other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionX;
							}
						}	
						else if(other.gameObject.GetComponent<Rigidbody>())
						{
							other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ;
							
						}
					}
				}
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Nothing here runs while superSphere is active; a null superSphere counts as inactive.
		if(superSphere == null || !superSphere.activeInHierarchy)
		{
			if(other.gameObject.tag == "Feder" && !audioFeder.isPlaying && other.gameObject.layer != 16)
			{
				audioFeder.pitch = UnityEngine.Random.Range(0.9f,1.2f);
				audioFeder.Play();
			}

            if (other.gameObject.tag == "4Directions" && !canMove4Directions)
            {
                canMove4Directions = true;
                // Destroy takes effect at the end of the frame, so the tag checks below still run
                // on this call after the replacement is spawned.
                Destroy(other.gameObject.transform.root.gameObject);

                GameObject temp = Instantiate(DirectionGuy, gameObject.transform.position, gameObject.transform.rotation);
                // The four-direction replacement keeps only the playable state.
                temp.GetComponent<PlayerMove>().CanBePlayed = CanBePlayed;

                Camera.main.gameObject.transform.root.gameObject.GetComponent<ChangeCamAngle>().justChangeCamAngleTo4Dic();
                Destroy(gameObject);
            }
            if (other.gameObject.tag == "SuperPlayer" && CanBePlayed)
            {
                Destroy(other.gameObject);
                GameObject temp = Instantiate(SuperPlayer, gameObject.transform.position, gameObject.transform.rotation);
                // The super replacement carries over the three-way cycle position and the portal
                // setting; the SuperFocus replacement below copies nothing.
                temp.GetComponent<PlayerMove>().are3 = are3;
                temp.GetComponent<PlayerMove>().ReihenfolgeBei3 = ReihenfolgeBei3;
                temp.GetComponent<PlayerMove>().dontUsePortal = dontUsePortal;
                Destroy(gameObject);
            }

            if (other.gameObject.tag == "SuperFocus" && CanBePlayed)
            {
                Destroy(other.gameObject);
                Instantiate(SuperFocus, gameObject.transform.position, gameObject.transform.rotation);
                Destroy(gameObject);
            }

            if (other.gameObject.tag == "DontJump")
            {

                BigAllowToJump = false;

                GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0f, GetComponent<Rigidbody>().velocity.z);

            }

            if (other.gameObject.tag == "Spikes")
            {

                Instantiate(deadPlayer, transform.position, transform.rotation);
                Destroy(gameObject);
            }

            // Touching any of these surfaces re-enables jumping and plays the landing sound, but
            // only if jumping was disabled.
            if (other.gameObject.tag == "Button" || other.gameObject.tag == "BlueLaserMesh" || other.gameObject.tag == "Ground" || other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "PlayerToKill"
                || other.gameObject.tag == "Feder" || other.gameObject.tag == "UpPicker")
            {
                if (!canJump)
                {
                    canJump = true;
                    audioJump.pitch = UnityEngine.Random.Range(0.9f, 1.1f);

                    audioJump.clip = runningClipsNormal[UnityEngine.Random.Range(0, runningClipsNormal.Length)];
                    audioJump.Play();
                }
            }

            if (other.gameObject.tag == "Finish")
            {
                // Finish reloads the current scene by build index.
                Application.LoadLevel(Application.loadedLevel);
            }



		}
	}

	void OnTriggerExit(Collider other)
	{	
		// Exit handling runs even while the sphere is active, unlike OnTriggerEnter.
		if(other.gameObject.tag == "DontJump")
		{

			BigAllowToJump = true;
		}

		if(other.gameObject.tag == "DontJump2" || other.gameObject.tag == "DontJump3")
		{

			// Leaving either trigger sets canJump true, even for DontJump3, which never cleared
			// it.
			canJump = true;
			cantMoveLeft = cantMoveRight = false;

		}

		if(other.gameObject.tag == "Feder" && !audioFeder.isPlaying && other.gameObject.layer != 16)
		{
			audioFeder.pitch = UnityEngine.Random.Range(0.9f,1.2f);
			audioFeder.Play();
		}

	}
}
