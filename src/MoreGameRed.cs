using UnityEngine;

public class MoreGameRed : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        EventManager.Instance.Register<yX.Cs.GameContext>(UpdateUI);
    }

    /// <summary>
    /// The event argument is ignored; visibility always follows showmoregame on the shared
    /// GameContext singleton.
    /// </summary>
    void UpdateUI(yX.Cs.GameContext gameContext)
    {
        gameObject.SetActiveRecursively(yX.Cs.Singleton<yX.Cs.GameContext>.Instance.showmoregame);
    }

    void OnEnable()
    {
        UpdateUI(yX.Cs.Singleton<yX.Cs.GameContext>.Instance);
    }

    void OnDestroy()
    {
        EventManager.Instance.Unregister<yX.Cs.GameContext>(UpdateUI);
    }


}
