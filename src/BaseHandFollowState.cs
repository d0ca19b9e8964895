/// <summary>
/// 左下角图标关注状态基类
/// </summary>
public class BaseHandFollowState : AbstractState
{
    //定义手盘
    protected HandPanel handPanel;
        
    /// <summary>
    /// Caches the HandPanel, which every subclass reads in OnStateEnter, so this must run before
    /// the state is entered.
    /// </summary>
    public override void SetParam()
    {
        //1、获取手盘
        handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
    }
    
    /// <summary>
    /// No-op defaults; the follow states override enter and exit.
    /// </summary>
    public override void OnStateEnter() { }
    public override void OnStateBreathe() { }
    public override void OnStateExit() { }
}
