using UnityEngine;

public class GuidUI : MonoBehaviour
{
    public GameObject rlContent;
    public GameObject blackBac;
    public UILabel tipLabel;
    public Rect missileRect;
    public UITutorialType tutorialType;

    public void InitShowCount()
    {
        throw new System.NotImplementedException();
    }

    public void InitHasGuid()
    {
        throw new System.NotImplementedException();
    }

    public void Show(bool isShow)
    {
        throw new System.NotImplementedException();
    }

    public void ShowTextPanel(UITutorialType type)
    {
        tutorialType = type;
        rlContent.SetActive(true);
    }

    public void ShowTip(string tip)
    {
        tipLabel.text = tip;
    }

    public void EndTowerTutorial()
    {
        tutorialType = UITutorialType.None;
        rlContent.SetActive(false);
    }
}
