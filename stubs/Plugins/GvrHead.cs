// Stand-in for Google VR's GvrHead (the head-tracked object of the camera rig), written from the
// game's calls: centerEye (read for its rotation and axes), trackRotation (switched off while the
// hand-mode barrage input is open), and the static pitchAngle the notice and video panels read to
// follow the gaze up and down (positive when looking up: VideoType_Pano raises onHeadRise, which
// VideoInfobarPanel.__onRaiseHead takes as the head raised, when it goes above 0).
using UnityEngine;

public class GvrHead : MonoBehaviour
{
    /// <summary>
    /// Pitch of the gaze in degrees, -180..180, positive above the horizon (the engine's x
    /// rotation is positive below it); updated every frame from centerEye.
    /// </summary>
    public static float pitchAngle;

    /// <summary>
    /// Whether the head follows the device's rotation. There is no sensor here: the head turns only
    /// when something sets its rotation.
    /// </summary>
    public bool trackRotation = true;

    [SerializeField]
    private Transform eye;

    /// <summary>
    /// The eye the gaze is taken from: the one set on the rig, else the head itself.
    /// </summary>
    public Transform centerEye
    {
        get { return eye != null ? eye : transform; }
        set { eye = value; }
    }

    private void Update()
    {
        pitchAngle = -SignedAngle(centerEye.rotation.eulerAngles.x);
    }

    /// <summary>
    /// Called by GvrViewer.Recenter: the head looks straight ahead again.
    /// </summary>
    internal void ResetRotation()
    {
        transform.localRotation = Quaternion.identity;
        pitchAngle = -SignedAngle(centerEye.rotation.eulerAngles.x);
    }

    private static float SignedAngle(float degrees)
    {
        degrees = degrees % 360f;
        if (degrees > 180f)
        {
            degrees -= 360f;
        }
        else if (degrees < -180f)
        {
            degrees += 360f;
        }
        return degrees;
    }
}
