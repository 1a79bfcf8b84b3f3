/*
 * Lets other code show a full-screen AdMob interstitial.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public void MuestraCompleto () {
		AdMob.ShowInterstitial();
	}
}
