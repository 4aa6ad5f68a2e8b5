using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Rating prompt that always reopens on its like screen and records a rating with the value 3.
/// </summary>
public class RateUs : MonoBehaviour
{
    /// <summary>
    /// 1st screen containing like button.
    /// </summary>
    public GameObject likeScreen;

    /// <summary>
    /// 2nd screen containing like button.
    /// </summary>
    public GameObject rateScreen;

    void OnEnable()
    {
        likeScreen.SetActive(true);
        rateScreen.SetActive(false);
    }

    /// <summary>
    /// Rate us button, opens market and set number of times to not open it again.
    /// </summary>
    public void RateUsButton()
    {
        SetRatePref();

        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);

        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Set the rate clicked pref.
    /// </summary>
    public void SetRatePref()
    {
        // 3 is this project's "done" value for prefs flags.
        PlayerPrefsManager.SetRateGame(3);
    }
}
