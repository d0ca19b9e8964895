// The references the scene and the prefabs would have set (the inspector's work), made by one
// generic helper: it walks the game's components by reflection and gives every serialized field of
// an engine object type that is still empty a blank placeholder:
//   - a GameObject field gets a child GameObject named after the field;
//   - a Component field of type T gets the scene's one component of that type when it is a scene
//     object (a manager, a panel, the camera rig's parts, the input modules), else a child named
//     after the field carrying a T (concrete types only: Graphic gives an Image, Renderer a
//     MeshRenderer, Texture a Texture2D); an Image or RawImage placeholder shows a blank sprite or
//     texture named after the field;
//   - textures, sprites and materials get blank instances named after the field;
//   - arrays and lists get the lengths the code indexes (Lengths), else empty ones, as the engine
//     deserializes them.
// The placeholders' own components are filled the same way, down to MaxDepth.
// The tables, all keyed "Class.field" (the class that declares the field):
//   - Extras: the components the code looks up on the object a field refers to (besides the
//     field's own type), read off the code: `field.GetComponent<T>()`, `field.gameObject.
//     GetComponent<T>()`, `field.GetComponentInChildren<T>()` (a child's component is put on the
//     object itself). A key without a field, "Class", lists what a class looks up on its own object
//     (`GetComponent<T>()` inside it), added wherever that class is added. The prefabs' and the
//     tween groups' components are in the same table.
//   - Parents: where a placeholder sits under another object, because the code needs it there
//     (GetComponentInParent, the focus groups of TweenManager) or shows and hides it with its
//     parent (the notices' buttons): the parent's name, a field of the same class or a group
//     object made for it (its components are Extras["Class.group"]).
//   - Inactive, Disabled: the placeholders the scene keeps switched off (the object, or the
//     component) until the code shows them.
//   - SceneReferences: the fields that refer to the scene's frame (the panels' canvas, the head's
//     canvas, the head, the camera) rather than to a placeholder.
//   - SameAs: the fields that refer to a scene class's placeholder or group object (one object two
//     fields reach).
//   - Prefabs: the fields that hold prefabs (instantiated by the code, never in the scene): made as
//     prefab assets (Engine.CreatePrefab), not as children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UGUIExt;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace VeltaTia.App
{
    public class Placeholders
    {
        const int MaxDepth = 6;

        static readonly Assembly Game = typeof(MainManager).Assembly;

        #region Tables

        /// <summary>
        /// Components the code looks up on the object a field refers to.
        /// </summary>
        public static readonly Dictionary<string, Type[]> Extras = new Dictionary<string, Type[]>
        {
            // What classes look up on their own object.
            { "ListMenuCell", new[] { typeof(TriggerController) } },
            // A selectable graphic paints its own image (SceneReferences: SelectableGraphic.targetGraphic).
            { "SelectableGraphic", new[] { typeof(Image) } },
            { "InfobarTriggerController", new[] { typeof(ImmersionButton) } },
            { "BaseToggleButton", new[] { typeof(TriggerController) } },
            { "LCBaseCheckBox", new[] { typeof(TriggerController) } },
            { "LCBaseButton", new[] { typeof(TriggerController) } },
            { "LCChatItem", new[] { typeof(LayoutElement) } },
            { "LCGiftItem", new[] { typeof(CanvasGroup) } },
            { "NoticePanel", new[] { typeof(CanvasGroup) } },
            // The focus groups fade themselves: ColorTween.DOFade(gameObject) reads the group's own Graphic.
            { "BaseTweenPanel", new[] { typeof(Image) } },

            // Main page: the three focus groups (TweenManager.SetFocus on GetComponentInParent<BaseTweenPanel>).
            { "MainPagePanel.classifyPanel", new[] { typeof(ClassifyTweenPanel) } },
            { "MainPagePanel.SelectedPanel", new[] { typeof(SelectedTweenPanel) } },
            { "MainPagePanel.UserMenuPanel", new[] { typeof(NoFocusTweenPanel) } },
            { "MainPagePanel.headImg", new[] { typeof(Button) } },
            { "MainPagePanel.loadImg", new[] { typeof(Image) } },
            { "SelectItem.playImg", new[] { typeof(Image) } },

            // List page: the menu and page focus groups.
            { "ListPagePanel.Menu", new[] { typeof(ListMenuTweenPanel) } },
            { "ListPagePanel.Page", new[] { typeof(ListPageTweenPanel) } },
            { "ListPagePanel.backBtn", new[] { typeof(TriggerController) } },
            { "ListPagePanel.recenterBtn", new[] { typeof(TriggerController) } },
            { "ListPagePanel.leftClickBtn", new[] { typeof(Image), typeof(TriggerController) } },
            { "ListPagePanel.rightClickBtn", new[] { typeof(Image), typeof(TriggerController) } },
            { "ListPagePanel.listMenuGrid", new[] { typeof(GridLayoutGroup) } },
            { "ListPagePanel.loadImg", new[] { typeof(Image) } },
            { "ListPageCell.playImg", new[] { typeof(TriggerController) } },

            { "RecommandItem.PlayBtn", new[] { typeof(InfobarTriggerController) } },
            { "RankItem.headImg", new[] { typeof(Button) } },

            { "NoticePanel.goonBtn", new[] { typeof(TriggerController) } },
            { "NoticePanel.backBtn", new[] { typeof(TriggerController) } },
            { "NoticePanel.downloadConfirm", new[] { typeof(TriggerController) } },
            { "NoticePanel.downloadCancel", new[] { typeof(TriggerController) } },
            // The notices' groups (VideoPanel.vrNoticeContainer, HandPanel.handNoticeContainer).
            { "NoticePanel.vrNoticeContainer", new[] { typeof(CanvasGroup) } },
            { "NoticePanel.handNoticeContainer", new[] { typeof(CanvasGroup) } },

            { "VeltaTiaResourceManager.loadImg", new[] { typeof(Image) } },
            // The grids' cells (DataGrid._prefab.GetComponentInChildren<SelectableGraphic>()).
            { "VeltaTiaResourceManager.pagePrefab", new[] { typeof(ListPageCell), typeof(SelectableGraphic) } },
            { "VeltaTiaResourceManager.menuPrefab", new[] { typeof(ListMenuCell), typeof(SelectableGraphic) } },

            { "ADManager.AD_PlayerSceneLeft", new[] { typeof(weltaRex.ExpandADController) } },
            { "ADManager.AD_PlayerSceneRight", new[] { typeof(weltaRex.ExpandADController) } },
            { "ADManager.AD_PlayerSceneBack", new[] { typeof(weltaRex.ExpandADController) } },

            // The pools' prefabs: what the pools and their users look up on an item.
            { "LCPoolManager.chatItem", new[] { typeof(LCChatItem), typeof(CanvasGroup) } },
            { "LCPoolManager.chatAnchorItem", new[] { typeof(LCAnchorChatItem), typeof(CanvasGroup) } },
            { "LCPoolManager.chatGiftItem", new[] { typeof(LCGiftChatItem), typeof(CanvasGroup) } },
            { "LCPoolManager.chatRoomNotice", new[] { typeof(LCRoomNoticeChatItem), typeof(CanvasGroup) } },
            { "LCPoolManager.chatSystemNotice", new[] { typeof(LCSystemNoticeChatItem), typeof(CanvasGroup) } },
            { "LCPoolManager.chatContainer", new[] { typeof(LCChatContainer), typeof(CanvasGroup) } },
            { "LCPoolManager.shortMessageItem", new[] { typeof(LCShortMessageItem) } },
            { "LCPoolManager.giftItem", new[] { typeof(LCGiftItem) } },
            { "LCPoolManager.giftNotice", new[] { typeof(LCGiftNoticeItem), typeof(CanvasGroup) } },
            { "LCPoolManager.giftContainer", new[] { typeof(LCGiftContainer) } },
            { "LCPoolManager.rankItem", new[] { typeof(RankItem) } },
            { "LCPoolManager.rankContainer", new[] { typeof(RankContainer) } },
            { "LCPoolManager.chatGuardItem", new[] { typeof(LCGuardChatItem), typeof(CanvasGroup) } },
            { "LCPoolManager.barrageItem", new[] { typeof(BarrageItem) } },
            { "LCPoolManager.videoBarrageItem", new[] { typeof(VideoBarrageItem), typeof(CanvasGroup) } },
            { "LCPoolManager.moreVideoItem", new[] { typeof(MoreVideoItem) } },

            // Livecast.
            { "LCLandscapePanel.livecastManager", new[] { typeof(LCChatRoom), typeof(LCGiftSystem), typeof(LCRankSystem) } },
            { "LCLandscapePanel.Chat", new[] { typeof(CanvasGroup) } },
            { "LCLandscapePanel.LandScapeUIContainer", new[] { typeof(CanvasGroup) } },
            { "LCLandscapePanel.ShortMessagePanel", new[] { typeof(CanvasGroup) } },
            { "LCLandscapePanel.ShortMessageContainer", new[] { typeof(LCShortMessageContainer) } },
            { "LCLandscapePanel.UserEnter", new[] { typeof(CanvasGroup), typeof(Image) } },
            { "LCLandscapePanel.giftContainer", new[] { typeof(LCGiftContainer) } },
            { "LCLandscapePanel.RankContainer", new[] { typeof(RankContainer) } },
            { "LCLandscapePanel.btnNoticeContainer", new[] { typeof(CanvasGroup) } },
            { "LCLandscapePanel.isPlayback", new[] { typeof(CanvasGroup) } },
            { "LCLandscapePanel.changeRoomBtn", new[] { typeof(Image) } },
            { "LCLandscapePanel.voiceBtn", new[] { typeof(Image) } },
            { "LCLandscapePanel.followAnchor", new[] { typeof(CanvasGroup), typeof(FollowCheckBox) } },
            { "LCChatRoom.shortMessageContainer", new[] { typeof(LCShortMessageContainer) } },
            { "LCChatRoom.userEnterRect", new[] { typeof(CanvasGroup), typeof(Image) } },
            { "LCChatItem.comment", new[] { typeof(ContentSizeFitter) } },

            // Hand (portrait) panel.
            { "HandPanel.Recenter", new[] { typeof(CanvasGroup) } },
            { "HandPanel.back", new[] { typeof(CanvasGroup) } },
            { "HandPanel.quality", new[] { typeof(CanvasGroup) } },
            { "HandPanel.writeBarrageGuid", new[] { typeof(CanvasGroup) } },
            { "HandPanel.inputSlider", new[] { typeof(CanvasGroup) } },
            { "HandPanel.followRect", new[] { typeof(CanvasGroup) } },
            { "HandPanel.BarrageContainer", new[] { typeof(CanvasGroup) } },
            { "HandPanel.handCanvas", new[] { typeof(CanvasGroup) } },
            { "HandPanel.followBtn", new[] { typeof(Image) } },
            { "HandPanel.headImg", new[] { typeof(Button) } },
            { "HandPanel.hideUIBtn", new[] { typeof(TapTest) } },
            { "HandPanel.showUIBtn", new[] { typeof(TapTest) } },
            { "HandPanel.writeBarrageHideKeyboardBtn", new[] { typeof(TapTest) } },
            // HandMoreVideoState switches the raycasts of the more-video button's image.
            { "HandPanel.moreVideo", new[] { typeof(Image) } },

            // Player info bar (the ImmersionButton of each InfobarTriggerController comes from its class entry).
            { "VideoInfobarPanel.inputSlider", new[] { typeof(CanvasGroup) } },
            { "VideoInfobarPanel.barrageCanvas", new[] { typeof(CanvasGroup) } },
            { "VideoInfobarPanel.threeDBtnTrigger", new[] { typeof(Image) } },
            { "VideoInfobarPanel.collect", new[] { typeof(Image) } },
            { "VideoInfobarPanel.cancelCollect", new[] { typeof(Image) } },
            { "VideoInfobarPanel.showBarrageBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.hideBarrageBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.showQualityBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.hideQualityBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.showBrightnessBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.hideBrightnessBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.showInfobarBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.hideInfobarBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.showRatioBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.hideRatioBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.showScaleBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.hideScaleBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.showVolumeBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.hideVolumeBtn", new[] { typeof(Image) } },
            // PauseInfobarState.PauseDelay switches the raycasts of both buttons' images.
            { "VideoInfobarPanel.playBtn", new[] { typeof(Image) } },
            { "VideoInfobarPanel.pauseBtn", new[] { typeof(Image) } },
            // The 3-second pre-roll waits for this slot's ADLoaded (VideoManager.WaitADCoroutine).
            { "ADManager.AD_PlayerFront3D", new[] { typeof(weltaRex.ExpandADController) } },
        };

        /// <summary>
        /// Placeholders that sit under another object: the parent's name (a field of the same class,
        /// or a group object made under the owner).
        /// </summary>
        public static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
        {
            { "MainPagePanel.threeDImg", "classifyPanel" },
            { "MainPagePanel.panoramaImg", "classifyPanel" },
            { "MainPagePanel.selectItems", "SelectedPanel" },
            { "MainPagePanel.UserDataGrid", "UserMenuPanel" },
            { "MainPagePanel.headImg", "UserMenuPanel" },
            { "MainPagePanel.UserNameText", "UserMenuPanel" },
            { "MainPagePanel.userCanvasGroup", "UserMenuPanel" },

            { "ListPagePanel.listMenuGrid", "Menu" },
            { "ListPagePanel.menuTitleTxt", "Menu" },
            { "ListPagePanel.backBtn", "Menu" },
            { "ListPagePanel.recenterBtn", "Menu" },
            { "ListPagePanel.listPageGrid", "Page" },
            { "ListPagePanel.contentTitleTxt", "Page" },
            { "ListPagePanel.pageTxt", "Page" },
            { "ListPagePanel.leftClickBtn", "Page" },
            { "ListPagePanel.rightClickBtn", "Page" },
            { "ListPagePanel.noVideoImg", "Page" },
            { "ListPagePanel.loadImg", "Page" },
            { "ListPagePanel.loadBG", "Page" },

            // A play button that shows while the gaze is on its picture sits on the picture, so
            // the gaze moving onto it stays on the picture.
            { "ListPageCell.playImg", "bgTriggerImg" },
            { "RecommandItem.PlayBtn", "videoImage" },

            // The player's info bar, grouped as its states show and hide it: the bar's area
            // (panoBtnTrigger: its enter and exit stop and start the 5-second hide, lock and the
            // mode picker switch it off) around the show/hide buttons and the bar
            // (InfobarContainer, hidden and shown by the Display states, its buttons on InfobarBG,
            // which the menus dim), the menus each on its container (the Select states open one,
            // its hover area around its buttons), the barrage buttons on BarrageContainer (pano
            // only), the mode picker on modeContainer inside modeRect, the "next" tile, the 3D
            // recommendations with favourite and download (network films only), and the buttons
            // of the locked screen.
            { "VideoInfobarPanel.showInfobarBtn", "panoBtnTrigger" },
            { "VideoInfobarPanel.hideInfobarBtn", "panoBtnTrigger" },
            { "VideoInfobarPanel.InfobarContainer", "panoBtnTrigger" },
            { "VideoInfobarPanel.modeRect", "InfobarContainer" },
            { "VideoInfobarPanel.InfobarBG", "InfobarContainer" },
            { "VideoInfobarPanel.showVolumeBtn", "InfobarBG" },
            { "VideoInfobarPanel.showBrightnessBtn", "InfobarBG" },
            { "VideoInfobarPanel.BarrageContainer", "InfobarBG" },
            { "VideoInfobarPanel.showBarrageBtn", "BarrageContainer" },
            { "VideoInfobarPanel.hideBarrageBtn", "BarrageContainer" },
            { "VideoInfobarPanel.showQualityBtn", "InfobarBG" },
            { "VideoInfobarPanel.hideQualityBtn", "InfobarBG" },
            { "VideoInfobarPanel.showScaleBtn", "InfobarBG" },
            { "VideoInfobarPanel.showRatioBtn", "InfobarBG" },
            { "VideoInfobarPanel.showModeBtn", "InfobarBG" },
            { "VideoInfobarPanel.currentModeText", "InfobarBG" },
            { "VideoInfobarPanel.playBtn", "InfobarBG" },
            { "VideoInfobarPanel.pauseBtn", "InfobarBG" },
            { "VideoInfobarPanel.playAgainBtn", "InfobarBG" },
            { "VideoInfobarPanel.timeSlider", "InfobarBG" },
            { "VideoInfobarPanel.inputSlider", "InfobarBG" },
            // The seek trigger covers the slider (whose group the player states block).
            { "VideoInfobarPanel.inputSliderTrigger", "inputSlider" },
            { "VideoInfobarPanel.currentTimeText", "InfobarBG" },
            { "VideoInfobarPanel.inputTimeText", "InfobarBG" },
            { "VideoInfobarPanel.totalTimeText", "InfobarBG" },
            { "VideoInfobarPanel.currentVideoNameText", "InfobarBG" },
            { "VideoInfobarPanel.currentVideoNameBG", "InfobarBG" },
            { "VideoInfobarPanel.backInfobarBtn", "InfobarBG" },
            { "VideoInfobarPanel.lockInfobarBtn", "InfobarBG" },
            { "VideoInfobarPanel.RecenterCanvasGroup", "InfobarContainer" },
            { "VideoInfobarPanel.recenterBtn", "RecenterCanvasGroup" },
            { "VideoInfobarPanel.VolumeContainer", "InfobarContainer" },
            { "VideoInfobarPanel.volumeTrigger", "VolumeContainer" },
            { "VideoInfobarPanel.hideVolumeBtn", "volumeTrigger" },
            { "VideoInfobarPanel.volumeUp", "volumeTrigger" },
            { "VideoInfobarPanel.volumeDown", "volumeTrigger" },
            { "VideoInfobarPanel.volumeUpSelect", "volumeTrigger" },
            { "VideoInfobarPanel.volumeDownSelect", "volumeTrigger" },
            { "VideoInfobarPanel.volumeText", "volumeTrigger" },
            { "VideoInfobarPanel.BrightnessContainer", "InfobarContainer" },
            { "VideoInfobarPanel.brightnessTrigger", "BrightnessContainer" },
            { "VideoInfobarPanel.hideBrightnessBtn", "brightnessTrigger" },
            { "VideoInfobarPanel.brightnessUp", "brightnessTrigger" },
            { "VideoInfobarPanel.brightnessDown", "brightnessTrigger" },
            { "VideoInfobarPanel.brightnessUpSelect", "brightnessTrigger" },
            { "VideoInfobarPanel.brightnessDownSelect", "brightnessTrigger" },
            { "VideoInfobarPanel.brightnessText", "brightnessTrigger" },
            { "VideoInfobarPanel.QualityContainer", "InfobarContainer" },
            { "VideoInfobarPanel.highQualityBtn", "QualityContainer" },
            { "VideoInfobarPanel.originalQualityBtn", "QualityContainer" },
            { "VideoInfobarPanel.ScaleContainer", "InfobarContainer" },
            { "VideoInfobarPanel.scaleTrigger", "ScaleContainer" },
            { "VideoInfobarPanel.hideScaleBtn", "scaleTrigger" },
            { "VideoInfobarPanel.standardScaleBtn", "scaleTrigger" },
            { "VideoInfobarPanel.largeScaleBtn", "scaleTrigger" },
            { "VideoInfobarPanel.cinemaScaleBtn", "scaleTrigger" },
            { "VideoInfobarPanel.imaxScaleBtn", "scaleTrigger" },
            { "VideoInfobarPanel.standardText", "scaleTrigger" },
            { "VideoInfobarPanel.largeText", "scaleTrigger" },
            { "VideoInfobarPanel.cinemaText", "scaleTrigger" },
            { "VideoInfobarPanel.imaxText", "scaleTrigger" },
            { "VideoInfobarPanel.RatioContainer", "InfobarContainer" },
            { "VideoInfobarPanel.ratioTrigger", "RatioContainer" },
            { "VideoInfobarPanel.hideRatioBtn", "ratioTrigger" },
            { "VideoInfobarPanel.ratio169Btn", "ratioTrigger" },
            { "VideoInfobarPanel.ratio43Btn", "ratioTrigger" },
            { "VideoInfobarPanel.ratioOriginalBtn", "ratioTrigger" },
            { "VideoInfobarPanel.ratio169Text", "ratioTrigger" },
            { "VideoInfobarPanel.ratio43Text", "ratioTrigger" },
            { "VideoInfobarPanel.ratioOriginalText", "ratioTrigger" },
            { "VideoInfobarPanel.modeContainer", "modeRect" },
            { "VideoInfobarPanel.ThreeDMode", "modeContainer" },
            { "VideoInfobarPanel.ThreeDUDMode", "modeContainer" },
            { "VideoInfobarPanel.ThreeDLRMode", "modeContainer" },
            { "VideoInfobarPanel.HalfMode", "modeContainer" },
            { "VideoInfobarPanel.HalfUDMode", "modeContainer" },
            { "VideoInfobarPanel.HalfLRMode", "modeContainer" },
            { "VideoInfobarPanel.PanoMode", "modeContainer" },
            { "VideoInfobarPanel.PanoUDMode", "modeContainer" },
            { "VideoInfobarPanel.PanoLRMode", "modeContainer" },
            { "VideoInfobarPanel.modeBackBtn", "modeContainer" },
            { "VideoInfobarPanel.PanoRecommandContainerCanvasGroup", "isPanoRecommand" },
            { "VideoInfobarPanel.isPanoRecommand", "InfobarContainer" },
            { "VideoInfobarPanel.recommandPlay", "PanoRecommandContainerCanvasGroup" },
            { "VideoInfobarPanel.videoNameText", "PanoRecommandContainerCanvasGroup" },
            { "VideoInfobarPanel.videoImg", "PanoRecommandContainerCanvasGroup" },
            { "VideoInfobarPanel.threeDRecommandContainer", "isThreeDRecommand" },
            { "VideoInfobarPanel.recommandContainer", "threeDRecommandContainer" },
            { "VideoInfobarPanel.isThreeDLocal", "threeDRecommandContainer" },
            { "VideoInfobarPanel.collectContainer", "isThreeDLocal" },
            { "VideoInfobarPanel.collect", "collectContainer" },
            { "VideoInfobarPanel.cancelCollect", "collectContainer" },
            { "VideoInfobarPanel.downloadContainer", "isThreeDLocal" },
            { "VideoInfobarPanel.download", "downloadContainer" },
            { "VideoInfobarPanel.canceldownload", "downloadContainer" },
            { "VideoInfobarPanel.lockPlayAgainBtn", "lockPlayAgainContainer" },
            { "VideoInfobarPanel.unlockInfobarBtn", "unlockBtnTrigger" },

            // The hand panel: the quality options on the list the Hand quality states open and
            // close, each quality label on its button, the typed barrage in its input box.
            { "HandPanel.highQulity", "qualityContainer" },
            { "HandPanel.originalQuality", "qualityContainer" },
            { "HandPanel.highQualityText", "quality" },
            { "HandPanel.originalQualityText", "quality" },
            { "HandPanel.hideHighQualityText", "hideQuality" },
            { "HandPanel.hideOriginalQualityText", "hideQuality" },
            { "HandPanel.barrageInputText", "barrageInputBG" },
            // The groups the hand panel's states fade (a tap hides and shows them): the bar
            // (infoBarCanvasGroup: time, slider, play/pause, barrage, VR, share and the uploader's
            // card, followRect, with the follow button and the avatar, which a cached film hides)
            // and the more-video drawer (which a cached film switches off).
            { "HandPanel.timeSlider", "infoBarCanvasGroup" },
            { "HandPanel.inputSlider", "infoBarCanvasGroup" },
            { "HandPanel.currentTime", "infoBarCanvasGroup" },
            { "HandPanel.totalTime", "infoBarCanvasGroup" },
            { "HandPanel.pause", "infoBarCanvasGroup" },
            { "HandPanel.play", "infoBarCanvasGroup" },
            { "HandPanel.showBarrage", "infoBarCanvasGroup" },
            { "HandPanel.hideBarrage", "infoBarCanvasGroup" },
            { "HandPanel.writeBarrage", "infoBarCanvasGroup" },
            { "HandPanel.VRbtn", "infoBarCanvasGroup" },
            { "HandPanel.share", "infoBarCanvasGroup" },
            { "HandPanel.followRect", "infoBarCanvasGroup" },
            { "HandPanel.followBtn", "followRect" },
            { "HandPanel.handFollowContainer", "followRect" },
            { "HandPanel.headImg", "handFollowContainer" },
            { "HandPanel.moreVideo", "moreVideoContainerCanvasGroup" },
            { "HandPanel.moreVideoContainerRect", "moreVideoContainerCanvasGroup" },
            { "HandPanel.moreVideoContainer", "moreVideoContainerRect" },

            // The live room, grouped as the gift and quick-message states show and hide it: the
            // anchor card (Follow), the rank (Rank), the gift button (btnNoticeContainer) and the
            // gift panel with its slots, arrows and balances (Gift), the voice panel (Voice), the
            // chat lines (chatContainer) and the quick-message panel (Chat), the entry banner's
            // texts on the banner.
            { "LCLandscapePanel.FollowBG", "Follow" },
            { "LCLandscapePanel.anchorHeadImg", "Follow" },
            { "LCLandscapePanel.anchorName", "Follow" },
            { "LCLandscapePanel.anchorId", "Follow" },
            { "LCLandscapePanel.followAnchor", "Follow" },
            { "LCLandscapePanel.RankTitle", "Rank" },
            { "LCLandscapePanel.currentUser", "Rank" },
            { "LCLandscapePanel.RankContainer", "Rank" },
            { "LCLandscapePanel.rankUp", "Rank" },
            { "LCLandscapePanel.rankBack", "Rank" },
            { "LCLandscapePanel.btnNoticeContainer", "Gift" },
            { "LCLandscapePanel.giftBtn", "btnNoticeContainer" },
            { "LCLandscapePanel.giftPanel", "Gift" },
            { "LCLandscapePanel.giftContainer", "giftPanel" },
            { "LCLandscapePanel.giftBack", "giftPanel" },
            { "LCLandscapePanel.giftLeft", "giftPanel" },
            { "LCLandscapePanel.giftRight", "giftPanel" },
            { "LCLandscapePanel.balancePanel", "giftPanel" },
            { "LCLandscapePanel.SeedImg", "balancePanel" },
            { "LCLandscapePanel.SeedBalance", "balancePanel" },
            { "LCLandscapePanel.SunshineImg", "balancePanel" },
            { "LCLandscapePanel.SunshineBalance", "balancePanel" },
            { "LCLandscapePanel.chatContainer", "Chat" },
            { "LCLandscapePanel.ChatRoom", "chatContainer" },
            { "LCLandscapePanel.shortMessageBtn", "Chat" },
            { "LCLandscapePanel.ShortMessagePanel", "Chat" },
            { "LCLandscapePanel.ShortMessageContainer", "ShortMessagePanel" },
            { "LCLandscapePanel.shortMessageBack", "ShortMessagePanel" },
            { "LCLandscapePanel.UserEnter", "Chat" },
            { "LCLandscapePanel.voiceBtn", "Voice" },
            { "LCLandscapePanel.voicePanel", "Voice" },
            { "LCLandscapePanel.voiceImg", "voicePanel" },
            { "LCLandscapePanel.voiceTxt", "voicePanel" },
            { "LCLandscapePanel.voiceCallbackTxt", "voicePanel" },
            { "LCLandscapePanel.voiceBack", "voicePanel" },
            { "LCLandscapePanel.voiceSend", "voicePanel" },
            { "LCLandscapePanel.voiceRecord", "voicePanel" },
            { "LCChatRoom.userLevelSprite", "userEnterRect" },
            { "LCChatRoom.userText", "userEnterRect" },
            { "LCChatRoom.userLevel", "userEnterRect" },

            { "NoticePanel.noticeTxt", "notice" },
            { "NoticePanel.goonBtn", "notice" },
            { "NoticePanel.backBtn", "notice" },
            { "NoticePanel.goonTxt", "goonBtn" },
            { "NoticePanel.backTxt", "backBtn" },
            { "NoticePanel.downloadConfirm", "downloadNotice" },
            { "NoticePanel.downloadCancel", "downloadNotice" },
            { "NoticePanel.twoDGoon", "twoDNotice" },
            { "NoticePanel.twoDBack", "twoDNotice" },
            // The VR notices and the hand (2D) ones, each on its group.
            { "NoticePanel.notice", "vrNoticeContainer" },
            { "NoticePanel.downloadNotice", "vrNoticeContainer" },
            { "NoticePanel.networkAbnormal", "vrNoticeContainer" },
            { "NoticePanel.twoDNotice", "handNoticeContainer" },
            { "NoticePanel.twoDNetworkAbnormal", "handNoticeContainer" },
            { "NoticePanel.twoDLoginPlease", "handNoticeContainer" },
            { "NoticePanel.twoDFollowSuccess", "handNoticeContainer" },
            { "NoticePanel.twoDFollowFail", "handNoticeContainer" },
            { "NoticePanel.graphicText", "errorGraphic" },
            { "LockPanel.volumeTxt", "volumeObj" },
            { "LockPanel.volumeIcon", "volumeObj" },

            { "ADManager.HomeAD", "HTCAD" },
            { "ADManager.ListAD", "HTCAD" },
            { "ADManager.PlayerSceneAD", "HTCAD" },
            { "ADManager.PlayerAD", "HTCAD" },
            { "ADManager.LiveAD", "HTCAD" },
            { "ADManager.AD_Ipad", "HomeAD" },
            { "ADManager.AD_Pool", "HomeAD" },
            { "ADManager.AD_List2D", "ListAD" },
            { "ADManager.AD_List3D", "ListAD" },
            { "ADManager.AD_PlayerSceneLeft", "PlayerSceneAD" },
            { "ADManager.AD_PlayerSceneRight", "PlayerSceneAD" },
            { "ADManager.AD_PlayerSceneBack", "PlayerSceneAD" },
            { "ADManager.AD_PlayerFront2D", "PlayerAD" },
            { "ADManager.AD_PlayerFront3D", "PlayerAD" },
            { "ADManager.AD_Live", "LiveAD" },
        };

        /// <summary>
        /// The owner's own object, in SceneReferences.
        /// </summary>
        const string Self = "(self)";

        /// <summary>
        /// Fields that refer to the scene's own frame (SceneBuilder's named objects), not to a
        /// placeholder: the canvas the panels sit on (the PanelManager's object; VideoPanel moves
        /// itself onto it), the canvas that follows the head, the head, the main camera; and
        /// fields that refer to the owner's own object (a button's target graphic is its own image).
        /// </summary>
        public static readonly Dictionary<string, string> SceneReferences = new Dictionary<string, string>
        {
            { "VideoPanel.mainCanvas", "PanelManager" },
            { "VideoPanel.headCanvas", "HeadCanvas" },
            // The locked 3D screen goes under the head to follow it (VideoType_LockThreeD).
            { "VideoPanel.head", "Head" },
            { "NoticePanel.headCanvas", "HeadCanvas" },
            { "LCInfoPanel.headCanvas", "HeadCanvas" },
            { "SelectableGraphic.targetGraphic", Self },
            { "LCLandscapePanel.Head", "Head" },
            { "HandPanel.head", "Head" },
            { "HandPanel.cameraMain", "Main Camera" },
        };

        /// <summary>
        /// Fields that refer to a scene class's placeholder or group object ("Class.field"), one
        /// object two fields reach: the live panel's quick-message list, which the chat room fills
        /// and the panel listens to, its chat lines' parent and entry banner, its gift panel and gift
        /// slots (the gift system's), its rank list (the rank system's).
        /// </summary>
        public static readonly Dictionary<string, string> SameAs = new Dictionary<string, string>
        {
            { "LCChatRoom.shortMessageContainer", "LCLandscapePanel.ShortMessageContainer" },
            { "LCChatRoom.ChatRoom", "LCLandscapePanel.ChatRoom" },
            { "LCChatRoom.userEnterRect", "LCLandscapePanel.UserEnter" },
            { "LCGiftSystem.giftPanel", "LCLandscapePanel.giftPanel" },
            { "LCGiftSystem.giftContainer", "LCLandscapePanel.giftContainer" },
            { "LCRankSystem.rankContainer", "LCLandscapePanel.RankContainer" },
            // The uploader's avatar (the hand panel's button, the card's picture), the notices'
            // groups (on the notice panel), and the barrage's object with its rect and group.
            { "HandFollowContainer.headImg", "HandPanel.headImg" },
            { "VideoPanel.vrNoticeContainer", "NoticePanel.vrNoticeContainer" },
            { "HandPanel.handNoticeContainer", "NoticePanel.handNoticeContainer" },
            { "VideoInfobarPanel.barrageCanvasRect", "VideoInfobarPanel.barrageCanvas" },
            { "VideoInfobarPanel.barrageCanvasCanvasGroup", "VideoInfobarPanel.barrageCanvas" },
            { "HandPanel.BarrageContainerCanvasGroup", "HandPanel.BarrageContainer" },
            // The seek slider's and the preview time label's own rects.
            { "VideoInfobarPanel.inputSliderRectTransform", "VideoInfobarPanel.inputSlider" },
            { "VideoInfobarPanel.inputTimeRectTransform", "VideoInfobarPanel.inputTimeText" },
        };

        /// <summary>
        /// Fields that hold prefabs.
        /// </summary>
        public static readonly HashSet<string> Prefabs = new HashSet<string>
        {
            "VeltaTiaResourceManager.pagePrefab",
            "VeltaTiaResourceManager.menuPrefab",
            "LCPoolManager.chatItem",
            "LCPoolManager.chatAnchorItem",
            "LCPoolManager.chatGiftItem",
            "LCPoolManager.chatRoomNotice",
            "LCPoolManager.chatSystemNotice",
            "LCPoolManager.chatContainer",
            "LCPoolManager.shortMessageItem",
            "LCPoolManager.giftItem",
            "LCPoolManager.giftNotice",
            "LCPoolManager.giftContainer",
            "LCPoolManager.rankItem",
            "LCPoolManager.rankContainer",
            "LCPoolManager.chatGuardItem",
            "LCPoolManager.barrageItem",
            "LCPoolManager.videoBarrageItem",
            "LCPoolManager.moreVideoItem",
        };

        /// <summary>
        /// Placeholders the scene keeps switched off until the code shows them (the notices, the
        /// shared loading ring); every other placeholder starts switched on.
        /// </summary>
        public static readonly HashSet<string> Inactive = new HashSet<string>
        {
            "VeltaTiaResourceManager.loadImg",
            "NoticePanel.downloadNotice",
            "NoticePanel.twoDNotice",
            "NoticePanel.twoDNetworkAbnormal",
            "NoticePanel.networkAbnormal",
            "NoticePanel.twoDLoginPlease",
            "NoticePanel.twoDFollowSuccess",
            "NoticePanel.twoDFollowFail",
            "NoticePanel.changeRoomFail",
            "NoticePanel.errorGraphic",
            "LockPanel.loadImg",
            "LockPanel.volumeObj",
            "LockPanel.needLoginObj",
            // The info bar's menus, the hover images of the volume and brightness steps, and the
            // second button of each pair, until a state opens or swaps them.
            "VideoInfobarPanel.VolumeContainer",
            "VideoInfobarPanel.BrightnessContainer",
            "VideoInfobarPanel.QualityContainer",
            "VideoInfobarPanel.ScaleContainer",
            "VideoInfobarPanel.RatioContainer",
            "VideoInfobarPanel.modeRect",
            "VideoInfobarPanel.volumeUpSelect",
            "VideoInfobarPanel.volumeDownSelect",
            "VideoInfobarPanel.brightnessUpSelect",
            "VideoInfobarPanel.brightnessDownSelect",
            "VideoInfobarPanel.hideQualityBtn",
            "VideoInfobarPanel.hideInfobarBtn",
            "VideoInfobarPanel.cancelCollect",
            "VideoInfobarPanel.canceldownload",
            // The recommendations, until a network film's getMovieInfo fills them.
            "VideoInfobarPanel.threeDRecommandContainer",
            "VideoInfobarPanel.PanoRecommandContainerCanvasGroup",
        };

        /// <summary>
        /// Placeholder components the scene keeps disabled until the code enables them (EMSetEnable).
        /// </summary>
        public static readonly HashSet<string> Disabled = new HashSet<string>
        {
            "LockPanel.videoLoadImg",
        };

        /// <summary>
        /// Lengths of the arrays and lists the code indexes (other ones are left empty).
        /// </summary>
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            { "PhoneInfoPanel.wifiSprites", 3 },      // SetWifi: 0 none, 1 data, 2 wifi
            { "PhoneInfoPanel.batterySprites", 6 },   // (level + 19) / 20 for 0..100, 0 charging
            { "LockPanel.volumeSprite", 2 },          // SetVolume: 0 muted, 1 on
            { "ListPageCell.playSprites", 2 },        // normal, focus
            { "MainPagePanel.selectItems", 4 },       // the featured tiles
            { "LCGiftContainer.giftItemList", 8 },    // the gift slots of the gift panel
        };

        /// <summary>
        /// Types never made as placeholders: iOS-only players that call native code in Awake.
        /// </summary>
        static readonly HashSet<Type> Never = new HashSet<Type> { typeof(BoBoiOSPlayer), typeof(SOLVODEXViewer) };

        #endregion

        readonly List<Component> shared;
        readonly Dictionary<string, GameObject> sceneObjects;
        readonly Queue<KeyValuePair<Component, int>> queue = new Queue<KeyValuePair<Component, int>>();
        readonly HashSet<Component> seen = new HashSet<Component>();

        /// <summary>
        /// shared: the scene's components (managers, panels, rig, input modules) that fields of their
        /// type refer to; sceneObjects: the scene's named objects SceneReferences refer to.
        /// </summary>
        public Placeholders(IEnumerable<Component> shared, Dictionary<string, GameObject> sceneObjects)
        {
            this.shared = shared.ToList();
            this.sceneObjects = sceneObjects;
        }

        /// <summary>
        /// Fills the fields of every game component on these objects and their children (their
        /// class's Extras first), then the placeholders' own, breadth first.
        /// </summary>
        public void Fill(IEnumerable<GameObject> objects)
        {
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.GetComponentsInChildren<Component>(true).ToList())
                {
                    AddClassExtras(c, 0);
                }
                Enqueue(go, 0);
            }
            while (queue.Count > 0)
            {
                KeyValuePair<Component, int> next = queue.Dequeue();
                FillFields(next.Key, next.Value);
            }
        }

        void Enqueue(GameObject go, int depth)
        {
            foreach (Component c in go.GetComponentsInChildren<Component>(true))
            {
                if (c != null && c.GetType().Assembly == Game && seen.Add(c))
                {
                    queue.Enqueue(new KeyValuePair<Component, int>(c, depth));
                }
            }
        }

        #region Fields

        /// <summary>
        /// The fields the engine would serialize: public or [SerializeField], not static, not
        /// readonly, not [NonSerialized], declared by the game's classes.
        /// </summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly == Game; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
