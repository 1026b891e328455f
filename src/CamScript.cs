/*
 * Applies camera settings kept in PlayerPrefs: a persisted 180-degree flip through the InvertCam
 * component, the orthographic zoom, and which image effects run. F8 toggles the flip and the
 * scroll wheel zooms, saving the zoom for later levels.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CamScript : MonoBehaviour {
	public bool extendedView;
	public GameObject toDeactivate;
	/// <summary>
	/// Toggles the stored flip between -1 and 1. Flipping on adds or updates InvertCam in place;
	/// flipping off reloads the level so Awake runs without adding InvertCam.
	/// </summary>
	public void FlipCameraBy180()
	{
		// save whether camera was flipped
		if (PlayerPrefs.GetInt ("CameraFlipped") != -1) {
			PlayerPrefs.SetInt ("CameraFlipped", -1);
			if(!gameObject.GetComponent<InvertCam>()){
				gameObject.AddComponent<InvertCam>();
			}
			else{
				gameObject.GetComponent<InvertCam>().i=-1;
			}

		}
		else {
			PlayerPrefs.SetInt ("CameraFlipped", 1);
			Application.LoadLevel (Application.loadedLevel);
		}
		if (toDeactivate) {
			toDeactivate.SetActive (false);
		}
	}
	void Awake(){


		if(PlayerPrefs.GetInt ("CameraFlipped")==-1){
			
			gameObject.AddComponent<InvertCam>();
			
			
			
		}

	}
	void Start () {
		// Build index 1 always starts at the minimum size 8.4; other levels reuse the saved zoom.
		if (Application.loadedLevel != 1) {
			if (extendedView) {
				PlayerPrefs.SetInt ("FieldOfView", 11);
			}
			// Stored values are ints, so 9, 10 and 11 are applied, the 11 set by extendedView
			// included.
			if (PlayerPrefs.GetInt ("FieldOfView") > 8.4f && PlayerPrefs.GetInt ("FieldOfView") <= 11) {
				Camera.main.orthographicSize = PlayerPrefs.GetInt ("FieldOfView");
			}
		}
		else{
			Camera.main.orthographicSize=8.4f;
		}
		if(PlayerPrefs.GetInt("ScreenSpaceAmbientOcclusion")==-1){
			gameObject.GetComponent<ScreenSpaceAmbientOcclusion>().enabled=false;
		}
		if(PlayerPrefs.GetInt("ComicLook")!=1){
			gameObject.GetComponent<EdgeDetection>().enabled=false;
		}
		else{
			gameObject.GetComponent<EdgeDetection>().enabled=true;
		}
		if (PlayerPrefs.GetInt ("BrightLevels")==42) {
			GetComponent<Tonemapping>().enabled=true;	
		}else{
			GetComponent<Tonemapping>().enabled=false;	
		}
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.F8)) {
			FlipCameraBy180();
			Application.LoadLevel (Application.loadedLevel);
		}
		if(!extendedView){
			if(Input.GetAxis("Mouse ScrollWheel")>0 && Camera.main.orthographicSize<11.08f){
				Camera.main.orthographicSize+=0.15f;	
			}
			else if(Input.GetAxis("Mouse ScrollWheel")<0 && Camera.main.orthographicSize>8.4f){
				Camera.main.orthographicSize-=0.15f;	
			}
			// The saved value is truncated, so a zoom of 9.9 restores as 9, and one of 8.55 saves
			// 8, which Start ignores.
			if(Application.loadedLevelName!="IntroScene2")	PlayerPrefs.SetInt("FieldOfView",(int)Camera.main.orthographicSize);
		}
	}
}
