/*
 * Fades the attached image in by raising its alpha 0.075 per second, frame by frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndLevel : MonoBehaviour
{
    void Update()
    {
        GetComponent<UnityEngine.UI.Image>().color = new Color(255, 255, 255, GetComponent<UnityEngine.UI.Image>().color.a + 0.075f * Time.deltaTime);
    }
}
