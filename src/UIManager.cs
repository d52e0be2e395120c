/*
 * Holds the SceneLoader that Host assigns right after adding this component.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public SceneLoader Loader;
}
