/*
 * Loads the scene named GamePlay as soon as this component starts.
 */
using UnityEngine;

public class LoadScenePlay : MonoBehaviour
{
    void Start()
    {
        Application.LoadLevel("GamePlay");
    }
}
