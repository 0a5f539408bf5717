/*
 * Handles the exit dialog: confirming quits the application, while cancel and close both hide the
 * ExitGamePanel.
 */
using UnityEngine;

public class ExitUI : MonoBehaviour {

    public void OnSure()
    {
        Application.Quit();
    }

    public void OnCancel()
    {
        UIManager.instance.HidePanel("ExitGamePanel");
    }

    public void OnClose()
    {
        OnCancel();
    }
}
