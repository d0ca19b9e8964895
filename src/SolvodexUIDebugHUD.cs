/*
 * Shows a frame-rate readout and a rolling log of Unity log messages on two Text children under
 * "bg". Awake publishes the component through the static Instance accessor, and Start resolves the
 * two Text references. OnEnable and OnDisable hook Application.logMessageReceived to Log, and
 * Update refreshes the FPS text about twice a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class SolvodexUIDebugHUD : MonoBehaviour
{
	private int _frames = 0;
	private float _lastFPSTime = 0;

	private ComRef<Text> _fpsText;
	private ComRef<Text> _outputText;

	private static SolvodexUIDebugHUD _instance = null;
	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		_fpsText = new ComRef<UnityEngine.UI.Text>(delegate() { return transform.Find("bg/FPS").GetComponent<UnityEngine.UI.Text>(); } );
		_outputText = new ComRef<UnityEngine.UI.Text>(delegate() { return transform.Find("bg/Output").GetComponent<UnityEngine.UI.Text>(); } );
	}

	/// <summary>
	/// The newest message goes on top and the whole text is cut to its first 200 characters, so
	/// older lines drop off the bottom. Messages that arrive before Start has run are discarded,
	/// because the reference is still null then.
	/// </summary>
	public void Log(string str)
	{
		if (_outputText == null)
			return;
		_outputText.Ref.text = str + "\n" + _outputText.Ref.text;
		_outputText.Ref.text = _outputText.Ref.text.Substring(0, Mathf.Min(200, _outputText.Ref.text.Length));
	}

	void Update()
	{
		_frames++;
		var gap = Time.realtimeSinceStartup - _lastFPSTime;
		// Example: 36 frames over a 0.6 s gap give 60.0 fps and 16.667 ms per frame.
		if ( gap > 0.5 )
		{
			var fps = (_frames / gap);
			var frameTime = (gap / _frames) * 1000.0f;
			_fpsText.Ref.text = fps.ToString("F1") + " - " + frameTime.ToString("F3") + "ms";
			_frames = 0;
			_lastFPSTime = Time.realtimeSinceStartup;
		}
	}

	public static SolvodexUIDebugHUD Instance()
	{
		return _instance;
	}

	void onLog(string log, string stack, LogType type)
	{
		Log(log);
	}

	void OnEnable() 
	{ 
		Application.logMessageReceived += onLog;
	}

	void OnDisable()
	{
		Application.logMessageReceived -= onLog;
	}
}
