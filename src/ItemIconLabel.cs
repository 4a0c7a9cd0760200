/*
 * Holds references to one goal item's icon, count label and tick image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemIconLabel : MonoBehaviour {
	public Image Icon;
	public Text Label;
	public Image Tick;
}
