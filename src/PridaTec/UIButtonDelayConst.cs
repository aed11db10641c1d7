/*
 * Maps the names each screen uses onto a few shared integers: the UIButtonDelayMgr.ButtonType
 * flags None, Color, or Color and Scale together, or the plain numbers 0, 2, 8 and 9. Many
 * differently named constants hold the same value, so picking another name here changes nothing
 * about a button's feedback. The values are C# constants, so they are compiled into the calling
 * code, and a changed value reaches a caller only once that caller is rebuilt.
 */
namespace PridaTec
{
    // Names the screens give the buttonType of UIButtonDelayMgr.Bind. The value is a set of
    // UIButtonDelayMgr.ButtonType flags: what feedback the button gets (tint, press scale, ...).
    // A name ending in a number is that flag value.

    public static class UIButtonDelayType
    {
        /// <summary>
        /// Every name in this class holds only the Color flag, so the confirm, cancel, change and
        /// long-press names all give the same tint-only feedback.
        /// </summary>
        public const int Click = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int Enter = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int SomeCommonClick = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int UIButtonDelayType_Confirm = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int UIButtonDelayType_No = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int UIButtonDelayType_Change = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int UIButtonDelayType_Long = (int)UIButtonDelayMgr.ButtonType.Color;
    }

    public static class UIEventType
    {
        public const int Click = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int Press = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int eUIEventTypeClick = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int eUIEventTypeSelection = (int)UIButtonDelayMgr.ButtonType.Color;
        /// <summary>
        /// The bitwise OR sets both flags in one value, so a button bound with either of these
        /// names gets both tint and press scale; the other names in this class carry Color alone.
        /// </summary>
        public const int eUIEventTypeBtnEffect = (int)(UIButtonDelayMgr.ButtonType.Color | UIButtonDelayMgr.ButtonType.Scale);
        public const int eUIEventTypeGuideBtnEffect = (int)(UIButtonDelayMgr.ButtonType.Color | UIButtonDelayMgr.ButtonType.Scale);
    }

    public static class UIEventTriggerType
    {
        public const int OnClick = (int)UIButtonDelayMgr.ButtonType.Color;
    }

    public static class ButtonTransitionType
    {
        /// <summary>
        /// None is the ButtonType None value, not Color, so a button bound with it gets none of the
        /// Color feedback the other names give.
        /// </summary>
        public const int None = (int)UIButtonDelayMgr.ButtonType.None;
        public const int CustomMutualExclusionAlpha = (int)UIButtonDelayMgr.ButtonType.Color;
    }

    public static class ButtonClickEvent
    {
        /// <summary>
        /// These are literal numbers, not taken from ButtonType, so they keep their values if the
        /// flag enum is renumbered.
        /// </summary>
        public const int ButtonClickEvent0 = 0;
        public const int ButtonClickEvent9 = 9;
    }

    public static class ButtonCustom
    {
        public static class EType
        {
            public const int None = (int)UIButtonDelayMgr.ButtonType.None;
            public const int Click = (int)UIButtonDelayMgr.ButtonType.Color;
        }
    }

    public static class UIButtonDelay
    {
        public static class EventDelayTime
        {
            /// <summary>
            /// Both names hold the same Color flag value, not a length of time, so passing either
            /// one gives exactly the same result.
            /// </summary>
            public const int NoDelay = (int)UIButtonDelayMgr.ButtonType.Color;
            public const int DefaultTime = (int)UIButtonDelayMgr.ButtonType.Color;
        }
    }

    public static class UIDelayCommand
    {
        public static class EDELAYTYPE
        {
            public const int UIEVENTCLICK_DEFAULT = (int)UIButtonDelayMgr.ButtonType.Color;
        }
    }

    public static class DelayType
    {
        public const int Prompt = (int)UIButtonDelayMgr.ButtonType.Color;
    }

    public static class EDelayButtonType
    {
        /// <summary>
        /// A literal 2, not taken from ButtonType, so it stays 2 if the flag enum is renumbered.
        /// </summary>
        public const int Cli_2 = 2;
    }

    public static class EPressType
    {
        public const int Click = (int)UIButtonDelayMgr.ButtonType.Color;
    }

    public static class ConstDelayButtonType
    {
        public const int DELAYBUTTON_YYACTIVITY_ContinueReward = (int)UIButtonDelayMgr.ButtonType.Color;
        public const int DELAYBUTTON_YYACTIVITY_ContinueRechargeGoCharge = (int)UIButtonDelayMgr.ButtonType.Color;
    }

    public static class EUIButtonDelayType
    {
        public const int AnyButton = (int)UIButtonDelayMgr.ButtonType.Color;
    }

    public static class UIButtonOperationType
    {
        public const int Close = (int)UIButtonDelayMgr.ButtonType.Color;
    }

    public static class ShineType
    {
        public const int None = (int)UIButtonDelayMgr.ButtonType.None;
        public const int Normal = (int)UIButtonDelayMgr.ButtonType.Color;
    }

    // Wait frames for UIAssetDelayCommandMgr.SetDelayIcon/SetDelayTexture (2 is its default).

    public static class EIconIdxType
    {
        /// <summary>
        /// Every wait constant from here to Level_2 is the literal 2, equal to the default, so
        /// passing any of them waits exactly as long as passing nothing.
        /// </summary>
        public const int Equipment = 2;
    }

    public static class ResourceLoadType
    {
        public const int LT_GENERAL_COMPONENT = 2;
    }

    public static class ResourcesType
    {
        public const int IMAGE_UI_2D_TREASURE = 2;
        public const int PHOTO_UI_2D_TREASUREGET = 2;
    }

    /// <summary>
    /// Level_2 is a wait of two frames for SetDelayIcon; Level_8 and Level_9 are Bind flags.
    /// </summary>
    public static class UIAssetDelayCommand
    {
        public enum CommandLevel
        {
            Level_2 = 2,
            Level_8 = 8,
            Level_9 = 9,
        }
    }
}
