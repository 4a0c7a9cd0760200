/*
 * Reports the click through MyGA, then opens Url.
 */
using UnityEngine;
public class UrlClickerView : MonoBehaviour {
	public string Url ;
	public void OnClickedView(){
		MyGA.ClickUrl (Url);
		Application.OpenURL (Url);
	}
}
