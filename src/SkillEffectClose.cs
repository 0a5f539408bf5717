/*
 * Deactivates its GameObject DisableTime seconds after each enable, restarting the count from zero
 * every time it is re-enabled.
 */
using UnityEngine;

public class SkillEffectClose : MonoBehaviour {

    public float DisableTime;

    private float dTime = 0;

    private bool isEnable = false;
    // Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        dTime = 0;
        isEnable = true;
    }
	
	// Update is called once per frame
	void Update () {

        if (isEnable)
        {
            dTime += Time.deltaTime;
            if (dTime >= DisableTime)
            {
                this.gameObject.SetActive(false);
                // Clearing the flag stops the timer until OnEnable runs again.
                isEnable = false;
            }
        }
	}
}
