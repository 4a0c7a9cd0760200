/*
 * Tag strings for scene lookups; GameView finds the GameManager by the first.
 */
using UnityEngine;

public class Tags {
	public static string GameManager = "GameManager";
	public static string GameView = "GameView";
}
