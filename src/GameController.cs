/// <summary>
/// A lazily created shared instance that holds the level the player picked. NextLevel moves to the
/// following level within the same map, and CompleteGame passes a win or loss to that level to be
/// saved and then returns it. PickLevel must run before NextLevel or CompleteGame.
/// </summary>
public class GameController
{

	private static GameController _Instance;

	public GameController ()
	{
	}

	public static GameController Instance {
		get {
			if (_Instance == null) {
				_Instance = new GameController ();
			}
			return _Instance;
		}
	}

	public Level PickedLevel {
		get;
		private set;
	}

	public bool IsInitialized {
		get;
		private set;
	}

	public void Intialize ()
	{
		IsInitialized = true;
	}

	public void PickLevel (Level level)
	{
		PickedLevel = level;
	}

	public void NextLevel ()
	{
		if (!PickedLevel.IsFinalLevel ()) {
			PickedLevel = new Level (PickedLevel.MapIndex, PickedLevel.LevelIndex + 1);
		}
	}

	public Level CompleteGame (bool win, int stars, long score)
	{
		if (win) {
			PickedLevel.Complete (stars, score);  
		} else {
			PickedLevel.Fail (score);
		}
		return PickedLevel;
	}
}
