/*
 * Initializes the Facebook SDK, waits Delay seconds, 4 by default, and then loads the Home scene.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using Facebook.MiniJSON;
using System.Collections.Generic;
using Facebook.Unity;

public class SplashScreen : MonoBehaviour
{
	public float Delay = 4;
	void Awake () {
		FB.Init ();
		StartCoroutine (WaitForLoading ());
		
	}

	IEnumerator WaitForLoading () {
		yield return new WaitForSeconds(Delay);
		Application.LoadLevel(MyScenes.Home);
	}
}
