using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// On the object tagged HasLevelBuilderScript. The palette buttons start placing a new object;
/// a right-click on a placed object starts linking it with the DrawLineScript line.
/// </summary>
public class LevelBuilderInterface : MonoBehaviour
{
	// The toggles that a new type-28 object reads in Awake.
	public Toggle upMove;
	public Toggle downMove;
	public Toggle leftMove;
	public Toggle rightMove;

	public DrawLineScript drawLine;

	// Set by ObjectToBePlacedScript while a new object follows the pointer; the builder starts
	// nothing else meanwhile.
	public static bool isHoveringObject = false;

	/// <summary>
	/// For the palette buttons: the copy of objToPlace gets its initialNumber as number, so it
	/// follows the pointer until it is placed.
	/// </summary>
	public void newObject(GameObject objToPlace)
	{
		if (isHoveringObject)
		{
			return;
		}
		GameObject temp = Instantiate(objToPlace, objToPlace.transform.position, objToPlace.transform.rotation);
		temp.GetComponent<ObjectToBePlacedScript>().number = temp.GetComponent<ObjectToBePlacedScript>().initialNumber;
	}

	void Update()
	{
		if (!isHoveringObject && !drawLine.gameObject.activeSelf && Input.GetMouseButtonDown(1))
		{
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100.0f))
			{
				ObjectToBePlacedScript placed = hit.collider.transform.root.GetComponent<ObjectToBePlacedScript>();
				if (placed != null && placed.number == -1)
				{
					drawLine.objThatIsConnecting = placed.gameObject;
					drawLine.GetComponent<LineRenderer>().SetPosition(0, placed.transform.position);
					drawLine.gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// The level in the scene as text: per placed object "type,x,y,rotation,indicator,direction,links;"
	/// where links are the indices of the linked objects, joined by ':'. It holds no '#' or '*'.
	/// </summary>
	public static string LoadData()
	{
		List<ObjectToBePlacedScript> placed = new List<ObjectToBePlacedScript>();
		foreach (ObjectToBePlacedScript obj in FindObjectsOfType<ObjectToBePlacedScript>())
		{
			if (obj.number == -1)
			{
				placed.Add(obj);
			}
		}
		StringBuilder data = new StringBuilder();
		foreach (ObjectToBePlacedScript obj in placed)
		{
			data.Append(obj.initialNumber + "," + Mathf.RoundToInt(obj.transform.position.x) + "," + Mathf.RoundToInt(obj.transform.position.y) + ",");
			data.Append(Mathf.RoundToInt(obj.transform.eulerAngles.z) + "," + (obj.indikator != null ? obj.indikator.text : "") + "," + obj.meshMoverDirectionIndicator + ",");
			string links = "";
			foreach (GameObject linked in obj.connectedObjs)
			{
				if (linked != null)
				{
					links += (links == "" ? "" : ":") + placed.IndexOf(linked.transform.root.GetComponent<ObjectToBePlacedScript>());
				}
			}
			data.Append(links + ";");
		}
		return data.ToString();
	}
}
