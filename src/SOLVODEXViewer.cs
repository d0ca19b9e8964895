/*
 * Wraps the native bobodpn orientation sensor in a singleton component. The sensor starts when the
 * component is enabled and shuts down when it is disabled. solvodexGetPose reads the four native
 * values into fields and returns them as a Unity quaternion. StartRecenter forwards directly to
 * the native recenter.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class SOLVODEXViewer : SingletonManager<SOLVODEXViewer>
{
    [DllImport("bobodpn")]
    public static extern void GetGyroInfo(ref float x, ref float y, ref float z, ref float w);
    [DllImport("bobodpn")]
    public static extern bool GetSensorValid();
    [DllImport("bobodpn")]
    public static extern void Init();
    [DllImport("bobodpn")]
    public static extern void ShutDown();
    [DllImport("bobodpn")]
    public static extern void Recenter();

    private float x;
    private float y;
    private float z;
    private float w;

    /// <summary>
    /// One quaternion is reused, and each solvodexGetPose call overwrites all four components.
    /// </summary>
    private Quaternion solvodexQuaternion = Quaternion.identity;

    private void OnEnable()
    {
        Init();
    }

    private void OnDisable()
    {
        ShutDown();
    }

    /// <summary>
    /// Returns (x, y, -z, -w). Because q and -q give the same rotation, this equals negating x and
    /// y.
    /// </summary>
    public Quaternion solvodexGetPose()
    {
        GetGyroInfo(ref x, ref y, ref z, ref w);
        solvodexQuaternion.x = x;
        solvodexQuaternion.y = y;
        solvodexQuaternion.z = -z;
        solvodexQuaternion.w = -w;
        return solvodexQuaternion;
    }

    public void StartRecenter()
    {
        Recenter();
    }
}
