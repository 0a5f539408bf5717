using UnityEngine;

public class GuidUI : MonoBehaviour
{
    public GameObject rlContent;
    public GameObject blackBac;
    public UILabel tipLabel;
    public Rect missileRect;
    public UITutorialType tutorialType;
    // The pickup guides by GameRunUI.pickUpId: 0 points at the pet skill, 1 at the weapon skill.
    public GameObject[] pickUpGuides;

    // A run starts with no pickup guide shown.
    public void InitShowCount()
    {
        foreach (GameObject guide in pickUpGuides)
        {
            guide.SetActive(false);
        }
    }

    // A run starts with no tutorial step pending.
    public void InitHasGuid()
    {
        tutorialType = UITutorialType.None;
    }

    // The pickup guide freezes the game until its skill is used (which sets timeScale back to 1).
    public void Show(bool isShow)
    {
        pickUpGuides[GameRunUI.instance.pickUpId].SetActive(isShow);
        if (isShow)
        {
            Time.timeScale = 0;
        }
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
