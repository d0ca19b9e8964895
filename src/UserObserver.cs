/*
 * Observer for the USER area; it adds nothing to ObserverBase's listener handling.
 */
using UnityEngine;

public class UserObserver : ObserverBase
{
    public UserObserver()
    {
    }
}
