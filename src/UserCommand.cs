    /// <summary>
    /// Dispatches user commands. The follow, balance, profile and mute cases call the user model.
    /// The count and membership cases use the anchor and rank models. The kick, block, login-state
    /// and user-entry cases only pass a view message on. A member joining both updates the rank
    /// model and re-sends the user-entry command through the message center. Unknown names are
    /// ignored.
    /// </summary>
    internal class UserCommand : ILCCommand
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
                case "COMMAND_FOLLOW_ANCHOR":
                    SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).FollowAnchor();
                    break;
                case "COMMAND_DELETE_FOLLOW":
                    SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).DeleteFollow();
                    break;
                case "COMMAND_CHECK_FOLLOW":
                    SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).CheckFollow();
                    break;
                case "COMMAND_INIT_USER_INFO":
                    SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).InitUserInfo();
                    break;
                case "COMMAND_GET_USER_COME_IN":
                    SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_GET_USER_COME_IN", data);
                    break;
                case "COMMAND_GET_USER_COUNT":
                    // The user count is requested from the anchor model, not the user model.
                    SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).GetUserCount();
                    break;
                case "COMMAND_MEMBER_ADD":
                    SingletonManager<LCModelManager>.Instance.getModel<RankModel>(LCModelType.Rank).MemberAdd();
                    // Runs after MemberAdd, so the rank model is updated before the user-entry
                    // command is sent with the same payload.
                    SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_GET_USER_COME_IN", data);
                    break;
                case "COMMAND_MEMBER_LEAVE":
                    SingletonManager<LCModelManager>.Instance.getModel<RankModel>(LCModelType.Rank).MemberLeave();
                    break;
                case "COMMAND_OP_KICK":
                    // Kick and block send null to the view whatever data arrived.
                    SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_OP_KICK", null);
                    break;
                case "COMMAND_OP_MUTE":
                    UserModel userModel = SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User);
                    // Data must be a MuteVO. Anything else gives null, and reading the flag below
                    // then throws.
                    MuteVO _mute = data as MuteVO;
                    // Only the exact strings "1" and "True" mute. Anything else, including "0",
                    // "true" or an empty string, removes the mute.
                    if (_mute.isMute == "1" || _mute.isMute == "True")
                    {
                        userModel.AddMuteAnchor(_mute.anchorId);
                    }
                    else
                    {
                        userModel.RemoveMuteAnchor(_mute.anchorId);
                    }
                    break;
                case "COMMAND_OP_BLOCK":
                    SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_OP_BLOCK", null);
                    break;
                case "COMMAND_GET_BALANCE":
                    SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).GetBalance();
                    break;
                case "COMMAND_REFRESH_BALANCE":
                    SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).RefreshBalance();
                    break;
                case "COMMAND_LOGINSTATE_CHANGE":
                    // Direct cast: a payload that is not a string throws InvalidCastException
                    // before anything is sent.
                    string _loginState = (string)data;
                    SingletonManager<LCMessageCenter>.Instance.LCSendMessage("VIEW_LONGINSTATE_CHANGE", _loginState);
                    break;
                case "COMMAD_CHECK_MUTE":
                    SingletonManager<LCModelManager>.Instance.getModel<UserModel>(LCModelType.User).SetMuteAnchor();
                    break;
            }
        }
    }
