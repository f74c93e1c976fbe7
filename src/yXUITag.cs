using UnityEngine;

/// <summary>
/// UI中用的路径
/// </summary>
public class yXUITag : MonoBehaviour
{
    /// <summary>
    /// Holds one flag, true by default, and the class has no behaviour of its own.
    /// </summary>
    public bool editable = true;
}
