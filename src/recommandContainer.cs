/*
 * Spreads one RecommandVO over an introduction card and two recommendation slots. The write-only
 * RecommandData property forwards the whole object to introduceItem and the first two list entries
 * to the up and down slots.
 */
using UnityEngine;

/// <summary>
/// 全景推荐展示
/// </summary>
public class RecommandContainer : MonoBehaviour {
    [SerializeField]
    public IntroduceItem introduceItem = default;

    [SerializeField]
    public GameObject recommandContainer = default;

    [SerializeField]
    private RecommandItem recommandUp = default;
    [SerializeField]
    private RecommandItem recommandDown = default;

    private RecommandVO _recommandData;
    public RecommandVO RecommandData {
        set {
            _recommandData = value;
            // Forwarded even when null; IntroduceItem clears itself in that case.
            introduceItem.RecommandData = _recommandData;
            if (_recommandData == null) {
                recommandUp.VideoData = null;
                recommandDown.VideoData = null;
            }
            else {
                // Count decides how many slots get data: 0 clears both and 1 fills only the upper
                // slot. A list of 3 puts [0] in the upper slot and [1] in the lower one, and [2]
                // is not shown.
                switch (_recommandData.recommandVideoList.Count) {
                    case 0:
                        recommandUp.VideoData = null;
                        recommandDown.VideoData = null;
                        break;
                    case 1:
                        recommandUp.VideoData = _recommandData.recommandVideoList[0];
                        recommandDown.VideoData = null;
                        break;
                    default:
                        recommandUp.VideoData = _recommandData.recommandVideoList[0];
                        recommandDown.VideoData = _recommandData.recommandVideoList[1];
                        break;
                }
            }
        }
    }
}
