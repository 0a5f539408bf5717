using UnityEngine;

public class RenderBeyondParent : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Queue sits 100 above the parent's, so 3000 gives 3100.
        gameObject.renderer.material.renderQueue = gameObject.transform.parent.gameObject.renderer.material.renderQueue + 100;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
