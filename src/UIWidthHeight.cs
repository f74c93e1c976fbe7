using UnityEngine;

/// <summary>
/// A row of a UIList: its height, and whether it takes room at all.
/// </summary>
public class UIWidthHeight : MonoBehaviour
{
	public bool isVisible = true;
	public float height;
}
