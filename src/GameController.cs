/// <summary>
/// Process-wide game state: the model (loaded on the first call) and the level being opened.
/// </summary>
public class GameController
{
	private static GameController instance;

	public ModelTest GlobalModel;
	public string LevelName;
	public MapLoadType LoadType;

	public static GameController GetInstance()
	{
		if (instance == null)
		{
			ModelTest model = new ModelTest();
			model.Init();
			instance = new GameController();
			instance.GlobalModel = model;
		}
		return instance;
	}
}
