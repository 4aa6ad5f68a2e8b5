/*
 * StartTexting stores the string, clears the label and half a second later starts a coroutine that
 * appends one character per letterPause with a typing sound, so 10 characters at 0.2 s take about
 * 2 s. Once the label equals the stored string, Update disables this component a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextTyper : MonoBehaviour
{
    public Text textt;
    private string myText;


    public float letterPause = 0.2f;

    public AudioSource audioSource;

    public AudioClip typingSound;

    public void StartTexting(string s)
    {
        myText = s;
        textt.text = string.Empty;
        Invoke("StartTyping", 0.5f);
    }

    void StartTyping()
    {
        StartCoroutine(TypeText());
    }

    void Update()
    {
        if (textt.text == myText)
        {
            StartCoroutine(disable());
        }
    }

    IEnumerator disable ()
    {
        yield return new WaitForSeconds(1);
        GetComponent<TextTyper>().enabled = false;
    }

    IEnumerator TypeText()
    {
        foreach (char letter in myText.ToCharArray())
        {
            textt.text += letter;
            audioSource.PlayOneShot(typingSound);
            yield return new WaitForSeconds(letterPause);
        }
    }
}
