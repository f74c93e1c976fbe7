/*
 * Keeps one on/off flag and mirrors it onto two sets of three objects: the on set (label,
 * background, button) and the off set. InitButton sets the flag, ClickButton flips it, and both
 * then redraw.
 */
using UnityEngine;

public class ButtonOnOff : MonoBehaviour
{
    public GameObject labelOn;
    public GameObject bgOn;
    public GameObject btnOn;
    public GameObject labelOff;
    public GameObject bgOff;
    public GameObject btnOff;
    private bool isButtonOn;

    public bool IsButtonOn
    {
        get { return isButtonOn; }
    }

    public void InitButton(bool isBtnOn)
    {
        isButtonOn = isBtnOn;
        UpdateButton();
    }

    public void ClickButton()
    {
        isButtonOn = !isButtonOn;
        UpdateButton();
    }

    /// <summary>
    /// On objects take the flag and off objects its inverse, so the two sets are never shown
    /// together.
    /// </summary>
    private void UpdateButton()
    {
        labelOn.SetActiveRecursively(isButtonOn);
        bgOn.SetActiveRecursively(isButtonOn);
        btnOn.SetActiveRecursively(isButtonOn);

        labelOff.SetActiveRecursively(!isButtonOn);
        bgOff.SetActiveRecursively(!isButtonOn);
        btnOff.SetActiveRecursively(!isButtonOn);
    }
}
