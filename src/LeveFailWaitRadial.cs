/*
 * Drains a radial over five seconds of scaled time and raises the static Radial event when it
 * empties; OnEnable refills it, and Stop halts and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeveFailWaitRadial : MonoBehaviour {

	public	delegate void WaitRadial ();
	public static event WaitRadial Radial;

	public	Image	radial;
	private	bool stop;

	private void OnEnable () {
		stop		= false;
		radial.gameObject.SetActive (true);
		radial.fillAmount	= 1;
	}

	private void Update () {
		if (stop) {
			return;
		}
		if (radial.fillAmount == 0) {
			return;
		}
		radial.fillAmount	-= Time.deltaTime / 5;
		// fillAmount clamps at 0, so this fires once, and the check above then stops further
		// draining.
		if (radial.fillAmount == 0) {
			Radial ();
		}
	}

	public void Stop () {
		stop	= true;
		radial.gameObject.SetActive (false);
		radial.fillAmount	= 1;
	}
}
