/*
 * Fills one introduction card from a RecommandVO. Assigning RecommandData rewrites the video name
 * and summary, and shows either the uploader's avatar and nickname or a logo. Null data and
 * isUserVideo decide which branch runs, and images are fetched through NetworkManager.LoadImg.
 */
using Libs.Core;
using Libs.Utils;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 每个单独介绍ITEM
/// </summary>
public class IntroduceItem : MonoBehaviour {
    [SerializeField]
    private Text videName = default;
    [SerializeField]
    private RawImage avatar = default;
    [SerializeField]
    private Text anchorName = default;
    [SerializeField]
    private RawImage logo = default;
    [SerializeField]
    private Text summary = default;
    [SerializeField]
    private ImmersionButton collect = default;

    private RecommandVO _recommandData;
    public RecommandVO RecommandData {
        get {
            return _recommandData;
        }
        set {
            _recommandData = value;
            // Null data clears both texts, shows the avatar and name objects, hides the logo and
            // disables the collect button.
            if (RecommandData == null) {
                videName.text = string.Empty;
                avatar.gameObject.EMSetActive(true);
                anchorName.gameObject.EMSetActive(true);
                logo.gameObject.EMSetActive(false);
                summary.text = string.Empty;
                collect.Enable = false;
            }
            else {
                videName.text = _recommandData.videoName;
                // User videos show the avatar and nickname and hide the logo; other videos do the
                // reverse, so with non-null data exactly one of the two images is shown.
                if (_recommandData.isUserVideo) {
                    avatar.gameObject.EMSetActive(true);
                    anchorName.gameObject.EMSetActive(true);
                    logo.gameObject.EMSetActive(false);
                    string avatarUrl = _recommandData.avatar;
                    SingletonManager<NetworkManager>.Instance.LoadImg(avatar, avatarUrl);

                    // The avatar object stays active either way; only its EMSetEnable state
                    // follows the URL, so a null or empty avatar URL leaves the image turned off.
                    if (string.IsNullOrEmpty(_recommandData.avatar)) {
                        avatar.EMSetEnable(false);
                    }
                    else {
                        avatar.EMSetEnable(true);
                    }
                    anchorName.text = _recommandData.nickName;
                }
                else {
                    avatar.gameObject.EMSetActive(false);
                    anchorName.gameObject.EMSetActive(false);
                    logo.gameObject.EMSetActive(true);

                    string logoUrl = _recommandData.logo;
                    SingletonManager<NetworkManager>.Instance.LoadImg(logo, logoUrl);

                    // Same rule as the avatar: a null or empty logo URL turns the logo image off.
                    if (string.IsNullOrEmpty(_recommandData.logo)) {
                        logo.EMSetEnable(false);
                    }
                    else {
                        logo.EMSetEnable(true);
                    }
                }

                // Summary is written for both kinds of video, while anchorName.text is only
                // written on the user branch.
                summary.text = _recommandData.summary;
            }
        }
    }
}
