/*
 * Handles two view messages. VIEW_INIT tells PanelManager to initialize its panels.
 * VIEW_PLAY_LIVE_CAST_LANDSCAPE hands an anchor to the landscape live panel and then shows that
 * panel. InterestMessage lists these same two names.
 */
using UnityEngine;
using System.Collections.Generic; 

public class UIView : BaseView
{
    #region implemented abstract members of BaseView

    public override void HandleMessage (string messageName, object data)
    {
        switch (messageName) {


            // 初始化界面
        case "VIEW_INIT" :

            SingletonManager<PanelManager>.Instance.InitPanel();
            break;

            // 播放直播手机版
        case "VIEW_PLAY_LIVE_CAST_LANDSCAPE" : 
            // data must be an AnchorVO; if it is another type, the panel receives null. The anchor
            // is stored before ResetToMain and ShowPanel run, so the panel already holds it when
            // it is shown.
            AnchorVO vo = data as AnchorVO;

            SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).currentAnchorVO = vo;
            SingletonManager<PanelManager>.Instance.ResetToMain();
            SingletonManager<PanelManager>.Instance.ShowPanel(PanelType.LivecastLandscapePanel, false);
            break;




        }
    }


    public override List<string> InterestMessage ()
    {
        return new List<string> { 
            "VIEW_INIT",
            "VIEW_PLAY_LIVE_CAST_LANDSCAPE",
        };
    }

    #endregion
}
