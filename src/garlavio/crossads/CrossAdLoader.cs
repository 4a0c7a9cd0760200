/*
 * A scene component that passes its inspector setting to CrossAd.Initialize on wake and then
 * destroys itself.
 */
using UnityEngine;

namespace garlavio.crossads
{
	[AddComponentMenu("GARLAVIO/Cross Ad/CrossAdLoader")]
	public class CrossAdLoader : MonoBehaviour
	{
		public CrossAdSetting setting;

		void Awake ()
		{
			CrossAd.Initialize (setting);
			Destroy (this.gameObject);
		}
	}
}
