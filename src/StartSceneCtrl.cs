using UnityEngine;

// Drives the start scene's 3D backdrop, which is not part of these scripts: it logs what it is asked.
public class StartSceneCtrl : MonoBehaviour
{
    public bool zoomedIn;

    public void Initialize()
    {
        zoomedIn = false;
        Debug.Log("StartSceneCtrl.Initialize");
    }

    public void ZoomIn()
    {
        zoomedIn = true;
        Debug.Log("StartSceneCtrl.ZoomIn");
    }
}
