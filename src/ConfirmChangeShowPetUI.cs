/*
 * Confirmation panel: confirming hides it and then sends ChangeShowPet to the CheckPetUI panel,
 * while closing only hides it.
 */
using UnityEngine;

public class ConfirmChangeShowPetUI : MonoBehaviour {
    
    public static string Name = "ConfirmChangeShowPetPanel";
    public void OnConfirm()
    {
        UIManager.instance.HidePanel(Name);
        UIManager.instance.GetPanel(CheckPetUI.Name).SendMessage("ChangeShowPet");
    }
    
    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
    }
}
