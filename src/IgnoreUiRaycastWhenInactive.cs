/*
 * Filters Unity UI raycasts on this object so that a hit counts only while its GameObject is
 * active in the hierarchy.
 */
using UnityEngine;

public class IgnoreUiRaycastWhenInactive : MonoBehaviour, ICanvasRaycastFilter
{
    /// <summary>
    /// Returns whether or not we should count this object when raycast checks are computed
    /// </summary>
    /// <param name="screenPoint">Point being considered </param>
    /// <param name="eventCamera">Camera that might register a hit</param>
    /// <returns>Whether or not this object was hit</returns>
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        // This is also false when any parent is inactive.
        return gameObject.activeInHierarchy;
    }
}
