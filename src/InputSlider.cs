/*
 * Declares an empty component with no fields or behaviour of its own.
 */
using UGUIExt;
using UnityEngine;
using Libs.Core;
using Libs.Utils;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputSlider : MonoBehaviour
{
}
