// Stand-in for Syncfusion's ToggleButton: a checkable button with checked/unchecked colours, on MAUI's RadioButton.
namespace Syncfusion.Maui.Buttons;

/// <summary>
/// A button that is checked or not (<c>IsChecked</c> is RadioButton's). Its border takes
/// <see cref="CheckedColor"/> while checked and <see cref="UncheckedColor"/> otherwise.
/// </summary>
public class ToggleButton : RadioButton
{
    public static readonly BindableProperty CheckedColorProperty =
        BindableProperty.Create(nameof(CheckedColor), typeof(Color), typeof(ToggleButton), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ToggleButton)bindable).UpdateColor());

    public static readonly BindableProperty UncheckedColorProperty =
        BindableProperty.Create(nameof(UncheckedColor), typeof(Color), typeof(ToggleButton), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ToggleButton)bindable).UpdateColor());

    public ToggleButton()
    {
        CheckedChanged += (sender, e) => UpdateColor();
    }

    public Color CheckedColor
    {
        get => (Color)GetValue(CheckedColorProperty);
        set => SetValue(CheckedColorProperty, value);
    }

    public Color UncheckedColor
    {
        get => (Color)GetValue(UncheckedColorProperty);
        set => SetValue(UncheckedColorProperty, value);
    }

    private void UpdateColor()
    {
        var color = IsChecked ? CheckedColor : UncheckedColor;
        if (color != null)
        {
            BorderColor = color;
        }
    }
}
