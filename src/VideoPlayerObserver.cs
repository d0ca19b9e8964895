/*
 * Observer for the VIDEO_PLAYER area; it is internal and adds no behavior.
 */
using UnityEngine;

class VideoPlayerObserver : ObserverBase
{
    public VideoPlayerObserver()
    {
    }
}
