/// <summary>
/// Dispatches chat comment and voice commands. Most cases call into the comment model taken from
/// the model manager, but the voice text case only relays its payload as a view message. Unknown
/// names are ignored.
/// </summary>
internal class CommentCommand : ILCCommand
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
                case "COMMAND_GET_COMMENT":
                    // The as cast gives null rather than throwing when data is not a ChatVO, so in
                    // that case the model receives null.
                    SingletonManager<LCModelManager>.Instance.getModel<CommentModel>(LCModelType.Comment).GetComment(data as ChatVO);
                    break;
                case "COMMAND_SEND_COMMENT":
                    SingletonManager<LCModelManager>.Instance.getModel<CommentModel>(LCModelType.Comment).SendComment((string)data);
                    break;
                case "COMMAND_SEND_VOICE_REQUEST":
                    SingletonManager<LCModelManager>.Instance.getModel<CommentModel>(LCModelType.Comment).SendVoiceRequest();
                    break;
                case "COMMAND_GET_VOICE_TEXT":
                    SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_GET_VOICE_TEXT", data);
                    break;
                case "COMMAND_GET_SHORT_MESSAGE":
                    SingletonManager<LCModelManager>.Instance.getModel<CommentModel>(LCModelType.Comment).GetShortMessage();
                    break;
            }
        }
    }
