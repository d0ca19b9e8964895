/*
 * Shows short notices for volume changes and for a login requirement, then hides them. A coroutine
 * that ticks once a second counts up while a notice is shown, and both notices share one
 * countdown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LockPanel : BasePanel
{
    //UI数据
    public Image loadImg;
    public Image videoLoadImg;
    public GameObject volumeObj;
    public GameObject needLoginObj;
    public Text volumeTxt;
    public Image volumeIcon;
    public Sprite[] volumeSprite;
    private const int totalTime = 2;
    private bool _timer;
    private int _index;
    private Coroutine _timerRoutine;

    /// <summary>
    /// Because the check comes before each one-second wait, a notice set between ticks goes to
    /// index 1 at the next tick, 2 a second later and 3 a second after that. At 3 both notices
    /// hide, about 2 to 3 seconds after they were set.
    /// </summary>
    IEnumerator Timer()
    {
        while (true)
        {
            if (_timer)
            {
                _index += 1;
                if (_index > totalTime)
                {
                    _timer = false;
                    _index = 0;
                    volumeObj.SetActive(false);
                    needLoginObj.SetActive(false);

                }
            }
            yield return new WaitForSeconds(1);
        }


    }

    /// <summary>
    /// The timer runs only while the panel is enabled. Disabling it keeps _timer and _index, so a
    /// pending countdown carries on after the panel is enabled again.
    /// </summary>
    private void OnEnable()
    {
        _timerRoutine = StartCoroutine(Timer());
    }

    private void OnDisable()
    {
        if (_timerRoutine != null)
        {
            StopCoroutine(_timerRoutine);
            _timerRoutine = null;
        }
    }

    /// <summary>
    /// Restarts the shared countdown. A value of 0 or less shows volumeSprite[0] with no text.
    /// Other values show volumeSprite[1] and a truncated percent, so 0.456 shows as 45%.
    /// </summary>
    public void SetVolume(float v)
    {
        _index = 0;
        _timer = true;
        volumeObj.SetActive(true);
        if (v <= 0)
        {
            volumeTxt.text = string.Empty;
            volumeIcon.sprite = volumeSprite[0];
        }

        else
        {
            volumeTxt.text = ((int)(v * 100)).ToString() + "%";
            volumeIcon.sprite = volumeSprite[1];
        }

    }
    public void SetBrightness(float v)
    {
        
    }

    /// <summary>
    /// Restarts the same countdown, so the volume notice also stays up until the login notice times
    /// out.
    /// </summary>
    public void SetLoginNotice()
    {
        _index = 0;
        _timer = true;
        needLoginObj.SetActive(true);
    }
}
