using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Player name dialogue: types a prompt, then after a delay shows the input and OK button.
/// </summary>
public class NameManager : MonoBehaviour {
    public GameObject namePanel;
    public TextTyper nameText;
    public GameObject nameInput;
    public GameObject okButton;
    public GameObject placeholderText;
    string name;
    public AudioSource buttonAudioSource;

    void OnEnable () {
        Initialization();
	}

    /// <summary>
    /// Initialize the name dialogue
    /// </summary>
    public void Initialization()
    {
        nameText.gameObject.SetActive(true);

        //reset the name text, input field and others
        nameText.GetComponent<Text>().text = string.Empty;
        // The placeholder shows the stored name, which Splash sets to "Soldier" on first run.
        placeholderText.GetComponent<Text>().text = PlayerPrefsManager.GetPlayerName();
        nameInput.SetActive(false);
        okButton.SetActive(false);
        
        // The prompt starts 0.1 s later and the input appears at 2 s, so the typing prompt plays
        // before the player can confirm.
        Invoke("EnterNameMethod", 0.1f);
        
        Invoke("ActiveButtons", 2);
    }

    /// <summary>
    /// Start texting when needed.
    /// </summary>
    void EnterNameMethod()
    {
        nameText.StartTexting("Enter your name......!");
    }

    /// <summary>
    /// Actice the input field and ok button.
    /// </summary>
    void ActiveButtons()
    {
        nameInput.SetActive(true);
        okButton.SetActive(true);
    }

    /// <summary>
    /// Set the player name
    /// </summary>
    public void SetName()
    {
        buttonAudioSource.Play();

        // An empty entry vibrates and keeps the panel open; a name is saved only when it is
        // non-empty.
        if (nameInput.GetComponent<InputField>().text == string.Empty)
            Handheld.Vibrate();
        else
        {
            name = nameInput.GetComponent<InputField>().text;
            PlayerPrefsManager.SetPlayerName(name);
            // Marks the name as confirmed so InitializeName no longer opens the dialogue.
            PlayerPrefsManager.SetIsPlayerNameSet(3);
            namePanel.SetActive(false);
        }
    }
}
