// Stand-in for Syncfusion's DropDownListBase: items, selection and member paths of a drop-down list, on MAUI's Picker.
using System.Windows.Input;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Inputs.DropDownControls;

/// <summary>
/// A drop-down list: the items come from <c>ItemsSource</c>, the pick is <c>SelectedItem</c>
/// (Picker's own bindable properties, so <c>ItemsSourceProperty</c> and <c>SelectedItemProperty</c> are Picker's).
/// </summary>
public class DropDownListBase : SfDropdownEntry
{
    public static readonly BindableProperty DisplayMemberPathProperty =
        BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(DropDownListBase), string.Empty,
            propertyChanged: (bindable, oldValue, newValue) => ((DropDownListBase)bindable).UpdateItemDisplayBinding());

    public static readonly BindableProperty TextMemberPathProperty =
        BindableProperty.Create(nameof(TextMemberPath), typeof(string), typeof(DropDownListBase), string.Empty,
            propertyChanged: (bindable, oldValue, newValue) => ((DropDownListBase)bindable).UpdateItemDisplayBinding());

    public static readonly BindableProperty SelectedValuePathProperty =
        BindableProperty.Create(nameof(SelectedValuePath), typeof(string), typeof(DropDownListBase), string.Empty);

    public static readonly BindableProperty DropDownBackgroundProperty =
        BindableProperty.Create(nameof(DropDownBackground), typeof(Color), typeof(DropDownListBase), null);

    public static readonly BindableProperty SelectionChangedCommandProperty =
        BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(DropDownListBase), null);

    public DropDownListBase()
    {
        SelectedIndexChanged += (sender, e) =>
        {
            var command = SelectionChangedCommand;
            if (command != null && command.CanExecute(SelectedItem))
            {
                command.Execute(SelectedItem);
            }
        };
    }

    /// <summary>The path of the item member shown in the list.</summary>
    public string DisplayMemberPath
    {
        get => (string)GetValue(DisplayMemberPathProperty);
        set => SetValue(DisplayMemberPathProperty, value);
    }

    /// <summary>The path of the item member shown in the entry once picked.</summary>
    public string TextMemberPath
    {
        get => (string)GetValue(TextMemberPathProperty);
        set => SetValue(TextMemberPathProperty, value);
    }

    /// <summary>The path of the item member that is the selected value.</summary>
    public string SelectedValuePath
    {
        get => (string)GetValue(SelectedValuePathProperty);
        set => SetValue(SelectedValuePathProperty, value);
    }

    /// <summary>The background colour of the drop-down list.</summary>
    public Color DropDownBackground
    {
        get => (Color)GetValue(DropDownBackgroundProperty);
        set => SetValue(DropDownBackgroundProperty, value);
    }

    /// <summary>Run with the selected item each time the selection changes.</summary>
    public ICommand SelectionChangedCommand
    {
        get => (ICommand)GetValue(SelectionChangedCommandProperty);
        set => SetValue(SelectionChangedCommandProperty, value);
    }

    private void UpdateItemDisplayBinding()
    {
        var path = string.IsNullOrEmpty(DisplayMemberPath) ? TextMemberPath : DisplayMemberPath;
        ItemDisplayBinding = string.IsNullOrEmpty(path) ? null : new Binding(path);
    }
}
