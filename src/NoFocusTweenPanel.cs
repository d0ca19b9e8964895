/*
 * Subclasses BaseTweenPanel without overrides, so the inherited behavior applies unchanged.
 */
using UnityEngine;

public class NoFocusTweenPanel : BaseTweenPanel
{
}
