/*
 * On OK click, shows a reward alert, grants ten of item 1, then destroys this popup.
 */
using UnityEngine;

public class PushConfirmUI : MonoBehaviour {
  
    public void OnClickOK()
    {
  
        UIManager.instance.showAlertTip("恭喜获得" + 10 + "钻石");    
        ItemManager.instance.AddItem(1,10);
        // Comes last, after the alert and the item grant.
        DestroyImmediate(this.gameObject);
    }
}
