using UnityEngine;

/// <summary>
/// The start-up object; it carries the DynamicDifficultyManager.
/// </summary>
public class LaunchController : MonoBehaviour
{
}
