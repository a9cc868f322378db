// Stand-in for Syncfusion's SfDropdownEntry: the drop-down entry under SfComboBox, built on MAUI's Picker.
namespace Syncfusion.Maui.Core;

/// <summary>An entry that opens a list to pick from.</summary>
public class SfDropdownEntry : Picker
{
    public static readonly BindableProperty IsClearButtonVisibleProperty =
        BindableProperty.Create(nameof(IsClearButtonVisible), typeof(bool), typeof(SfDropdownEntry), true);

    public static readonly BindableProperty MaxDropDownHeightProperty =
        BindableProperty.Create(nameof(MaxDropDownHeight), typeof(double), typeof(SfDropdownEntry), 400d, BindingMode.TwoWay);

    public static readonly BindableProperty PlaceholderProperty =
        BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(SfDropdownEntry), string.Empty,
            propertyChanged: (bindable, oldValue, newValue) => ((Picker)bindable).Title = (string)newValue);

    /// <summary>Whether the entry shows a button that clears the selection.</summary>
    public bool IsClearButtonVisible
    {
        get => (bool)GetValue(IsClearButtonVisibleProperty);
        set => SetValue(IsClearButtonVisibleProperty, value);
    }

    /// <summary>The greatest height of the drop-down list.</summary>
    public double MaxDropDownHeight
    {
        get => (double)GetValue(MaxDropDownHeightProperty);
        set => SetValue(MaxDropDownHeightProperty, value);
    }

    /// <summary>The text shown while nothing is selected (the Picker's title).</summary>
    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }
}
