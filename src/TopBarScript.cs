using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar that shows the stored cash; Initialization is public so screens can refresh it after
/// coins change.
/// </summary>
public class TopBarScript : MonoBehaviour
{
	//The placement for all text contents
	public Text nameText;
	public Text cashText;

	//Image that will be placed for the image bar
	public Image levelBar;

	void OnEnable()
	{
		Initialization();
	}

	public void Initialization()
	{
		cashText.text = PlayerPrefsManager.GetCash().ToString();
	}

	void SetLevelBar ()
	{
        float characters = PlayerPrefs.GetInt("CarID") + 1; // This part has been changed as it should equal the number of carsID we have not 19.
		// Scales the id-plus-one to a tenth of a hundredth, e.g. an id of 4 gives 5, then 0.5; the
		// result is not assigned anywhere.
		characters = (characters / 100) * 10;
	}
}
