/*
 * Shows one message panel and remembers what to close with it. Each ShowInformation overload sets
 * the text, opens infoDialogeMenu and may record one extra object or a list; HideDialoges closes
 * the panel and everything recorded, then forgets it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent (typeof (CanvasGroup))]
public class InfoDialoge : MonoBehaviour {

	public	Text			infoText;
	public	GameObject		infoDialogeMenu;
	[SerializeField] private	GameObject		extraDialogeToHide;
	[SerializeField] private	List <GameObject>		extraDialogesToHide;

	public void ShowInformation (string msg) {
		infoText.text					= msg;
		infoDialogeMenu.SetActive (true);
	}

	public void ShowInformation (string msg, GameObject extraObj) {
		infoText.text					= msg;
		infoDialogeMenu.SetActive (true);
		extraDialogeToHide				= extraObj;
	}

	public void ShowInformation (string msg, List <GameObject> extraObjs) {
		infoText.text					= msg;
		infoDialogeMenu.SetActive (true);
		// Stores the caller's list itself, so the Clear in HideDialoges empties it;
		// GameStateManager passes a new list each time.
		extraDialogesToHide				= extraObjs;
	}

	public void HideDialoges () {
		infoDialogeMenu.SetActive (false);
		if (extraDialogeToHide != null) {
			extraDialogeToHide.SetActive (false);
		}
		if (extraDialogesToHide.Count > 0) {
			foreach (var item in extraDialogesToHide) {
				item.SetActive (false);
			}
		}
		extraDialogeToHide			= null;
		extraDialogesToHide.Clear ();
	}
}
