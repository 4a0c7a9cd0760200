using UnityEngine;

/// <summary>
/// Shown while the picked level loads; it moves on to the play scene.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	void Start () {
		Application.LoadLevel (MyScenes.Level);
	}
}
