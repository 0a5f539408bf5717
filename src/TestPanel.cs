/*
 * Each frame, this sums two inspector colors and squares the sum channel by channel, and a
 * context-menu command logs both results.
 */
using UnityEngine;

public class TestPanel : MonoBehaviour{

    public float percent;
    public UISprite sprite;
    public Color emissiveColor;
    public Color ambientColor;
    public Color powResultColor;
    public Color addResultColor;

    public float sliderValue;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // The sum is not clamped, so channels can exceed 1.
        addResultColor = ambientColor + emissiveColor ;
        // Multiplies channel by channel, alpha included, so a red channel of 0.8 gives 0.64.
        powResultColor = addResultColor * addResultColor;
	}

    [ContextMenu("debug result")]
    void ShowResult(){
        Debug.Log("addResult is"+addResultColor.r+"   "+addResultColor.g+"   "+addResultColor.b+"   "+addResultColor.a+"   ");
        Debug.Log("powResultColor is"+powResultColor.r+"   "+powResultColor.g+"   "+powResultColor.b+"   "+powResultColor.a+"   ");
    }
}
