/*
 * Instantiates the startMenu prefab once, in Awake.
 */
using UnityEngine;

public class Test_0 : MonoBehaviour {
    public GameObject startMenu;
    void Awake()
    {
        Instantiate(startMenu);
    }
}
