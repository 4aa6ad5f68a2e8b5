/*
 * Switches a level-select view between one episode with its level list and all three episodes.
 * Clicked flips check and the active objects, while Update sets the anchored position of
 * Episodes[0] every frame from a blend weighted by normalizedValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelOnOff : MonoBehaviour {

	public float currentTime;
	public float normalizedValue;
	public float TimeOfTravel = 5;
	public RectTransform[] Episodes;
	public GameObject[] level;
	public RectTransform episode1Temp;
	public RectTransform T;
	public bool check;
	public bool updateCheck;
	public float speed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(check)
		{
			// Lerps from episode1Temp to the current position: at normalizedValue 0 it snaps to
			// episode1Temp, at 1 it stays put, and at 0.25 it moves three quarters of the way.
			Episodes[0].anchoredPosition = Vector3.Lerp(episode1Temp.anchoredPosition, Episodes[0].anchoredPosition, normalizedValue);
		}

		if(!check)
		{
			Episodes[0].anchoredPosition = Vector3.Lerp(T.anchoredPosition, Episodes[0].anchoredPosition, normalizedValue);
		}
	}

	void LerpObject()
	{
		if(currentTime <= TimeOfTravel)
		{
			currentTime += Time.deltaTime;
			// Progress as a fraction of TimeOfTravel: with 5, after 1.25 seconds this is 0.25; the
			// guard stops advancing once currentTime passes TimeOfTravel.
			normalizedValue = currentTime / TimeOfTravel;
			Episodes[0].anchoredPosition = Vector3.Lerp(Episodes[0].anchoredPosition, episode1Temp.anchoredPosition, normalizedValue);
		}
	}
	void BackLerpObject()
	{
		if(currentTime <= TimeOfTravel)
		{
			currentTime += Time.deltaTime;
			normalizedValue = currentTime / TimeOfTravel;
			Episodes[0].anchoredPosition = Vector3.Lerp(Episodes[0].anchoredPosition, episode1Temp.anchoredPosition, normalizedValue);
		}
	}

	public void Clicked()
	{

		if(check == true)
		{
			level[0].gameObject.SetActive(false);
			Episodes[0].gameObject.SetActive(true);
			Episodes[1].gameObject.SetActive(true);
			Episodes[2].gameObject.SetActive(true);
			check = false;
		}

		else if(check == false)
		{
			level[0].gameObject.SetActive(true);
			Episodes[0].gameObject.SetActive(true);
			Episodes[1].gameObject.SetActive(false);
			Episodes[2].gameObject.SetActive(false);
			check = true;
		}
	}
}
