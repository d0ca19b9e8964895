/// <summary>
/// When this singleton component is destroyed, it calls OnDestroy on the shared Instance of fifteen
/// layer singletons, nine infobar layers and six hand layers, in the fixed order listed.
/// </summary>
public class UIStateLayerManager : SingletonManager<UIStateLayerManager>
{
	private void OnDestroy()
	{
        VolumeChangeInfobarLayer.Instance.OnDestroy();
        VideoTypeInfobarLayer.Instance.OnDestroy();
        VideoPlayerInfobarLayer.Instance.OnDestroy();
        SelectInfobarLayer.Instance.OnDestroy();
        RecommandInfobarLayer.Instance.OnDestroy();
        QualityEnableInfobarLayer.Instance.OnDestroy();
        IsLocalInfobarLayer.Instance.OnDestroy();
        DisplayInfobarLayer.Instance.OnDestroy();
        BrightnessChangeInfobarLayer.Instance.OnDestroy();
        HandWriteBarrageLayer.Instance.OnDestroy();
        HandVRLayer.Instance.OnDestroy();
        HandQualityLayer.Instance.OnDestroy();
        HandPanelLayer.Instance.OnDestroy();
        HandIslocalLayer.Instance.OnDestroy();
        HandFollowLayer.Instance.OnDestroy();
    }
}
