/*
 * Unity calls these when the component or its GameObject becomes enabled or disabled, logging each
 * change as an error.
 */
using UnityEngine;

public class GameObjectOnEnable : MonoBehaviour
{
    void OnEnable()
	{
        Debug.LogError("OnEnable");
    }

    void OnDisable()
	{
        Debug.LogError("OnDisable");
    }
}
