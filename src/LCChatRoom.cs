/*
 * Runs a live-room chat panel and an arrival banner. HandleMessage takes a pooled line object for
 * the message's chat type, parents it under ChatRoom, animates it in and fills it. It keeps
 * chatList and chatTypeList in step so ReturnChatObj can give the oldest line back to the pool of
 * its own type. The oldest line is returned once more than ChatCount are shown, and HideItemTimer
 * returns all lines after about seventeen quiet seconds. HandleUserComein queues arrivals that the
 * Comein coroutine shows one at a time; ChatRoomEnter starts both coroutines and ChatRoomExit
 * stops them.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LCChatRoom : MonoBehaviour
{
    public GameObject ChatRoom;
    /// <summary>
    /// Seconds counted by HideItemTimer since the last message; HandleMessage sets it back to 0.
    /// </summary>
    private int timerCount;

    /// <summary>
    /// Most lines kept on screen: with the default 4, adding a fifth returns the oldest, leaving
    /// four.
    /// </summary>
    public int ChatCount = 4;
    /// <summary>
    /// Shown line objects, oldest first; chatTypeList holds the ChatType of the entry at the same
    /// index so each one can go back to its matching pool.
    /// </summary>
    private List<GameObject> chatList = new List<GameObject>();
    private List<ChatType> chatTypeList = new List<ChatType>();

    /// <summary>
    /// One cached wait, reused on every tick of HideItemTimer instead of allocating a new one each
    /// second.
    /// </summary>
    WaitForSeconds waitForSecond = new WaitForSeconds(1.0f);
    #region 用户进入
    public RectTransform userEnterRect;
    public Image userLevelSprite;
    public Text userText;
    public Text userLevel;
    [Header("用户进入")]
    public Queue<UserComeinVO> ComeinQueue = new Queue<UserComeinVO>();
    public Sprite highLevelUserBG;
    public Sprite lowLevelUserBG;
    /// <summary>
    /// Seconds each arrival banner stays visible before the next one is shown.
    /// </summary>
    public float ComeinDelay = 5.0f;
    #endregion

    #region 快捷消息
    [Header("快捷消息")]
    public GameObject shortMessageContainer;
    #endregion

    /// <summary>
    /// Any incoming message resets the idle count. Every branch follows the same steps: take an
    /// item from the pool for its type, parent it under ChatRoom, zero its rect and rotation, and
    /// start it flat (Y scale 0). It then grows to full height in 0.3 s while its CanvasGroup fades
    /// to 1 in 0.5 s, is appended to chatList, and has its component filled.
    /// </summary>
    public void HandleMessage(int userLevel, string nickName, string comment, ChatType chatType)
    {
        timerCount = 0;
        if (chatType == ChatType.UserChat)
        {
            GameObject chatItem = SingletonManager<LCPoolManager>.Instance.GetPool<ChatItemPool>(LCPoolManager.PoolType.ChatItem).GetObject();
            SingletonManager<LCPoolManager>.Instance.SetObject(chatItem, ChatRoom.transform);
            SingletonManager<LCPoolManager>.Instance.SetRect(chatItem, new Vector3(0, 0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                new Vector2(0, 0));
            chatItem.transform.localRotation = Quaternion.Euler(0, 0, 0);
            chatItem.transform.localScale = new Vector3(1, 0, 1);
            chatItem.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            chatItem.transform.DOScaleY(1, 0.3f);
            chatList.Add(chatItem);
            chatItem.GetComponent<LCChatItem>().UserLevel = userLevel;
            chatItem.GetComponent<LCChatItem>().NickName = nickName;
            chatItem.GetComponent<LCChatItem>().Comment = comment;
        }
        else if (chatType == ChatType.AnchorChat)
        {
            GameObject chatItem = SingletonManager<LCPoolManager>.Instance.GetPool<ChatAnchorItemPool>(LCPoolManager.PoolType.ChatAnchorItem).GetObject();
            SingletonManager<LCPoolManager>.Instance.SetObject(chatItem, ChatRoom.transform);
            SingletonManager<LCPoolManager>.Instance.SetRect(chatItem, new Vector3(0, 0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                new Vector2(0, 0));
            chatItem.transform.localRotation = Quaternion.Euler(0, 0, 0);
            chatItem.transform.localScale = new Vector3(1, 0, 1);
            chatItem.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            chatItem.transform.DOScaleY(1, 0.3f);
            chatList.Add(chatItem);
            chatItem.GetComponent<LCAnchorChatItem>().UserLevel = userLevel;
            chatItem.GetComponent<LCAnchorChatItem>().NickName = nickName;
            chatItem.GetComponent<LCAnchorChatItem>().Comment = comment;
        }
        else if (chatType == ChatType.GiftInfo)
        {
            // Gift comments carry an id and a count separated by '*': for "12*3" the id is 12 and
            // the line reads 送了3个 followed by the name the gift model holds for 12. An empty id
            // becomes -1, and an id missing from the model drops the message without adding a
            // line.
            string[] giftInfo = comment.Split('*');
            int giftId = string.IsNullOrEmpty(giftInfo[0]) ? -1 : System.Convert.ToInt32(giftInfo[0]);
            Dictionary<int, string> giftDic = SingletonManager<LCModelManager>.Instance.getModel<GiftModel>(LCModelType.Gift).giftIdNameDic;
            string giftName = string.Empty;
            if (giftDic.ContainsKey(giftId))
            {
                giftName = giftDic[giftId];
                Debug.Log("礼物名称" + giftName);
            }
            else
            {
                return;
            }

            GameObject chatItem = SingletonManager<LCPoolManager>.Instance.GetPool<ChatGiftItemPool>(LCPoolManager.PoolType.ChatGiftItem).GetObject();
            SingletonManager<LCPoolManager>.Instance.SetObject(chatItem, ChatRoom.transform);
            SingletonManager<LCPoolManager>.Instance.SetRect(chatItem, new Vector3(0, 0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
               new Vector2(0, 0));
            chatItem.transform.localRotation = Quaternion.Euler(0, 0, 0);
            chatItem.transform.localScale = new Vector3(1, 0, 1);
            chatItem.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            chatItem.transform.DOScaleY(1, 0.3f);
            chatList.Add(chatItem);
            chatItem.GetComponent<LCGiftChatItem>().UserLevel = userLevel;
            chatItem.GetComponent<LCGiftChatItem>().NickName = nickName;
            string txt = "送了" + giftInfo[1] + "个" + giftName;
            chatItem.GetComponent<LCGiftChatItem>().Comment = txt;
        }
        else if (chatType == ChatType.RoomNotice)
        {
            GameObject chatItem = SingletonManager<LCPoolManager>.Instance.GetPool<ChatRoomNoticePool>(LCPoolManager.PoolType.ChatRoomNotice).GetObject();
            SingletonManager<LCPoolManager>.Instance.SetObject(chatItem, ChatRoom.transform);
            SingletonManager<LCPoolManager>.Instance.SetRect(chatItem, new Vector3(0, 0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                new Vector2(0, 0));
            chatItem.transform.localRotation = Quaternion.Euler(0, 0, 0);
            chatItem.transform.localScale = new Vector3(1, 0, 1);
            chatItem.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            chatItem.transform.DOScaleY(1, 0.3f);
            chatList.Add(chatItem);
            chatItem.GetComponent<LCRoomNoticeChatItem>().Info = comment;
        }
        else if (chatType == ChatType.SystemNotice)
        {
            GameObject chatItem = SingletonManager<LCPoolManager>.Instance.GetPool<ChatSystemNoticePool>(LCPoolManager.PoolType.ChatSystemNotice).GetObject();
            SingletonManager<LCPoolManager>.Instance.SetObject(chatItem, ChatRoom.transform);
            SingletonManager<LCPoolManager>.Instance.SetRect(chatItem, new Vector3(0, 0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
                new Vector2(0, 0));
            chatItem.transform.localRotation = Quaternion.Euler(0, 0, 0);
            chatItem.transform.localScale = new Vector3(1, 0, 1);
            chatItem.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            chatItem.transform.DOScaleY(1, 0.3f);
            chatList.Add(chatItem);
            chatItem.GetComponent<LCSystemNoticeChatItem>().Info = comment;
        }
        else if (chatType == ChatType.UserGuardChat)
        {
            GameObject chatItem = SingletonManager<LCPoolManager>.Instance.GetPool<ChatGuardItemPool>(LCPoolManager.PoolType.ChatGuardItem).GetObject();
            SingletonManager<LCPoolManager>.Instance.SetObject(chatItem, ChatRoom.transform);
            SingletonManager<LCPoolManager>.Instance.SetRect(chatItem, new Vector3(0, 0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0),
               new Vector2(0, 0));
            chatItem.transform.localRotation = Quaternion.Euler(0, 0, 0);
            chatItem.transform.localScale = new Vector3(1, 0, 1);
            chatItem.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
            chatItem.transform.DOScaleY(1, 0.3f);
            chatList.Add(chatItem);
            chatItem.GetComponent<LCGuardChatItem>().UserLevel = userLevel;
            chatItem.GetComponent<LCGuardChatItem>().NickName = nickName;
            chatItem.GetComponent<LCGuardChatItem>().Comment = comment;
        }
        // Only a type that added a line is recorded, so a chatType none of the branches handle
        // (ChatType.None) leaves the two lists in step.
        if (chatTypeList.Count < chatList.Count)
            chatTypeList.Add(chatType);

        // Keeps at most ChatCount lines; removing one per call is enough because each call adds at
        // most one.
        if (chatList.Count > ChatCount)
            ReturnChatObj();
    }

    /// <summary>
    /// Counts whole seconds. Because HandleMessage resets timerCount, the panel is emptied only
    /// after 17 ticks (about 17 seconds) with no new message, and then counting restarts.
    /// </summary>
    IEnumerator HideItemTimer()
    {
        while (true)
        {
            yield return waitForSecond;
            timerCount++;
            if (timerCount > 16)
            {
                timerCount = 0;
                // The count is read first because each ReturnChatObj shrinks chatList; looping on
                // chatList.Count directly would stop halfway.
                int ListCount = chatList.Count;
                for (int i = 0; i < ListCount; i++)
                {
                    ReturnChatObj();
                }
            }
        }
    }

    #region 用户聊天对象对象池回收
    /// <summary>
    /// Gives the oldest line back to the pool matching its recorded type, then drops the head of
    /// both lists so they stay aligned. It reads chatTypeList[0] before the count check, so it must
    /// only be called while at least one line is shown.
    /// </summary>
    private void ReturnChatObj()
    {
        switch (chatTypeList[0])
        {
            case ChatType.UserChat:
                SingletonManager<LCPoolManager>.Instance.GetPool<ChatItemPool>(LCPoolManager.PoolType.ChatItem).ReturnObject(chatList[0]);
                break;
            case ChatType.AnchorChat:
                SingletonManager<LCPoolManager>.Instance.GetPool<ChatAnchorItemPool>(LCPoolManager.PoolType.ChatAnchorItem).ReturnObject(chatList[0]);
                break;
            case ChatType.GiftInfo:
                SingletonManager<LCPoolManager>.Instance.GetPool<ChatGiftItemPool>(LCPoolManager.PoolType.ChatGiftItem).ReturnObject(chatList[0]);
                break;
            case ChatType.RoomNotice:
                SingletonManager<LCPoolManager>.Instance.GetPool<ChatRoomNoticePool>(LCPoolManager.PoolType.ChatRoomNotice).ReturnObject(chatList[0]);
                break;
            case ChatType.SystemNotice:
                SingletonManager<LCPoolManager>.Instance.GetPool<ChatSystemNoticePool>(LCPoolManager.PoolType.ChatSystemNotice).ReturnObject(chatList[0]);
                break;
            case ChatType.UserGuardChat:
                SingletonManager<LCPoolManager>.Instance.GetPool<ChatGuardItemPool>(LCPoolManager.PoolType.ChatGuardItem).ReturnObject(chatList[0]);
                break;
        }
        if (chatTypeList.Count != 0)
        {
            chatTypeList.RemoveAt(0);
            chatList.RemoveAt(0);
        }
    }
    #endregion

    /// <summary>
    /// Starts both coroutines by name, which is what lets ChatRoomExit stop them with
    /// StopCoroutine(string).
    /// </summary>
    public void ChatRoomEnter()
    {
        StartCoroutine("Comein");
        StartCoroutine("HideItemTimer");
    }

    /// <summary>
    /// Stops the banner loop and the idle timer and cancels any pending Invoke of Test; lines
    /// already shown and queued arrivals stay until Clear.
    /// </summary>
    public void ChatRoomExit()
    {
        CancelInvoke("Test");
        StopCoroutine("Comein");
        StopCoroutine("HideItemTimer");
    }

    #region 用户进入
    public void HandleUserComein(UserComeinVO userComeinVO)
    {
        // Skips an arrival already queued, including the one currently on the banner, since that
        // one is only peeked and not yet dequeued.
        if (ComeinQueue.Contains(userComeinVO) == false)
            ComeinQueue.Enqueue(userComeinVO);
    }
    private string[] cominTxt = { "大驾光临", "闪亮登场", "进入房间" };
    private WaitForEndOfFrame waitOneFrame = new WaitForEndOfFrame();
    /// <summary>
    /// Runs forever: while arrivals wait, it shows the head for ComeinDelay seconds, hides it and
    /// dequeues it, then polls once per frame for more.
    /// </summary>
    IEnumerator Comein()
    {
        while (true)
        {
            while (ComeinQueue.Count > 0)
            {
                UserComeinVO userComeinVO = ComeinQueue.Peek();
                // Level 3 and up get the bright background and a random phrase; Random.Range(0,3)
                // on ints returns 0, 1 or 2, one of the three entries of cominTxt.
                if (userComeinVO.level >= 3)
                {
                    userEnterRect.GetComponent<Image>().sprite = highLevelUserBG;
                    userText.text = "<color=#ffd544>" + userComeinVO.userName + " " + cominTxt[UnityEngine.Random.Range(0,3)] + "</color>";
                }
                else
                {
                    userEnterRect.GetComponent<Image>().sprite = lowLevelUserBG;
                    userText.text = "<color=#dedede>" + userComeinVO.userName + " 进入房间！</color>";
                }

                // Forces the text to resize to its new content now, so the sizeDelta read next
                // belongs to this name rather than the previous one.
                LayoutRebuilder.ForceRebuildLayoutImmediate(userText.GetComponent<RectTransform>());

                // The banner is the text size plus padding: text of 200 by 40 gives a banner of
                // 284 by 68.
                Vector2 finalSize = new Vector2(userText.GetComponent<RectTransform>().sizeDelta.x + 84f,
                    userText.GetComponent<RectTransform>().sizeDelta.y + 28f);

                userEnterRect.sizeDelta = finalSize;

                userLevelSprite.sprite = UserLevelSprite(userComeinVO.level);
                // Level -1 shows the tourist sprite with no number.
                if (userComeinVO.level != -1)
                    userLevel.text = "<color=#ffffff>" + userComeinVO.level.ToString() + "</color>";
                else
                    userLevel.text = string.Empty;

                userEnterRect.GetComponent<CanvasGroup>().alpha = 1;
                userEnterRect.GetComponent<CanvasGroup>().blocksRaycasts = true;
                // Zero-duration tweens snap scale Y and alpha to 0, so each arrival replays the
                // grow and fade-in from the start.
                userEnterRect.transform.DOScaleY(0, 0f);
                userEnterRect.GetComponent<CanvasGroup>().DOFade(0, 0f);
                userEnterRect.transform.DOScaleY(1, 0.3f);
                userEnterRect.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.OutQuad);
                yield return new WaitForSeconds(ComeinDelay);
                userEnterRect.GetComponent<CanvasGroup>().alpha = 0;
                userEnterRect.GetComponent<CanvasGroup>().blocksRaycasts = false;
                // Guards against Clear having emptied the queue during the wait, which would make
                // Dequeue throw.
                if (ComeinQueue.Count != 0)
                    ComeinQueue.Dequeue();
            }
            yield return waitOneFrame;
        }
    }
    /// <summary>
    /// Maps a level to a badge in bands of five. -1 is a tourist, and any other level up to 2 (0
    /// and other negatives included) uses the 1–2 badge. A level of 7 falls in 6–10, and every
    /// level above 50 reuses the 46–50 badge.
    /// </summary>
    private Sprite UserLevelSprite(int UserLevel)
    {
        if (UserLevel == -1)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.tourist;
        }
        else if (UserLevel <= 2)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_1_2;
        }
        else if (UserLevel >= 3 && UserLevel <= 5)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_3_5;
        }
        else if (UserLevel >= 6 && UserLevel <= 10)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_6_10;
        }
        else if (UserLevel >= 11 && UserLevel <= 15)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_11_15;
        }
        else if (UserLevel >= 16 && UserLevel <= 20)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_16_20;
        }
        else if (UserLevel >= 21 && UserLevel <= 25)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_21_25;
        }
        else if (UserLevel >= 26 && UserLevel <= 30)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_26_30;
        }
        else if (UserLevel >= 31 && UserLevel <= 35)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_31_35;
        }
        else if (UserLevel >= 36 && UserLevel <= 40)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_36_40;
        }
        else if (UserLevel >= 41 && UserLevel <= 45)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_41_45;
        }
        else if (UserLevel >= 46 && UserLevel <= 50)
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_46_50;
        }
        else
        {
            return SingletonManager<VeltaTiaResourceManager>.Instance.userLevel_46_50;
        }
    }
    #endregion

    #region 快捷消息
    /// <summary>
    /// A null or empty list leaves the current quick messages in place; otherwise the container
    /// replaces them with the new list.
    /// </summary>
    public void RefreshShortMessageList(List<object> shortMessageItemList)
    {
        if (shortMessageItemList == null)
            return;
        if (shortMessageItemList.Count > 0)
        {
            shortMessageContainer.GetComponent<LCShortMessageContainer>().AddItem(shortMessageItemList);
        }
    }
    #endregion

    #region Test
    private string[] randomComment = { "提供多套开源UI模板", "历经8万多家企业和App客户验证，覆盖手机终端5.64亿台，完美适配所有中高低端安卓及iOS机型", "先进的IM长连接技术，即使是弱网络或是用户关闭应用，仍然可及时收到客服推送的消息，消息必达，绝不丢单App电量流量极致优化针对移动环境对连接技术进行了极致优化。", "一个全能的工作台，让客服工作事半功倍", "机器人与人工客服之间无缝调度,切换至人工客服后依然可以使用智能应答简化搜索提高服务效率" };
    private ChatType[] randomChatType = { ChatType.UserChat, ChatType.AnchorChat, ChatType.GiftInfo, ChatType.RoomNotice, ChatType.SystemNotice };
    /// <summary>
    /// Builds a random chat message and a random arrival and sends them through the message center.
    /// Random.Range(0,5) picks one of the five entries in each array, so UserGuardChat is never
    /// produced here, and arrival levels run from 1 to 6.
    /// </summary>
    public void Test()
    {
        ChatVO chatVO = new ChatVO();
        chatVO.chatType = randomChatType[UnityEngine.Random.Range(0, 5)];
        chatVO.nickName = "111";
        chatVO.userLevel = 20;
        chatVO.comment = randomComment[UnityEngine.Random.Range(0, 5)];

        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_COMMENT", chatVO);

        UserComeinVO userComeinVO = new UserComeinVO();
        userComeinVO.userName = "TestUserName";
        userComeinVO.level = UnityEngine.Random.Range(1, 7);
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_USER_COME_IN", userComeinVO);
    }
    #endregion

    /// <summary>
    /// Returns every shown line to its pool, then hides the arrival banner and empties its queue.
    /// The coroutines keep running, so new messages still appear afterwards.
    /// </summary>
    public void Clear()
    {
        int ListCount = chatList.Count;
        for (int i = 0; i < ListCount; i++)
        {
            ReturnChatObj();
        }
        //用户进入
        userEnterRect.transform.DOScaleY(0, 0f);
        userEnterRect.GetComponent<CanvasGroup>().DOFade(0, 0f);
        userEnterRect.GetComponent<CanvasGroup>().alpha = 0;
        userEnterRect.GetComponent<CanvasGroup>().blocksRaycasts = false;
        ComeinQueue.Clear();


    }
}
