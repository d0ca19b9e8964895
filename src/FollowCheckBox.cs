using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关注按钮扩展
/// </summary>
public class FollowCheckBox : LCBaseCheckBox
{

}
