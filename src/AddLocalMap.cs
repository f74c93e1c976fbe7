/*
 * Clicking this button opens the map editor: the editor scene parameter is stored first, then the
 * loading panel loads that scene.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity.Scenes;
using jalriNor.Unity;

public class AddLocalMap : MonoBehaviour
{
    void Awake()
    {
        GetComponent<NGUIClick>().onClick += ButtonClick;
    }

    private void ButtonClick(GameObject go, object obj)
    {
        MyDebuger.Debuger.Log("add map");

        Singleton<SceneManager>.Instance.SetSceneParam("MapEditor", new MySceneParam("MapEditor"));
        SingletonScript<LoadingPanel>.Instance.ShowLoading("MapEditor");
    }
}
