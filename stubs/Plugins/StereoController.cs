// Stand-in for Google VR's StereoController (on the main camera), written from the game's only call:
// UpdateStereoValues() after it changes GvrViewer.StereoScreenScale.
using UnityEngine;

public class StereoController : MonoBehaviour
{
    /// <summary>
    /// Re-reads the viewer's stereo settings for the eye cameras. There are no eye cameras to
    /// update here, so it does nothing.
    /// </summary>
    public void UpdateStereoValues()
    {
    }
}
