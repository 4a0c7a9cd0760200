/*
 * Holds references to an icon and two text fields of one target item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTarget : MonoBehaviour {
	public Image Icon;
	public Text Label;
	public Text Number;
}
