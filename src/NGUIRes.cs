/*
 * Turns a path of the form atlasResource.spriteName into an NGUI atlas and sprite name, and writes
 * them or label text onto widgets that may be null. The atlas prefab is loaded from Resources on
 * every call.
 */
using UnityEngine;

public class NGUIRes
{
    /// <summary>
    /// The path needs at least one dot; only the first two pieces are read, so "A.b.c" gives "b".
    /// </summary>
    public static string GetSpriteName(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            string[] array = path.Split('.');

            return array[1];
        }
        return null;
    }

    public static UIAtlas GetAtlas(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            string[] array = path.Split('.');

            string atlasPath = array[0];

            // Only the part before the first dot is the Resources path, so the atlas name cannot
            // contain a dot.
            GameObject go = (GameObject)Resources.Load(atlasPath);

            UIAtlas atlas = go.GetComponent<UIAtlas>();

            return atlas;
        }
        return null;
    }

    /// <summary>
    /// A null or empty path leaves the sprite with a null atlas and a null sprite name.
    /// </summary>
    public static void SetIcon(UISprite us, string path)
    {
        if (us != null)
        {
            us.atlas = GetAtlas(path);
            us.spriteName = GetSpriteName(path);
        }
    }

    public static void SetText(UILabel ul, string text)
    {
        if (ul != null)
        {
            ul.text = text;
        }
    }

    /// <summary>
    /// Searches the scene by name on every call; a name with no active object does nothing.
    /// </summary>
    public static void SetIcon(string goName, string path)
    {
        GameObject go = GameObject.Find(goName);
        UISprite us = go ? go.GetComponent<UISprite>() : null;
        if (us != null)
        {
            us.atlas = GetAtlas(path);
            us.spriteName = GetSpriteName(path);
        }
    }
}
