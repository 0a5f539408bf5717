/*
 * Applies renderQueue to this object's own material instance, or to its shared material when
 * shareMatrial is set, first on Awake and again whenever the value changes later.
 */
using UnityEngine;

public class RenderQueueSetter : MonoBehaviour {

    public bool shareMatrial=false;
    private int PrerenderQueue;
    public int renderQueue = 3100;

    public void Awake()
    {
        resetQueue();
    }
    void Update()
    {
        // PrerenderQueue holds the last applied value, so a new renderQueue takes effect on the
        // next frame.
        if (PrerenderQueue != renderQueue)
        {
            resetQueue();
        }
    }
    void resetQueue()
    {
        PrerenderQueue = renderQueue;
        if (shareMatrial)
        {
            this.gameObject.renderer.sharedMaterial.renderQueue = renderQueue;
        }
        else
        {
            this.gameObject.renderer.material.renderQueue = renderQueue;
        }
    }
}
