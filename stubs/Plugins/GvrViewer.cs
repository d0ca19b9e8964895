// Stand-in for Google VR's GvrViewer, written from the game's calls: the static Instance, the
// VRModeEnabled and StereoScreenScale settings it writes, and Recenter().
using System.Collections.Generic;
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
    private static GvrViewer instance;

    /// <summary>
    /// The viewer in the scene (active or not); one is made on a new "GvrViewer" object when the
    /// scene has none.
    /// </summary>
    public static GvrViewer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindFirst();
                if (instance == null)
                {
                    instance = new GameObject("GvrViewer").AddComponent<GvrViewer>();
                }
            }
            return instance;
        }
    }

    /// <summary>Split-screen stereo rendering on or off. Nothing is drawn here.</summary>
    public bool VRModeEnabled { get; set; } = true;

    /// <summary>Render-target scale for the stereo cameras. Nothing is drawn here.</summary>
    public float StereoScreenScale { get; set; } = 1f;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Makes the current gaze direction straight ahead: every head's tracked rotation is reset.
    /// </summary>
    public void Recenter()
    {
        Debug.Log("GvrViewer.Recenter");
        foreach (GvrHead head in FindAll<GvrHead>())
        {
            head.ResetRotation();
        }
    }

    private static GvrViewer FindFirst()
    {
        List<GvrViewer> viewers = FindAll<GvrViewer>();
        return viewers.Count > 0 ? viewers[0] : null;
    }

    // Every component of type T in the scene, active or not, through the engine stand-in's roots.
    private static List<T> FindAll<T>() where T : Component
    {
        List<T> all = new List<T>();
        foreach (GameObject root in Engine.Roots)
        {
            if (root != null)
            {
                all.AddRange(root.GetComponentsInChildren<T>(true));
            }
        }
        return all;
    }
}
