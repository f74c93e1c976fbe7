/*
 * Forwards UpdateUI to the linked SpecialItems so that another object can trigger a reload of the
 * list.
 */
using UnityEngine;

public class UpdateSpecial : MonoBehaviour
{
    public SpecialItems specialItems;
	
    public void UpdateUI()
    {
        specialItems.UpdateUI();

    }
}
