using UnityEngine;

public class PetModelCtrl : MonoBehaviour
{
    // The pet's models by evolution stage, in order; the active one is shown.
    public GameObject[] models;

    public void ShowNextModel()
    {
        for (int i = 0; i < models.Length - 1; i++)
        {
            if (models[i].activeSelf)
            {
                models[i].SetActive(false);
                models[i + 1].SetActive(true);
                return;
            }
        }
    }

    // Fits the models put under this container to it: at its origin, unrotated, at its scale.
    public void AutoFit()
    {
        foreach (Transform child in transform)
        {
            child.localPosition = Vector3.zero;
            child.localRotation = Quaternion.identity;
            child.localScale = Vector3.one;
        }
    }
}
