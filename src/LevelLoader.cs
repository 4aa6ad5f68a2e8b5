using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour {

	private	int			levelToLoad;
	public	GameObject	[] levels;
	public	bool		testingGame;
	public	int			levelNumber;

	private void Awake () {
		HideAllLevels ();
	}

	private void Start () {

		if (!testingGame) {
			// The level chosen on level select is 1-based while levels is 0-based: level 3 opens
			// levels[2].
			levelToLoad		= PlayerPrefsManager.GetCurrentLevelOfStoryOne () - 1;
			levels [levelToLoad].SetActive (true);
		}
		else {
			// levelNumber is 1-based as well when testing.
			levels [levelNumber - 1].SetActive (true);
		}
	}

	private void HideAllLevels () {
		foreach (var item in levels) {
			item.SetActive (false);
		}
	}
}
