    /// <summary>
    /// Forwards gift commands to the gift model obtained from the model manager: sending a gift,
    /// fetching a gift list and passing on a gift notice.
    /// </summary>
    internal class GiftCommand : ILCCommand
    {
        /// <summary>
        /// 控制器事件监听函数
        /// </summary>
        /// <param name="messageName"></param>
        /// <param name="data"></param>
        public void Execute(string messageName, object data)
        {
            switch (messageName)
            {
                case "COMMAND_SEND_GIFT":
                    // The raw payload goes to the model unchanged, and the success callback only
                    // writes a log line.
                    SingletonManager<LCModelManager>.Instance.getModel<GiftModel>(LCModelType.Gift).SendGift(data, (object jsonTxt) =>
                    {
                        UnityEngine.Debug.Log("发送礼物请求成功");
                    }, null);
                    break;
                case "COMMAND_GET_GIFT_LIST":
                    // Unboxing cast: data must be a boxed int, or this throws.
                    SingletonManager<LCModelManager>.Instance.getModel<GiftModel>(LCModelType.Gift).GetGiftList((int)data);
                    break;
                case "COMMAND_GET_GIFT_NOTICE":
                    SingletonManager<LCModelManager>.Instance.getModel<GiftModel>(LCModelType.Gift).GetGiftNotice(data as GiftNoticeVO);
                    break;
            }
        }
    }
