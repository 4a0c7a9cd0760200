// Plain stand-in for the match-3 board engine (GameManager, WinningConditions, GameState,
// JMFRelay): it holds the state that the project's scripts read; the board itself is not rebuilt,
// so the host sets scores, moves and goals as the board would.
using UnityEngine;

public enum GameState
{
	NotStarted,
	Playing,
	GameOver
}

public class PieceType
{
	public Sprite[] skin;
}

public class GameManager : MonoBehaviour
{
	public GameState gameState;
	public int score;
	public int moves;
	public int[] matchCount;
	public PieceType[] pieceTypes;
	public int NumOfActiveType;
}

public class WinningConditions : MonoBehaviour
{
	public float checkSpeed = 0.5f;
	public bool isScoreGame;
	public bool scoreRequiredWin;
	public int scoreToReach;
	public int scoreMilestone2;
	public int scoreMilestone3;
	public bool isMaxMovesGame;
	public int allowedMoves;
	public bool isTimerGame;
	public int TimeGiven;
	public float timeKeeper;
	public bool isClearShadedGame;
	public bool shadesRequiredWin;
	public int shadesLeft;
	public bool isGetTypesGame;
	public bool typesRequiredWin;
	public int[] numToGet;
	public bool isTreasureGame;
	public bool treasureRequiredWin;
	public int numOfTreasures;
	public int treasuresCollected;

	GameManager GM;

	void Awake ()
	{
		GM = GetComponent<GameManager> ();
	}

	public bool collectedAll {
		get {
			for (int i = 0; i < numToGet.Length; i++) {
				if (GM.matchCount [i] < numToGet [i]) {
					return false;
				}
			}
			return true;
		}
	}

	public void startThisGame ()
	{
		GM.gameState = GameState.Playing;
	}

	/// <summary>
	/// The game is over once the allowed moves are used or the given time is up.
	/// </summary>
	void Update ()
	{
		if (GM.gameState != GameState.Playing) {
			return;
		}
		if (isTimerGame) {
			timeKeeper += Time.deltaTime;
		}
		if ((isMaxMovesGame && GM.moves >= allowedMoves) || (isTimerGame && timeKeeper >= TimeGiven)) {
			GM.gameState = GameState.GameOver;
		}
	}
}

public static class JMFRelay
{
	public delegate void OnEndCombo (int combo);

	public static OnEndCombo OnEndComboListener;
}
