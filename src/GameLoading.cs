/*
 * Sets up the game scene on load: the effect pool and scan camera only on high or mid systems, and
 * the wall prefab from the folder that matches the system level. Each instance has "(Clone)"
 * removed from its name. The map is then sized 20 by 20 and camera effects are initialised.
 */
using UnityEngine;
using jalriNor.Legion.Routers.Common;
using jalriNor.Unity;

public class GameLoading : SingletonScript<GameLoading> {
    private void Awake()
    {
        if (SysInfoManager.IsSysLevelHighOrMid)
        {
            GameObject effectObj = ResourcesProvider.Instantiate<GameObject>("EffectPool/_EffectPool");
            effectObj.name = effectObj.name.Replace("(Clone)", string.Empty);


            GameObject bg = ResourcesProvider.Instantiate<GameObject>("Prefabs/Prefabs_VELRELOR/Camera/ScanCamera");
            bg.name = bg.name.Replace("(Clone)", string.Empty);
        }

        if (SysInfoManager.IsSysLevelHighOrMid)
        {
            GameObject wallObj = ResourcesProvider.Instantiate<GameObject>("Prefabs/Prefabs_VELRELOR/Wall/Walls");
            wallObj.name = wallObj.name.Replace("(Clone)", string.Empty);
        }
        else
        {
            GameObject wallObj = ResourcesProvider.Instantiate<GameObject>("ForTorteNia/Walls");
            wallObj.name = wallObj.name.Replace("(Clone)", string.Empty);

        }
        MapDataUtils.HandleMapSize(20, 20);
        GameManager.GetInstance().InitCameraEffect();
    }
}
