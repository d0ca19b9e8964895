/*
 * Observer for the VIDEO_LIST area; it uses ObserverBase's listener handling unchanged.
 */
using UnityEngine;

public class VideoListObserver : ObserverBase
{
    public VideoListObserver()
    {
    }
}
