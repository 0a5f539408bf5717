/*
 * Replays its position tween from the start each time it is enabled, and closes by hiding the
 * XAutomanPanel.
 */
using UnityEngine;

public class XAutoManUI : MonoBehaviour {
    public const string Name = "XAutomanPanel";

	public TweenPosition tp;

    private void OnEnable()
    {
        tp.ResetToBeginning();
        tp.PlayForward();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
    }
}
