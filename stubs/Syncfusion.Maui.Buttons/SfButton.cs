// Stand-in for Syncfusion's SfButton: MAUI's Button with the ShowIcon switch.
namespace Syncfusion.Maui.Buttons;

/// <summary>A button; <c>ImageSource</c> and <c>ContentLayout</c> are Button's own.</summary>
public class SfButton : Button
{
    public static readonly BindableProperty ShowIconProperty =
        BindableProperty.Create(nameof(ShowIcon), typeof(bool), typeof(SfButton), false);

    /// <summary>Whether the button shows its icon.</summary>
    public bool ShowIcon
    {
        get => (bool)GetValue(ShowIconProperty);
        set => SetValue(ShowIconProperty, value);
    }
}
