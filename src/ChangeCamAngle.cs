using UnityEngine;

/// <summary>
/// On the root of the camera rig. For four-direction mode the rig turns to a fixed tilted angle
/// from which movement in depth (z) can be seen.
/// </summary>
public class ChangeCamAngle : MonoBehaviour
{
	public Vector3 angleFor4Directions = new Vector3(30f, -35f, 0f);

	public void justChangeCamAngleTo4Dic()
	{
		transform.rotation = Quaternion.Euler(angleFor4Directions);
	}
}
