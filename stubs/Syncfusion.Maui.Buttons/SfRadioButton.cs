// Stand-in for Syncfusion's SfRadioButton: a radio button whose group is given by a key object.
using System.Runtime.CompilerServices;

namespace Syncfusion.Maui.Buttons;

/// <summary>
/// A radio button. Buttons with the same <see cref="GroupKey"/> form one group: checking one
/// unchecks the others (through RadioButton's GroupName).
/// </summary>
public class SfRadioButton : ToggleButton
{
    private static readonly ConditionalWeakTable<object, string> groupNames = new();
    private static int groupCount;

    public static readonly BindableProperty GroupKeyProperty =
        BindableProperty.Create(nameof(GroupKey), typeof(object), typeof(SfRadioButton), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfRadioButton)bindable).GroupName = GroupNameOf(newValue));

    /// <summary>The key shared by the buttons of one group.</summary>
    public object GroupKey
    {
        get => GetValue(GroupKeyProperty);
        set => SetValue(GroupKeyProperty, value);
    }

    private static string GroupNameOf(object key)
    {
        if (key == null)
        {
            return null;
        }
        return key as string ?? groupNames.GetValue(key, _ => "SfRadioGroup" + Interlocked.Increment(ref groupCount));
    }
}
