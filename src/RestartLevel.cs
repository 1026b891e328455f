/*
 * Restart reloads the currently loaded scene by its build index.
 */
using UnityEngine;

public class RestartLevel : MonoBehaviour
{
	void Restart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
