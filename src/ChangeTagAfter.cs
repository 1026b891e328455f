using UnityEngine;

/// <summary>
/// The bullet a character fires: direction 0 flies left, 1 right. It is harmless while it still
/// overlaps whoShotIt; once it has left it, it is tagged Spikes and kills what it touches.
/// </summary>
public class ChangeTagAfter : MonoBehaviour
{
	public int direction;
	public GameObject whoShotIt;
	public float speed = 12f;

	void Update()
	{
		if (direction == 0)
		{
			transform.position += Vector3.left * Time.deltaTime * speed;
		}
		else
		{
			transform.position += Vector3.right * Time.deltaTime * speed;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Wand" || other.gameObject.tag == "Ground")
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject == whoShotIt)
		{
			gameObject.tag = "Spikes";
		}
	}
}
