/*
 * On the first frame update, subscribes analytics reporting to the interstitial ad result event,
 * once only.
 */
using UnityEngine;
using garlavio.ad;

public class GAStarter : MonoBehaviour
{
	private bool isInitialized;

	static InterstitialCallBack fh;

	void Update ()
	{
		if (!isInitialized) {
			isInitialized = true;
			AdsMaster.allInterstitialsEvent += MyGA.handleInterstitialResult;
		}
	}
}
