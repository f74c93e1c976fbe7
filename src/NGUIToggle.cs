using UnityEngine;
/// <summary>
/// Switches between a child "on" button and a child "off" button and shows an optional page while
/// chosen. It reports each change to its group, which keeps the other toggles off. Each toggle
/// starts chosen in Awake, and the group's Start then turns the others off.
/// </summary>
public class NGUIToggle : MonoBehaviour
{
    GameObject on;
    GameObject off;
    bool isShow;
    GameObject page;

    NGUIToggleGroup group;

    private void Awake()
    {
        UIButton[] uibs = GetComponentsInChildren<UIButton>();
        // Each child button is matched by substring, so a later button whose name also matches
        // replaces the earlier one.
        foreach (UIButton uib in uibs)
        {
            UIEventListener.Get(uib.gameObject).onClick += ButtonClick;
            if(uib.name.Contains("on"))
            {
                on = uib.gameObject;
            }
            if(uib.name.Contains("off"))
            {
                off = uib.gameObject;
            }
        }
        // Every toggle starts chosen; the group's Start corrects this, since Start runs after the
        // Awake calls of the objects loaded with it.
        Choose();
    }

    public void SetGroup(NGUIToggleGroup group)
    {
        this.group = group;
    }

    private void ButtonClick(GameObject button)
    {
        if (isShow)
            return;
        // The "on" button is the one visible while chosen, so clicking it deselects. The "off"
        // button selects. A name with both substrings takes the "on" branch.
        if (button.name.Contains("on"))
        {
            UnChoose();
            if (group != null)
            {
                group.UnChoose(this);
            }
        }
        else if (button.name.Contains("off"))
        {
            Choose();
            if (group != null)
            {
                group.Choose(this);
            }
        }
    }

    /// <summary>
    /// on and off must both be set by Awake, or this throws. page is skipped when unset.
    /// </summary>
    public void UnChoose()
    {
        if (page)
            page.SetActiveRecursively(false);
        on.SetActiveRecursively(false);
        off.SetActiveRecursively(true);
    }

    public void Choose()
    {
        if (page)
            page.SetActiveRecursively(true);
        on.SetActiveRecursively(true);
        off.SetActiveRecursively(false);
    }
}
