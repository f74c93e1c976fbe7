/*
 * Base for loading-screen behaviours: on Start, unless a subclass's LoadingHandled returns true,
 * it loads defaultLoading when no scene load is already running.
 */
using UnityEngine;
using jalriNor.Cs;

namespace jalriNor.Unity.Scenes
{
	/// <summary>
	/// 场景切换时需要的读屏类，比喻说玩家关卡中暂时使用reset重开时需要
	/// </summary>
    public abstract class AbsSceneLoading : MonoBehaviour
    {
        public string defaultLoading;

		public virtual void Start(){
			if(!LoadingHandled()){
				ISceneManager iSceneManager = Singleton<SceneManager>.Instance;
				if(!iSceneManager.IsLoading()){
					iSceneManager.LoadLevelAsync(this.defaultLoading);
				}
			}
		}

		public virtual bool LoadingHandled(){
			return false;
		}
    }
}
