/// <summary>
/// The ten panels under PanelManager, one per BasePanel class.
/// </summary>
public enum PanelType
{
    MainPgePanel,
    ListPagePanel,
    VideoPanel,
    VideoInfobarPanel,
    HandPanel,
    NoticePanel,
    LockPanel,
    PhoneInfoPanel,
    LivecastLandscapePanel,
    LivecastInfoPanel
}
