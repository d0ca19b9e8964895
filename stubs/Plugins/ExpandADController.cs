// Stand-in for the ad SDK's ExpandADController (weltaRex), written from the game's calls: the
// VideoManager and VideoPanel only add and remove handlers on its four events. There is no ad
// player here, so nothing raises them by itself; the Raise* methods let the start (or a test)
// raise one by name (Engine.SendMessage(objectName, "RaiseADLoaded", null)).
using System;
using UnityEngine;

namespace weltaRex
{
    public class ExpandADController : MonoBehaviour
    {
        public event Action ADLoaded;
        public event Action ADPlayed;
        public event Action ADPaused;
        public event Action ADEnded;

        public void RaiseADLoaded()
        {
            Raise("ADLoaded", ADLoaded);
        }

        public void RaiseADPlayed()
        {
            Raise("ADPlayed", ADPlayed);
        }

        public void RaiseADPaused()
        {
            Raise("ADPaused", ADPaused);
        }

        public void RaiseADEnded()
        {
            Raise("ADEnded", ADEnded);
        }

        private void Raise(string name, Action handlers)
        {
            Debug.Log("[ad] " + gameObject.name + " " + name);
            if (handlers != null)
            {
                handlers();
            }
        }
    }
}
