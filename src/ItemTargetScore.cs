/*
 * Holds the label that GameView fills with the score to reach.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTargetScore : MonoBehaviour {
	public Text Label;
}
