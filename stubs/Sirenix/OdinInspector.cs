// Stand-in for Sirenix.OdinInspector: the inspector attributes the scripts use. They only mark fields and methods.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Small = 0, Medium = 22, Large = 31, Gigantic = 62 }
    public enum InfoMessageType { None, Info, Warning, Error }
    public enum TitleAlignments { Left, Centered, Right, Split }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute() { }
        /// <summary>
        /// The arguments are dropped here. In Odin, BoxGroupAttribute keeps the group, label and
        /// order settings in public members, and the inspector reads them from there.
        /// </summary>
        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, float order = 0) { }
    }
    [AttributeUsage(AttributeTargets.All)] public sealed class ReadOnlyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HideLabelAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class DisplayAsStringAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ButtonAttribute : Attribute
    {
        public ButtonAttribute() { }
        public ButtonAttribute(ButtonSizes size) { }
        public ButtonAttribute(string name, ButtonSizes size) { }
    }
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TitleAttribute : Attribute
    {
        /// <summary>
        /// The title and its settings are not stored in this stub. Odin's TitleAttribute keeps them
        /// in public fields for the inspector to draw.
        /// </summary>
        public TitleAttribute(string title, string subtitle = null, TitleAlignments titleAlignment = TitleAlignments.Left, bool horizontalLine = true, bool bold = true) { }
    }
    [AttributeUsage(AttributeTargets.All)] public sealed class PropertyTooltipAttribute : Attribute { public PropertyTooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.All)] public sealed class PropertyRangeAttribute : Attribute { public PropertyRangeAttribute(double min, double max) { } }
    [AttributeUsage(AttributeTargets.All)]
    public sealed class RequiredAttribute : Attribute
    {
        public RequiredAttribute(string errorMessage) { }
        public RequiredAttribute(string errorMessage, InfoMessageType messageType) { }
    }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class InfoBoxAttribute : Attribute
    {
        public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info) { }
    }
    [AttributeUsage(AttributeTargets.All)] public sealed class ProgressBarAttribute : Attribute { public ProgressBarAttribute(double min, double max, float r = 0.15f, float g = 0.47f, float b = 0.74f) { } }
    [AttributeUsage(AttributeTargets.All)] public sealed class MinMaxSliderAttribute : Attribute { public MinMaxSliderAttribute(float minValue, float maxValue, bool showFields = false) { } }
}
