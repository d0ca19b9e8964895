/*
 * Bridges a native iOS video player to Unity. Static extern calls load, play, pause, seek and
 * stop, and native code calls back through five Cdecl function pointers registered in Awake. These
 * callbacks are static and raise the static OnPrepare, OnPause and OnEnd delegates once for each
 * id in a shared list, so every listener sees every id. A shared prepared flag gates the Start
 * coroutine. That coroutine wraps the native texture id in an external Texture2D, or repoints the
 * existing one, and passes it to VideoOutPut for each renderer target.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using AOT;

public class BoBoiOSPlayer : MonoBehaviour {
	public VideoOutPut VOut;

	private Texture2D _texture;

	private Texture2D texture;

	/// <summary>
	/// ID of player
	/// </summary>
	public int PlayerId;
	
	[DllImport ("__Internal")]
	private static extern void createPlayer(string url);


	[DllImport ("__Internal")]
	private static extern void videoPlay();
	[DllImport ("__Internal")]
	private static extern void videoPause();

	[DllImport ("__Internal")]
	private static extern void setCurrentPlaybackTime(float time);

	[DllImport ("__Internal")]
	private static extern void videoStop();

	[DllImport ("__Internal")]
	public static extern bool Native_IsFrameUpdated();

	/// <summary>
	/// Updates the texture.
	/// </summary>
	/// <returns>The texture.</returns>
	[DllImport ("__Internal")]
	public static extern int Native_UpdateTexture();

	[DllImport ("__Internal")]
	private static extern float UnityGetDuration();
	
	[DllImport ("__Internal")]
	private static extern float UnityGetTime();

	[DllImport ("__Internal")]
	private static extern int UnityGetVideoWidth();

	[DllImport ("__Internal")]
	private static extern int UnityGetVideoHeight();

	// Networking did change. 0:Unknown 1:None 2:Wifi 3:4G 4:3G 5:2G
	[DllImport("__Internal")]
	private static extern void UnityAddNetworkDidChangeEvent(System.IntPtr callback);
	[DllImport("__Internal")]
	private static extern void UnityRemoveNetworkDidChangeEvent();

	// Load State did change.
	[DllImport("__Internal")]
	private static extern void UnityAddLoadStateDidChangeEvent(System.IntPtr callback);
	[DllImport("__Internal")]
	private static extern void UnityRemoveLoadStateDidChangeEvent();

	// MoviePlayBack did finish.
	[DllImport("__Internal")]
	private static extern void UnityAddMoviePlayBackDidFinishEvent(System.IntPtr callback);
	[DllImport("__Internal")]
	private static extern void UnityRemoveMoviePlayBackDidFinishEvent();

	// MediaIsPreparedToPlayDidChange
	[DllImport("__Internal")]
	private static extern void UnityAddMediaIsPreparedToPlayDidChangeEvent(System.IntPtr callback);
	[DllImport("__Internal")]
	private static extern void UnityRemoveMediaIsPreparedToPlayDidChangeEvent();

	// MoviePlayBackStateDidChange 1:playing, 2:seeking, 3:pause, 4:stop, 5:interruption, 6:seekingForward, 7:seekingBackward
	[DllImport("__Internal")]
	private static extern void UnityAddMoviePlayBackStateDidChangeEvent(System.IntPtr callback);
	[DllImport("__Internal")]
	private static extern void UnityRemoveMoviePlayBackStateDidChangeEvent();

	[DllImport ("__Internal")]
	private static extern void SetPlayerTexture(System.IntPtr textureId);

	[DllImport ("__Internal")]
	private static extern void Test_UpdateTexture();

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void networkDidChange(int state);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void loadStateDidChange(int state);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void moviePlayBackDidFinish(int state);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void mediaIsPreparedToPlayDidChange();
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void moviePlayBackStateDidChange(int state);

	/// <summary>
	/// The delegates are kept in fields because native code holds only the raw pointers made from
	/// them in Awake; the fields keep the delegates reachable while the component lives.
	/// </summary>
	private  networkDidChange networkDidChangeCallback = new networkDidChange (_onNetworkChangeCallback);
	private  loadStateDidChange loadStateDidChangeCallback = new loadStateDidChange (_onLoadStateDidChange);
	private  moviePlayBackDidFinish moviePlayBackDidFinishCallback = new moviePlayBackDidFinish (_onMoviePlayBackDidFinish);
	private  mediaIsPreparedToPlayDidChange mediaIsPreparedToPlayDidChangeCallback = new mediaIsPreparedToPlayDidChange (_onMediaIsPreparedToPlayDidChange);
	private  moviePlayBackStateDidChange moviePlayBackStateDidChangeCallback = new moviePlayBackStateDidChange (_onMoviePlayBackStateDidChange);

	/// <summary>
	/// MonoPInvokeCallback lets ahead-of-time compiled static methods be called from native code;
	/// network and load-state changes are received here but do nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(networkDidChange))]
	private static void _onNetworkChangeCallback(int state) {

	}

	[MonoPInvokeCallback(typeof(loadStateDidChange))]
	private static void _onLoadStateDidChange(int state) {

	}

	[MonoPInvokeCallback(typeof(moviePlayBackDidFinish))]
	private static void _onMoviePlayBackDidFinish(int state) {
		// OnEnd is invoked once per registered id with that id; with ids 1 and 2 listed, each
		// subscriber runs twice, once for 1 and once for 2.
		foreach (int i in playerIdList) {
			if(OnEnd!=null){
				OnEnd(i);
			}
		}
	}

	[MonoPInvokeCallback(typeof(mediaIsPreparedToPlayDidChange))]
	private static void _onMediaIsPreparedToPlayDidChange() {
		// The shared flag is set before notifying, so IsReady is already true inside OnPrepare
		// handlers and the frame loop starts copying.
		_isPrepared = true;

		foreach (int i in playerIdList) {
			if(OnPrepare!=null){
				OnPrepare(i);
			}
		}

	}

	[MonoPInvokeCallback(typeof(mediaIsPreparedToPlayDidChange))]
	private static void _onMoviePlayBackStateDidChange(int state) {
		// Only state 3, listed as pause in the native state comment above, raises an event; every
		// other state is ignored.
		switch(state){
		case 1:
			break;
		case 2:
			break;
		case 3:
			foreach (int i in playerIdList) {
				if(OnPause!=null){
					OnPause(i);
				}
			}//暂停回调
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			break;
		default:
			break;
		}

	}

	//播放准备完成的回调
	public delegate void OnPreparedDelegate(int playerId);
	//播放暂停完成的回调
	public delegate void OnPauseDelegate(int playerId);

	//播放结束的回调
	public delegate void OnEndDelegate(int PlayerId);



	/// <summary>
	/// Registor when player is ready 
	/// To start play
	/// </summary>
	public static OnPreparedDelegate OnPrepare = null;

	/// <summary>
	/// Event when we pause player
	/// </summary>
	public static OnPauseDelegate OnPause = null;

	/// <summary>
	///  Event when we Reached End of stream
	/// </summary>
	public static OnEndDelegate OnEnd = null;

	/// <summary>
	/// Each Add and Remove method puts this instance's PlayerId into the shared list if it is
	/// absent, so the id stays listed even after its handlers are removed; the delegates themselves
	/// are static and shared by all instances.
	/// </summary>
	public void AddPrepareEvent(OnPreparedDelegate onPrepareDel){
		if (playerIdList.Contains (PlayerId) == false) {
			playerIdList.Add(PlayerId);
		}
		OnPrepare += onPrepareDel;
	}
	public void AddPauseEvent(OnPauseDelegate onPauseDel){
		if (playerIdList.Contains (PlayerId) == false) {
			playerIdList.Add(PlayerId);
		}
		OnPause += onPauseDel;
	}
	public void AddEndEvent(OnEndDelegate onEndDel){
		// Adding an end handler also clears the shared prepared flag, which halts frame copying
		// until the next prepared callback.
		_isPrepared = false;
		if (playerIdList.Contains (PlayerId) == false) {
			playerIdList.Add(PlayerId);
		}
		OnEnd += onEndDel;
	}

	public void RemovePrepareEvent(OnPreparedDelegate onPrepareDel){
		if (playerIdList.Contains (PlayerId) == false) {
			playerIdList.Add(PlayerId);
		}
		OnPrepare -= onPrepareDel;
	}
	public void RemovePauseEvent(OnPauseDelegate onPauseDelegate){
		if (playerIdList.Contains (PlayerId) == false) {
			playerIdList.Add(PlayerId);
		}
		OnPause -= onPauseDelegate;
	}
	public void RemoveEndEvent(OnEndDelegate onEndDelegate){
		if (playerIdList.Contains (PlayerId) == false) {
			playerIdList.Add(PlayerId);
		}
		OnEnd -= onEndDelegate;
	}

	public void Load (string url)
	{
		createPlayer(url);
	}

	public void Play ()
	{
		videoPlay();
	}

	public void Pause ()
	{
		videoPause();
	}

	/**
	 * Seek position, Do not use before OnPrepare is called
	 * Value Parameter is a Normalized value(0-1 exclusive) - Represent position on video
	 */
	public void Seek(float value){
		// Turns the 0–1 fraction into seconds for the native call: Duration is in milliseconds, so
		// for a 120000 ms video 0.25 * 120000 / 1000 = 30 seconds.
		float normalizedSeek = value * Duration/1000;
		setCurrentPlaybackTime(normalizedSeek);
	}

	public void Stop ()
	{
		_isPrepared = false;//do not called play normally, should be wait prepared event 
		// With the texture reference dropped, the frame loop creates a new external texture, at
		// the current video size, once frames flow again.
		_texture = null;
		videoStop();
	}
	
	public long Duration{
		get{
			// Native times are float seconds; multiplying by 1000 and truncating gives whole
			// milliseconds, e.g. 12.3456 s becomes 12345.
			return (long)( UnityGetDuration()*1000);
		}
	}
	
	public long Time{
		get{
			return (long)(UnityGetTime()*1000);
		}
	}
	public int Width{
		get{
			return UnityGetVideoWidth();
		}
	}
	public int Height{
		get{
			return UnityGetVideoHeight();
		}
	}
	/// <summary>
	/// This list is static, so every instance's id receives each native callback.
	/// </summary>
	private static List<int> playerIdList = new List<int>();
	private static bool _isPrepared = false;
	public bool IsReady {
		get {
			return _isPrepared;
		}
	}
	private static int _textureId=0;
	#region monobehaviour like life cycle
	/// <summary>
	/// Converts this instance's delegate fields to function pointers and registers them with the
	/// native side.
	/// </summary>
	void Awake(){

		// get the function pointers
		IntPtr pNetworkDidChangeCallback = Marshal.GetFunctionPointerForDelegate (networkDidChangeCallback);
		IntPtr pLoadStateDidChangeCallback = Marshal.GetFunctionPointerForDelegate (loadStateDidChangeCallback);
		IntPtr pMoviePlayBackDidFinishCallback = Marshal.GetFunctionPointerForDelegate (moviePlayBackDidFinishCallback);
		IntPtr pMediaIsPreparedToPlayDidChangeCallback = Marshal.GetFunctionPointerForDelegate (mediaIsPreparedToPlayDidChangeCallback);
		IntPtr pMoviePlayBackStateDidChangeCallback = Marshal.GetFunctionPointerForDelegate (moviePlayBackStateDidChangeCallback);


		// register the function pointers
		UnityAddNetworkDidChangeEvent (pNetworkDidChangeCallback);
		UnityAddLoadStateDidChangeEvent (pLoadStateDidChangeCallback);
		UnityAddMoviePlayBackDidFinishEvent (pMoviePlayBackDidFinishCallback);
		UnityAddMediaIsPreparedToPlayDidChangeEvent (pMediaIsPreparedToPlayDidChangeCallback);
		UnityAddMoviePlayBackStateDidChangeEvent (pMoviePlayBackStateDidChangeCallback);

	}

	IEnumerator Start () {
		WaitForEndOfFrame wait = new WaitForEndOfFrame();
		while (true)
		{
			yield return wait;

			// Frames are copied only when an output is set and the shared prepared flag is true;
			// the loop checks after each frame ends.
			if (VOut != null && IsReady)
			{
				if(BoBoiOSPlayer.Native_IsFrameUpdated())
				{
					
					_textureId = BoBoiOSPlayer.Native_UpdateTexture();
					// The external texture is created once from the first non-zero id, sized by
					// the native width and height, and later frames only repoint it; a zero id
					// before that leaves _texture null, and SetTexture then receives null.
					if (_texture == null && _textureId!=0) {
								
						Debug.Log ("create external texture");
						_texture =  Texture2D.CreateExternalTexture(Width,Height,TextureFormat.RGB24,false,false,(IntPtr)_textureId);
						_texture.wrapMode = TextureWrapMode.Clamp;
						_texture.filterMode = FilterMode.Bilinear;
					} else if (_texture != null) {
						_texture.UpdateExternalTexture(((IntPtr)_textureId));
					}
					
					VOut.SetTexture(_texture);
					
					// Resets Unity's cached graphics state, since the native update may have
					// changed it.
					GL.InvalidateState();
				}
				GL.InvalidateState();
			}
		}
	}

	void Update () {

	}
	#endregion


}

/// <summary>
/// Serializable so the target objects can be assigned in the inspector as part of the player
/// component.
/// </summary>
[System.Serializable]
public class VideoOutPut{
	public GameObject[] VOuts;

	public void SetTexture(Texture2D tex)
	{
		// Null entries are skipped; a CanvasRenderer takes priority over a MeshRenderer, and an
		// object with neither is only logged.
		foreach (GameObject item in VOuts) {
			if(item==null){
				continue;
			}
			if(item.GetComponent<CanvasRenderer>()!=null){
				item.GetComponent<CanvasRenderer>().SetTexture(tex);
			}else if(item.GetComponent<MeshRenderer>()!=null){
				// Reading .material gives this renderer its own material instance, so other
				// objects sharing the material are not changed.
				item.GetComponent<MeshRenderer>().material.mainTexture = tex;
			}else{
				Debug.Log("Error vouts : "+ item.name);
			}
		}
	}

}
