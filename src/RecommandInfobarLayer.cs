/// <summary>
/// Keeps one lazily created shared instance that switches an infobar between four prebuilt state
/// objects keyed by RecommandEnum. ChangeState exits the current state, looks up the new one, calls
/// SetParam before OnStateEnter, and returns it. GetState reports the last requested key.
/// </summary>
public class RecommandInfobarLayer
{
    private BaseRecommandInfobarState currentState;
    private static RecommandInfobarLayer _instance;
    private RecommandEnum currentStateEnum = RecommandEnum.None;

    /// <summary>
    /// Filled once in the constructor, so each switch reuses the same state objects rather than
    /// creating new ones. RecommandEnum.None has no entry.
    /// </summary>
    System.Collections.Generic.Dictionary<RecommandEnum, BaseRecommandInfobarState> dic = new System.Collections.Generic.Dictionary<RecommandEnum, BaseRecommandInfobarState>();
    private RecommandInfobarLayer()
    {
        dic.Add(RecommandEnum.Both, new RecommandBothInfobarState());
        dic.Add(RecommandEnum.Introduce, new RecommandIntroduceInfobarState());
        dic.Add(RecommandEnum.Video, new RecommandVideoInfobarState());
        dic.Add(RecommandEnum.No, new RecommandNoInfobarState());
    }

    public static RecommandInfobarLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RecommandInfobarLayer();
            }
            return _instance;
        }
    }
    public BaseRecommandInfobarState ChangeState(RecommandEnum recommand)
    {
        currentStateEnum = recommand;
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        currentState = dic[recommand];
        currentState.SetParam();
        currentState.OnStateEnter();
        return currentState;
    }

    public RecommandEnum GetState()
    {
        return currentStateEnum;
    }


    /// <summary>
    /// Only drops the reference, so the next ChangeState calls no OnStateExit, while GetState still
    /// returns the last key.
    /// </summary>
    public void OnDestroy()
    {
        currentState = null;
    }

}
