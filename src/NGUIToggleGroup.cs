/*
 * Makes the child NGUIToggle components act as one set. In single-choice mode, choosing one turns
 * every other one off.
 */
using UnityEngine;

public class NGUIToggleGroup : MonoBehaviour
{
    public bool isMultipleChoose = false;
    NGUIToggle[] toggles;
    NGUIToggle current;
    private void Start()
    {
        // At least one child toggle is needed, because toggles[0] is read below.
        toggles = GetComponentsInChildren<NGUIToggle>();
        foreach (NGUIToggle toggle in toggles)
        {
            toggle.SetGroup(this);
        }
        Choose(toggles[0]);
    }

    /// <summary>
    /// With isMultipleChoose set, other toggles keep their state and only the given one is turned
    /// on.
    /// </summary>
    public void Choose(NGUIToggle toggle)
    {
        if (!isMultipleChoose)
        {
            foreach (NGUIToggle t in toggles)
            {
                if (t != toggle)
                {
                    t.UnChoose();
                }
            }
        }
        current = toggle;
        if (current != null)
        {
            current.Choose();
        }
    }

    public void UnChoose(NGUIToggle toggle)
    {
    }
}
