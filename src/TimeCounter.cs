/*
 * Shows the seconds since scene load, to one decimal, while count is true. Once another script
 * clears count, it copies the last value into a Score line and shows the failure panel, repeating
 * this every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
    public Text txt;
    public Text txt2;
    public GameObject uFailed;

    public bool count = true;

    // Use this for initialization
    void Start()
    {
        uFailed.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        if (count)
        {
            txt.text = "" + Time.timeSinceLevelLoad.ToString("f1");
        }
        else
        {
            txt2.text = "Score: " + txt.text;
            uFailed.SetActive(true);
        }
    }
}
