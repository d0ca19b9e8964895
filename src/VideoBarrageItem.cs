/*
 * One floating barrage entry: its setters fill in the text, size the background to the text width
 * plus 40, highlight entries from the logged-in user, and store a position local to the video's
 * center renderer. Each frame Update fetches any missing panel and maps that position to world
 * space. It counter-rotates the entry by the head's roll unless the gaze is within 25° of straight
 * up or down. If the point lies inside the barrage canvas on screen, it moves the entry to where a
 * camera ray meets the canvas plane; otherwise it hides the entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoBarrageItem : MonoBehaviour {

    [SerializeField]
    private Text content;
    
    [SerializeField]
    private Image currentUserBG;

    [SerializeField]
    private RectTransform contentRectTransform;

    //头像框Trm
    [SerializeField]
    private RectTransform barrageRectTransform;

    public Image barrageImg;
    public CanvasGroup isUserCanvasGroup;
    public CanvasGroup contentCanvasGroup;

    private VideoPanel videoPanel;
    private VideoInfobarPanel videoInfobarPanel;
    private HandPanel handPanel;

    private Vector3 barragePosition=Vector3.zero;
    private Ray ray =new Ray();

    public string Content
    {
        set
        {
            content.text = value;
            // Rebuilding first makes contentRectTransform.sizeDelta match the new text before it
            // is read; e.g. a 200-wide text gives a 240-wide background, with the height
            // unchanged.
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRectTransform);
            barrageRectTransform.sizeDelta = new Vector2(contentRectTransform.sizeDelta.x + 40, barrageRectTransform.sizeDelta.y);
        }
    }

    public string UserId
    {
        set
        {
            // An empty id or no logged-in user clears the highlight, which is how the pool's
            // string.Empty reset turns it off.
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(UserGlobal.USER_USERID))
            {
                currentUserBG.EMSetEnable(false);
                return;
            }
            if(value == UserGlobal.USER_USERID)
            {
                currentUserBG.EMSetEnable(true);
            }
            else
            {
                currentUserBG.EMSetEnable(false);
            }
        }
    }
    public Vector3 BarragePosition
    {
        set
        {
            barragePosition = value;
        }
    }

    void Update()
    {
        if (videoPanel == null)
        {
            videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        }
        if (videoInfobarPanel == null)
        {
            videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
        }
        if (handPanel == null)
        {
            handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
        }

        // While the barrage canvas is inactive, the item keeps its last position and visibility.
        if (!videoInfobarPanel.barrageCanvas.activeSelf)
        {
            return;
        }

        // Zero means unset, so a reset item is placed at Vector3.down; an exact zero position
        // can't be used.
        if(barragePosition == Vector3.zero)
        {
            barragePosition = Vector3.down;
        }

        Vector3 tempPosition = videoPanel.centerOverRender.transform.TransformPoint(barragePosition);

        if (Vector3.Angle(handPanel.head.forward, Vector3.up) < 25 || Vector3.Angle(handPanel.head.forward, Vector3.down) < 25)
        {
            barrageRectTransform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
        }
        else
        {
            barrageRectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -handPanel.head.localRotation.eulerAngles.z));
        }

        ray.origin = Camera.main.transform.position;
        // The direction is the world point tempPosition itself and is not normalized, so distance
        // below counts multiples of its length.
        ray.direction = tempPosition;


        if (RectTransformUtility.RectangleContainsScreenPoint(videoInfobarPanel.barrageCanvasRect, Camera.main.WorldToScreenPoint(tempPosition), Camera.main))
        {
            //这就是求相交
            float distance = 0;
            Transform temp = videoInfobarPanel.barrageCanvas.transform;
            Vector3 normal = temp.forward;
            float a = Vector3.Dot(normal, temp.position - ray.origin);
            float b = Vector3.Dot(normal, ray.direction);
            distance = a / b;
            //参数方程中，距离是标量，如果距离<0,则发生碰撞的点在视线的反向延长线上（人看过去，远点在身后）。
            if (distance < 0)
            {
                // Returning here leaves the alphas as they were on the previous frame.
                return;
            }
            barrageImg.EMSetEnable(true);
            contentCanvasGroup.alpha = 1;
            isUserCanvasGroup.alpha = 1;

            //判定交点相对于原点的位置
            Vector3 intersectionPosition = ray.origin + ray.direction * distance;
            transform.position = intersectionPosition;
        }
        else
        {

            barrageImg.EMSetEnable(false);
            contentCanvasGroup.alpha = 0;
            isUserCanvasGroup.alpha = 0;
        }
    }
}
