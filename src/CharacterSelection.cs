using UnityEngine;

/// <summary>
/// Character selection screen: keeps the screen that opened it and goes back to it.
/// </summary>
public class CharacterSelection : MonoBehaviour {

	private	GameObject	previousScreen;

	public void TakeMyReference (GameObject screen) {
		previousScreen	= screen;
	}

	public void BackButton () {
		gameObject.SetActive (false);
		previousScreen.SetActive (true);
	}
}
