using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// Plays effects and keeps one pool per effect, both by prefab name.
/// </summary>
public class EffectManager : SingletonScript<EffectManager>
{
    /// <summary>Effect prefabs; each name is the effect's and its pool's name.</summary>
    public GameObject[] effects = new GameObject[0];
    /// <summary>Seconds an effect lives when Play is given no duration.</summary>
    public float defaultDuration = 2;

    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObjectRecycle> recycles = new Dictionary<string, GameObjectRecycle>();

    public override void Awake()
    {
        base.Awake();
        foreach (GameObject prefab in effects)
        {
            GameObject p = prefab;
            GameObjectRecycle recycle = new GameObjectRecycle();
            // Pooled copies are children of this object, so they live as long as it does.
            recycle.create = () => NewEffect(p, transform.position, Vector3.zero, transform);
            prefabs[p.name] = p;
            recycles[p.name] = recycle;
        }
    }

    private GameObject NewEffect(GameObject prefab, Vector3 pos, Vector3 euler, Transform parent)
    {
        GameObject go = (GameObject)Instantiate(prefab);
        go.transform.parent = parent;
        go.transform.position = pos;
        go.transform.eulerAngles = euler;
        return go;
    }

    /// <summary>
    /// Shows a copy of the effect for dur seconds (defaultDuration when 0); an unknown name shows
    /// nothing.
    /// </summary>
    public GameObject Play(string name, Vector3 pos, Vector3 euler, Transform parent = null, float dur = 0)
    {
        GameObject prefab;
        if (!prefabs.TryGetValue(name, out prefab))
            return null;
        GameObject go = NewEffect(prefab, pos, euler, parent);
        Destroy(go, dur > 0 ? dur : defaultDuration);
        return go;
    }

    /// <summary>
    /// Plays the effect with its first renderer drawn in hit and its second in fog.
    /// </summary>
    public void PlayHitEffect(string name, Vector3 pos, Vector3 euler, Material hit, Material fog = null)
    {
        GameObject go = Play(name, pos, euler);
        if (go == null)
            return;
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        if (renderers.Length > 0)
            renderers[0].material = hit;
        if (fog != null && renderers.Length > 1)
            renderers[1].material = fog;
    }

    /// <summary>
    /// The pool of the named effect, or null.
    /// </summary>
    public GameObjectRecycle GetEffectRecycle(string pool)
    {
        GameObjectRecycle recycle;
        recycles.TryGetValue(pool, out recycle);
        return recycle;
    }

    public void ReleaseAll(string pool)
    {
        GameObjectRecycle recycle = GetEffectRecycle(pool);
        if (recycle != null)
            recycle.ReleaseAll();
    }
}
