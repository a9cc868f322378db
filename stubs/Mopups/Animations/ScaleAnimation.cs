// Stand-in for Mopups' ScaleAnimation: the settings of a popup's scale-in/scale-out animation.
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Converters;
using Mopups.Enums;
using Mopups.Interfaces;

namespace Mopups.Animations;

/// <summary>Scales (and moves) a popup in when it appears and out when it disappears.</summary>
public class ScaleAnimation : IPopupAnimation
{
    /// <summary>Duration of the appearing animation in milliseconds.</summary>
    public uint DurationIn { get; set; } = 200;

    /// <summary>Duration of the disappearing animation in milliseconds.</summary>
    public uint DurationOut { get; set; } = 200;

    [TypeConverter(typeof(EasingNameConverter))]
    public Easing EasingIn { get; set; } = Easing.SinOut;

    [TypeConverter(typeof(EasingNameConverter))]
    public Easing EasingOut { get; set; } = Easing.SinIn;

    /// <summary>Whether the page background fades in and out with the content.</summary>
    public bool HasBackgroundAnimation { get; set; } = true;

    public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Center;

    public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Center;

    public double ScaleIn { get; set; } = 0.8;

    public double ScaleOut { get; set; } = 0.8;

    /// <summary>
    /// Reads an easing name such as "SinOut" through MAUI's EasingTypeConverter at run time
    /// (XamlC's compiled easing converter fails on these properties in this build).
    /// </summary>
    public class EasingNameConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            => new EasingTypeConverter().ConvertFromInvariantString((string)value);
    }
}
