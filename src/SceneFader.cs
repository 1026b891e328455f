using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the object tagged Alpha. Each frame the Image's alpha moves toward 1 (direction 1) or 0
/// (direction -1); at 1.5 per second a full fade takes under the 0.8 s that NextLevel waits.
/// </summary>
public class SceneFader : MonoBehaviour
{
	public float fadeSpeed = 1.5f;

	private int fadeDir = -1;

	public void BeginFade(int direction)
	{
		fadeDir = direction;
	}

	void Update()
	{
		Color color = GetComponent<Image>().color;
		color.a = Mathf.Clamp01(color.a + fadeDir * fadeSpeed * Time.deltaTime);
		GetComponent<Image>().color = color;
	}
}
