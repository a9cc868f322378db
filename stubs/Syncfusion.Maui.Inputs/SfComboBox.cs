// Stand-in for Syncfusion's SfComboBox: a drop-down list to pick one item, on MAUI's Picker.
using System.ComponentModel;
using System.Globalization;
using Syncfusion.Maui.Inputs.DropDownControls;

namespace Syncfusion.Maui.Inputs;

/// <summary>A combo box: pick one item of <c>ItemsSource</c>.</summary>
public class SfComboBox : DropDownListBase
{
    public static readonly BindableProperty AllowClearProperty =
        BindableProperty.Create(nameof(AllowClear), typeof(bool), typeof(SfComboBox), true);

    public static readonly BindableProperty SelectedIndicesProperty =
        BindableProperty.Create(nameof(SelectedIndices), typeof(IList<int>), typeof(SfComboBox), null);

    /// <summary>Whether the selection can be cleared.</summary>
    public bool AllowClear
    {
        get => (bool)GetValue(AllowClearProperty);
        set => SetValue(AllowClearProperty, value);
    }

    /// <summary>The indices of the items selected in multiple selection.</summary>
    [TypeConverter(typeof(IndicesConverter))]
    public IList<int> SelectedIndices
    {
        get => (IList<int>)GetValue(SelectedIndicesProperty);
        set => SetValue(SelectedIndicesProperty, value);
    }

    /// <summary>Reads "0" or "0,2" as a list of indices.</summary>
    public class IndicesConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string ?? string.Empty;
            return text.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(s => int.Parse(s, CultureInfo.InvariantCulture))
                .ToList();
        }
    }
}
