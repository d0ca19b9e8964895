/*
 * Lazily creates one layer that maps the local, network and cache values to state objects built
 * once in the constructor. Every change goes through exit, parameter setup and enter on those
 * objects.
 */
using System.Collections.Generic;

public class IsLocalInfobarLayer
{
    private BaseIsLocalInfobarState currentState;
    /// <summary>
    /// Starts as None, which has no dictionary entry, so GetState returns None until the first
    /// change is requested.
    /// </summary>
    private IsLocalEnum currentStateEnum = IsLocalEnum.None;
    Dictionary<IsLocalEnum, BaseIsLocalInfobarState> dic = new Dictionary<IsLocalEnum, BaseIsLocalInfobarState>();

    private static IsLocalInfobarLayer _instance;

    private IsLocalInfobarLayer()
    {
        dic.Add(IsLocalEnum.Local, new LocalInfobarState());
        dic.Add(IsLocalEnum.Network, new NetworkInfobarState());
        dic.Add(IsLocalEnum.Cache, new CacheInfobarState());
    }

    public static IsLocalInfobarLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new IsLocalInfobarLayer();
            }
            return _instance;
        }
    }

    public BaseIsLocalInfobarState ChangeState(IsLocalEnum islocal)
    {
        // Recorded before the lookup, so GetState reflects the request even if the key is missing
        // and the indexer throws.
        currentStateEnum = islocal;
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        currentState = dic[islocal];
        currentState.SetParam();
        currentState.OnStateEnter();

        return currentState;
    }

    public IsLocalEnum GetState()
    {
        return currentStateEnum;
    }

    public void OnDestroy()
    {
        currentState = null;
    }
}
