/*
 * Declares a UIAtlas subclass that adds no members of its own.
 */
using UnityEngine;

public class UIAtlasGroup: UIAtlas
{
}
