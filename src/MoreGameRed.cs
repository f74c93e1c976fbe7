/*
 * Shows or hides this object to follow GameContext.showmoregame, refreshing on enable and on every
 * posted GameContext event. The posted instance is ignored in favour of the singleton.
 */
using UnityEngine;

public class MoreGameRed : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        EventManager.Instance.Register<GameContext>(UpdateUI);
    }

    void UpdateUI(GameContext gameContext)
    {
        gameObject.SetActiveRecursively(yX.Cs.Singleton<GameContext>.Instance.showmoregame);
    }

    void OnEnable()
    {
        UpdateUI(yX.Cs.Singleton<GameContext>.Instance);
    }

    void OnDestroy()
    {
        EventManager.Instance.Unregister<GameContext>(UpdateUI);
    }


}
