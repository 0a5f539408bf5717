using UnityEngine;

// Pet models are art outside these scripts: the animations are only logged.
public class PetAnimsCtrl : MonoBehaviour
{
    public void Init()
    {
        Debug.Log("PetAnimsCtrl.Init " + name);
    }

    public void PlayUISelect(int petId)
    {
        Debug.Log("PetAnimsCtrl.PlayUISelect " + petId);
    }

    public void PlayUpgrade(int petId)
    {
        Debug.Log("PetAnimsCtrl.PlayUpgrade " + petId);
    }
}
