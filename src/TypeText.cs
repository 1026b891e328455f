/*
 * Typewriter effect: Start takes the Text's authored string and clears it, then a coroutine adds
 * it back one character every letterPause seconds and plays the AudioSource for each character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeText : MonoBehaviour
{

    public char[] chars;

    private string message;
    public float letterPause = 0.2f;

    void Start()
    {
        message = GetComponent<Text>().text;
        GetComponent<Text>().text = "";
        StartCoroutine(TypeText1());
    }

    IEnumerator TypeText1()
    {
        chars = message.ToCharArray();

        foreach (char letter in chars)
        {
            GetComponent<Text>().text += letter;
            GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(letterPause);
        }
    }
}
