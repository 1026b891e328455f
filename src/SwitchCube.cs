/*
 * Left Shift toggles the cube's BoxCollider between solid and trigger, plays the main camera's
 * AudioSource and swaps the child material to match. Start remembers the original material. A
 * second cube starts already in the trigger state with the alternate material, so instances with
 * opposite isSecondCube settings start out of phase and flip together.
 */
using UnityEngine;

public class SwitchCube : MonoBehaviour
{

    [SerializeField] bool isSecondCube;
    [SerializeField] GameObject cube;
    [SerializeField] GameObject bugFixer;
    [SerializeField] Material material;
    Material defaultMat;

    // Use this for initialization
    void Start()
    {
        // Captured before any swap so it can be restored whenever the collider turns solid again.
        defaultMat = GetComponentInChildren<Renderer>().material;
        if (isSecondCube)
        {
            GetComponentInChildren<Renderer>().material = material;
            cube.GetComponent<BoxCollider>().isTrigger = true;
            bugFixer.SetActive(false);
        }
    }

    static void playAudioNow()
    {
        if (Camera.main.GetComponent<AudioSource>() != null)
            Camera.main.GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            playAudioNow();
            cube.GetComponent<BoxCollider>().isTrigger = !cube.GetComponent<BoxCollider>().isTrigger;
            bugFixer.SetActive(false);

            if (!cube.GetComponent<BoxCollider>().isTrigger)
            {
                GetComponentInChildren<Renderer>().material = defaultMat;
                bugFixer.SetActive(false);
            }
            else
            {
                GetComponentInChildren<Renderer>().material = material;
                bugFixer.SetActive(false);
            }
        }
    }
}