#pragma warning disable SYSLIB0050 // [NonSerialized] is what the engine's serializer reads.
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0)
#pragma warning restore SYSLIB0050
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    yield return f;
                }
            }
        }

        void FillFields(Component owner, int depth)
        {
            if (owner == null)
            {
                return;
            }
            foreach (FieldInfo field in SerializedFields(owner.GetType()))
            {
                string key = field.DeclaringType.Name + "." + field.Name;
                Type type = field.FieldType;
                object value = field.GetValue(owner);
                int length;
                Lengths.TryGetValue(key, out length);
                // A [HideInInspector] field is serialized but set by no scene: its array or list is
                // deserialized empty, its reference stays empty.
                bool hidden = field.IsDefined(typeof(HideInInspector), true);
                if (hidden)
                {
                    length = 0;
                }

                if (type.IsArray)
                {
                    Type element = type.GetElementType();
                    Array array = value as Array;
                    if (!IsSerializable(element) || (array != null && (array.Length > 0 || length == 0)))
                    {
                        continue;
                    }
                    array = Array.CreateInstance(element, length);
                    for (int i = 0; i < length; i++)
                    {
                        array.SetValue(Make(owner, element, field.Name + "[" + i + "]", key, depth), i);
                    }
                    field.SetValue(owner, array);
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    Type element = type.GetGenericArguments()[0];
                    IList list = value as IList;
                    if (!IsSerializable(element) || (list != null && (list.Count > 0 || length == 0)))
                    {
                        continue;
                    }
                    list = list ?? (IList)Activator.CreateInstance(type);
                    for (int i = 0; i < length; i++)
                    {
                        list.Add(Make(owner, element, field.Name + "[" + i + "]", key, depth));
                    }
                    field.SetValue(owner, list);
                }
                else if (typeof(Object).IsAssignableFrom(type))
                {
                    // A field of the owner's own kind (ImmersionButton.childButton) links two
                    // objects of the scene; it is no part of the owner and stays empty.
                    if (hidden || (Object)value != null || (typeof(Component).IsAssignableFrom(type) && type.IsInstanceOfType(owner)))
                    {
                        continue;
                    }
                    string sameAs;
                    Transform same;
                    if (SameAs.TryGetValue(key, out sameAs) && (same = Other(sameAs, depth)) != null)
                    {
                        field.SetValue(owner, type == typeof(GameObject) ? (object)same.gameObject : same.GetComponent(type));
                        continue;
                    }
                    string sceneName;
                    GameObject sceneObject = null;
                    if (SceneReferences.TryGetValue(key, out sceneName)
                        && (sceneName == Self ? (sceneObject = owner.gameObject) != null : sceneObjects.TryGetValue(sceneName, out sceneObject)))
                    {
                        field.SetValue(owner, type == typeof(GameObject) ? (object)sceneObject : sceneObject.GetComponent(type));
                        continue;
                    }
                    object made = Make(owner, type, field.Name, key, depth);
                    if (made != null)
                    {
                        field.SetValue(owner, made);
                    }
                }
            }
        }

        static bool IsSerializable(Type type)
        {
            return typeof(Object).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum || type == typeof(string)
                || type.IsDefined(typeof(SerializableAttribute), false);
        }

        #endregion

        #region Making

        /// <summary>
        /// A placeholder of that type for the field, or null where none can be made (the default
        /// of a non-engine type, an abstract type without a stand-in, too deep).
        /// </summary>
        object Make(Component owner, Type type, string name, string key, int depth)
        {
            if (!typeof(Object).IsAssignableFrom(type))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(GameObject))
            {
                if (depth >= MaxDepth)
                {
                    return null;
                }
                GameObject go = NewObject(owner, name, key, depth);
                AddExtras(go, key, depth);
                Paint(go, name);
                go.SetActive(!Inactive.Contains(key));
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component scene = shared.FirstOrDefault(c => c != null && type.IsInstanceOfType(c));
                if (scene != null && shared.Count(c => c != null && type.IsInstanceOfType(c)) == 1)
                {
                    return scene;
                }
                Type concrete = Concrete(type);
                if (concrete == null || depth >= MaxDepth || Never.Contains(concrete) || IsSceneType(concrete))
                {
                    return null;
                }
                GameObject go = NewObject(owner, name, key, depth);
                Component made = typeof(Transform).IsAssignableFrom(concrete) ? go.transform : (go.GetComponent(concrete) ?? go.AddComponent(concrete));
                AddExtras(go, key, depth);
                Paint(go, name);
                go.SetActive(!Inactive.Contains(key));
                if (Disabled.Contains(key) && made is Behaviour)
                {
                    ((Behaviour)made).enabled = false;
                }
                return made;
            }
            return Asset(type, name);
        }

        /// <summary>
        /// A blank asset: textures and sprites of 4 x 4 pixels, materials on a blank shader.
        /// </summary>
        static Object Asset(Type type, string name)
        {
            Object asset = null;
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                asset = new Texture2D(4, 4);
            }
            else if (type == typeof(Sprite))
            {
                asset = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(Material))
            {
                asset = new Material(Shader.Find("Unlit/Texture"));
            }
            if (asset != null)
            {
                asset.name = name;
            }
            return asset;
        }

        /// <summary>
        /// The blank art of a placeholder image: a sprite (texture) named after its field, so the
        /// screen (`show`) tells which picture is up.
        /// </summary>
        static void Paint(GameObject go, string name)
        {
            Image image = go.GetComponent<Image>();
            if (image != null && image.sprite == null)
            {
                image.sprite = (Sprite)Asset(typeof(Sprite), name);
            }
            RawImage rawImage = go.GetComponent<RawImage>();
            if (rawImage != null && rawImage.texture == null)
            {
                rawImage.texture = (Texture)Asset(typeof(Texture2D), name);
            }
        }

        static Type Concrete(Type type)
        {
            if (type == typeof(MonoBehaviour) || type == typeof(Behaviour) || type == typeof(Component))
            {
                return null;
            }
            if (!type.IsAbstract)
            {
                return type;
            }
            if (type == typeof(Graphic) || type == typeof(MaskableGraphic))
            {
                return typeof(Image);
            }
            if (type == typeof(Renderer))
            {
                return typeof(MeshRenderer);
            }
            return null;
        }

        /// <summary>
        /// Managers and panels are the scene's own objects, never placeholders.
        /// </summary>
        static bool IsSceneType(Type type)
        {
            if (typeof(BasePanel).IsAssignableFrom(type))
            {
                return true;
            }
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(SingletonManager<>))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The placeholder object for a field: a prefab asset, or a child of the owner's object (or
        /// of the group the Parents table names).
        /// </summary>
        GameObject NewObject(Component owner, string name, string key, int depth)
        {
            if (Prefabs.Contains(key))
            {
                return Engine.CreatePrefab(name);
            }
            Transform parent = owner.transform;
            string parentName;
            if (Parents.TryGetValue(key, out parentName))
            {
                parent = Group(owner, parentName, depth);
            }
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// The object of another scene class's field ("Class.field", SameAs), made now if still
        /// empty.
        /// </summary>
        Transform Other(string classField, int depth)
        {
            string[] parts = classField.Split('.');
            Component other = shared.FirstOrDefault(c => c != null && c.GetType().Name == parts[0]);
            return other == null ? null : Group(other, parts[1], depth);
        }

        /// <summary>
        /// The group object of that name under the owner: the placeholder of the owner's field of
        /// that name (made now if still empty), or a child made with Extras["Class.name"].
        /// </summary>
        Transform Group(Component owner, string name, int depth)
        {
            FieldInfo field = SerializedFields(owner.GetType()).FirstOrDefault(f => f.Name == name && !f.IsDefined(typeof(HideInInspector), true)
                && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)));
            if (field != null)
            {
                Object value = (Object)field.GetValue(owner);
                if (value == null)
                {
                    string fieldKey = field.DeclaringType.Name + "." + field.Name;
                    value = (Object)Make(owner, field.FieldType, name, fieldKey, depth);
                    field.SetValue(owner, value);
                }
                if (value != null)
                {
                    return value is GameObject ? ((GameObject)value).transform : ((Component)value).transform;
                }
            }
            Transform existing = owner.transform.Find(name);
            if (existing != null)
            {
                return existing;
            }
            GameObject group = new GameObject(name);
            group.transform.SetParent(owner.transform, false);
            AddExtras(group, owner.GetType().Name + "." + name, depth);
            return group.transform;
        }

        /// <summary>
        /// Adds the field's Extras to its object, then queues the object's game components (with
        /// their classes' own Extras) to be filled one level deeper.
        /// </summary>
        void AddExtras(GameObject go, string key, int depth)
        {
            Type[] extras;
            if (Extras.TryGetValue(key, out extras))
            {
                foreach (Type type in extras)
                {
                    if (!Carries(go, type))
                    {
                        go.AddComponent(type);
                    }
                }
            }
            foreach (Component c in go.GetComponents<Component>().ToList())
            {
                AddClassExtras(c, depth + 1);
            }
            Enqueue(go, depth + 1);
        }

        /// <summary>
        /// Whether the object carries that component already (for a graphic: any graphic, an
        /// object draws one).
        /// </summary>
        static bool Carries(GameObject go, Type type)
        {
            return go.GetComponent(typeof(Graphic).IsAssignableFrom(type) ? typeof(Graphic) : type) != null;
        }

        /// <summary>
        /// What a class looks up on its own object (Extras keyed by the class's name and its base
        /// classes' names).
        /// </summary>
        static void AddClassExtras(Component c, int depth)
        {
            if (c == null)
            {
                return;
            }
            for (Type t = c.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
            {
                Type[] extras;
                if (!Extras.TryGetValue(t.Name, out extras))
                {
                    continue;
                }
                foreach (Type type in extras)
                {
                    if (!Carries(c.gameObject, type))
                    {
                        Component added = c.gameObject.AddComponent(type);
                        AddClassExtras(added, depth);
                    }
                }
            }
        }

        #endregion
    }
}
