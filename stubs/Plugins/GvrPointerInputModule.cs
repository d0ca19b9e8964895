// Stand-in for Google VR's GvrPointerInputModule (gaze/controller input module). The game only keeps
// a reference and switches it on and off (EMSetEnable), so it is an input module that does nothing
// by itself: the start delivers pointer events.
using UnityEngine.EventSystems;

public class GvrPointerInputModule : BaseInputModule
{
}
