/*
 * Carries the arguments for a scene switch: a level parameter plus, depending on the constructor,
 * a direction, a map data string or any object.
 */
using UnityEngine;
using jalriNor.Unity.Scenes;

public class MySceneParam : ISceneParam
{

    public MySceneParam(string levelParam)
    {
        this.levelParam = levelParam;
    }

    public MySceneParam(string levelParam, int direction)
    {
        this.levelParam = levelParam;
        this.direction = direction;
    }

    public MySceneParam(string levelParam, string mapData)
    {
        this.levelParam = levelParam;
        this.mapData = mapData;
    }

	public MySceneParam(string levelParam, object obj)
	{
		this.levelParam = levelParam;
		this.obj = obj;
	}

    /// <summary>
    /// Fields a constructor does not set keep their defaults, so Direction reads 0 and MapData and
    /// Obj read null unless set through the setters.
    /// </summary>
    private string levelParam;
    private int direction;
    private string mapData;
	private object obj;

    public string LevelParam
    {
        set
        {
            levelParam = value;
        }
        get
        {
            return levelParam;
        }
    }

    public int Direction
    {
        set
        {
            direction = value;
        }
        get
        {
            return direction;
        }
    }

    public string MapData
    {
        set
        {
            mapData = value;
        }
        get
        {
            return mapData;
        }
    }

	public object Obj
	{
		set
		{
			obj = value;
		}
		get
		{
			return obj;
		}
	}
}
