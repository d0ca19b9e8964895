/*
 * Singleton MonoBehaviour that lets other code start and stop coroutines through thin wrappers
 * over Unity's StartCoroutine and StopCoroutine, and that also holds a few routines of its own.
 * The volume and brightness routines loop until stopped. Once a second, each one steps the current
 * data environment and sends the new value as a string through VELTATIAManager. Because these
 * routines are private, they can only be reached through the string overloads. ChangeOri queues
 * orientation changes behind the isChangeOri flag, so only one change runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LCCoroutineManager : SingletonManager<LCCoroutineManager> {

    private bool isChangeOri;

    /// <summary>
    /// A single cached wait object is reused by all four loops.
    /// </summary>
    WaitForSeconds waitForOneSecond = new WaitForSeconds(1.0f);

	public void LCStartCoroutine(IEnumerator routine)
	{
		StartCoroutine (routine);
	}

	/// <summary>
	/// The string form looks the method up by name on this component, so it can start the private
	/// routines below. A null value selects the parameterless call, so null can't be passed as an
	/// argument.
	/// </summary>
	public void LCStartCoroutine(string routine, object value = null)
	{
		if (value != null)
		{
			StartCoroutine(routine, value);
		}
		else
		{
			StartCoroutine(routine);
		}
    }

    public void LCStopCoroutine(UnityEngine.Coroutine routine)
    {
        StopCoroutine(routine);
    }

    /// <summary>
    /// Stopping by name only affects routines that were started by name.
    /// </summary>
    public void LCStopCoroutine(string routine)
    {
        StopCoroutine(routine);
    }

    public void LCStopCoroutine(System.Collections.IEnumerator routine)
    {
        StopCoroutine(routine);
    }

    IEnumerator VolumeUpCoroutine()
    {
        // Runs until stopped by name, for example with LCStopCoroutine("VolumeUpCoroutine"). The
        // first step happens before the first wait, so the change is immediate.
        while (true)
        {
            Debug.Log("增加音量");
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.VolumeUp();
            SingletonManager<VELTATIAManager>.Instance.SendVolume(SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.GetVolume().ToString());
            yield return waitForOneSecond;
        }
    }

    IEnumerator VolumeDownCoroutine()
    {
        while (true)
        {
            Debug.Log("减少音量");
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.VolumeDown();
            SingletonManager<VELTATIAManager>.Instance.SendVolume(SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.GetVolume().ToString());
            yield return waitForOneSecond;
        }
    }

    IEnumerator BrightnessUpCoroutine()
    {
        while (true)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.BrightnessUp();
            SingletonManager<VELTATIAManager>.Instance.SendBrightness(SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.GetBrightness().ToString());
            yield return waitForOneSecond;
        }
    }

    IEnumerator BrightnessDownCoroutine()
    {
        while (true)
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.BrightnessDown();
            SingletonManager<VELTATIAManager>.Instance.SendBrightness(SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.GetBrightness().ToString());
            yield return waitForOneSecond;
        }
    }

    /// <summary>
    /// Callers must run this as a coroutine. While another change is in progress, it waits one end
    /// of frame at a time.
    /// </summary>
    public IEnumerator ChangeOri(ScreenOrientation Ori)
    {
        while (isChangeOri)
        {
            yield return new WaitForEndOfFrame();
        }
        isChangeOri = true;
        if (Screen.orientation == Ori)
        {
            isChangeOri = false;
            yield break;
        }
        // The assignment's value is yielded, so the routine resumes on a later frame before the
        // flag is cleared.
        yield return Screen.orientation = Ori;
        isChangeOri = false;
    }
}
