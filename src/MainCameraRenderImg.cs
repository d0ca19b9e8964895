using UnityEngine;

/// <summary>
/// Marks the image that shows the main camera's render during the entry fade; VELTATIAManager only
/// turns the component on and off.
/// </summary>
public class MainCameraRenderImg : MonoBehaviour
{
}
