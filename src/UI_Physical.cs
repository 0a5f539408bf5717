/*
 * Shows the player's stamina count and recovery countdown, refreshing them from ModelLevelManager
 * every 0.2 seconds while the object is enabled. When stamina is permanent, it shows the maximum
 * count, hides the buy button and stops refreshing.
 */
using UnityEngine;
using System.Collections;


public class UI_Physical : MonoBehaviour
{

    public UILabel physicalPoint;
    public UILabel remainTime;
    public Transform button;
    public UILabel physicalLabel;
    void OnEnable()
    {
        // The coroutine is started by its string name so that stopUpdatePhysicalMessage can stop
        // it with StopCoroutine by that same name.
        StartCoroutine("showPhysicalMessage");

        if (ModelLevelManager.instance.isPermanent())
        {
            stopUpdatePhysicalMessage();
        }
    }

    public void OnClickBuyPhysicalButton() {
        UIManager.instance.ShowPanel("ModelLeveBuyPhysicalPanel", 0);
    }

   

    void stopUpdatePhysicalMessage() {
        physicalPoint.text = "x" + ModelLevelManager.instance.getMaxPhysicalNumber();
        remainTime.text = "永久体力";
        button.gameObject.SetActive(false);
        StopCoroutine("showPhysicalMessage");
    }

    IEnumerator showPhysicalMessage()
    {
        while (true)
        {
            physicalPoint.text = "x" + ModelLevelManager.instance.getPhysicalNumber();
            // At full stamina there is nothing to recover, so the countdown text is cleared.
            if (ModelLevelManager.instance.getPhysicalNumber() == ModelLevelManager.instance.getMaxPhysicalNumber())
            {
                remainTime.text = "";
            }
            else
            {
                remainTime.text = ModelLevelManager.instance.getRemainTimeForRecoverPhysicalString();
            }

            // The loop also checks for permanent stamina, so the display switches over if that
            // state is reached while the panel is open.
            if (ModelLevelManager.instance.isPermanent()) this.stopUpdatePhysicalMessage();

            yield return new WaitForSeconds(0.2f);
        }
    }

}
