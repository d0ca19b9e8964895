/// <summary>
/// Routes anchor command messages to the shared anchor model, which comes from the model manager
/// singleton. Each message name maps to one model call. Names not in the switch fall through and do
/// nothing.
/// </summary>
internal class AnchorCommand : ILCCommand
{
    public void Execute(string messageName, object data)
        {
            switch (messageName)
            {
                case "COMMAND_GET_ANCHOR_INFO":	
                    SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).GetAnchorInfo();
                    break;
                case "COMMAND_GET_ROOM_LIST":
                    SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).GetRoomList(true, null);
                    break;
                case "COMMAND_LIVE_STOP":
                    SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).LiveStop();
                    break;
                case "COMMAND_LIVE_START":
                    // Direct cast: data must be a string or null, and any other type throws
                    // InvalidCastException before the model is called.
                    SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).LiveStart((string)data);
                    break;
                case "COMMAND_LIVE_REPLAY":
                    // Same string cast as for live start. A null payload casts to null without
                    // throwing and is passed on as is.
                    SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).LiveReplay((string)data);
                    break;
                case "COMMAND_CHANGE_ROOM":
                    SingletonManager<LCModelManager>.Instance.getModel<AnchorModel>(LCModelType.Anchor).GetRandomRoom();
                    break;
            }
        }
}
