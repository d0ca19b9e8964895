    /// <summary>
    /// Handles startup and the start of a live cast. Initialisation only notifies the view.
    /// Starting a cast first copies the chosen anchor's details into the shared anchor model, then
    /// tells the view to play in landscape.
    /// </summary>
    public class StartCommand
            : ILCCommand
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
                case "COMMAND_INIT":
                    SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_INIT", null);
                    break;
                case "COMMAND_START_PLAY_LIVE_CAST":
                    // Data must be an AnchorVO. Any other payload gives null, and the field reads
                    // below then throw NullReferenceException.
                    AnchorVO _info = data as AnchorVO;
                    AnchorModel _anchorModel = SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor);
                    _anchorModel.CurrentAnchorId = _info.anchorId;
                    _anchorModel.CurrentLiveURL = _info.liveUrl;
                    _anchorModel.CurrentAnchorName = _info.anchorName;
                    _anchorModel.CurrentAnchorHeadImg = _info.headImg;
                    _anchorModel.CurrentAnchorPost = _info.post;
                    _anchorModel.CurrentStat = _info.stat;
                    // The room id is cleared rather than taken from the payload, so no earlier
                    // room id stays on the model for this cast.
                    _anchorModel.CurrentRoomId = null;
                    _anchorModel.CurrentMode = _info.mode;
                    SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_PLAY_LIVE_CAST_LANDSCAPE", data);
                    break;

            }
        }
    }
