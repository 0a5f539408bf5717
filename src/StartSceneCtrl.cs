using UnityEngine;

// Drives the start scene's 3D backdrop, which is not part of these scripts: it logs what it is asked.
public class StartSceneCtrl : MonoBehaviour
{
    public void Initialize()
    {
        Debug.Log("StartSceneCtrl.Initialize");
    }

    public void ZoomIn()
    {
        Debug.Log("StartSceneCtrl.ZoomIn");
    }
}
