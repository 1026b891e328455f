// Stand-in for the image-effect assets on the game's camera: Fisheye, ScreenSpaceAmbientOcclusion,
// EdgeDetection and Tonemapping (UnityStandardAssets.ImageEffects) and BleedBehavior. Plain
// components that keep the values set on them and draw nothing.
namespace UnityStandardAssets.ImageEffects
{
	public class Fisheye : UnityEngine.MonoBehaviour
	{
		public float strengthX, strengthY;
	}

	public class ScreenSpaceAmbientOcclusion : UnityEngine.MonoBehaviour { }

	public class EdgeDetection : UnityEngine.MonoBehaviour { }

	public class Tonemapping : UnityEngine.MonoBehaviour { }
}

public class BleedBehavior : UnityEngine.MonoBehaviour
{
	public float BloodAmount;
}
