using UnityEngine;

/// <summary>
/// Values must match the scene names in the build exactly.
/// </summary>
public class MyScenes
{
	public const string Home = "Home";
	public const string Level = "PlayScene";
	public const string Loading = "LoadingScreen";
}
