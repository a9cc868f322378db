/*
 * Builds a data template that stacks two centred red labels for the reschedule and fare-revision
 * comments. Each label binds to the element named "Parent" rather than to the list item, and its
 * visibility is derived from the same value through a resource converter.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS104;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DateSettingPage : ContentPageBase
{
    private DataTemplate CreateCommentTemplate()
    {
        return new DataTemplate(() =>
        {
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0.0,
            };
            // Order here sets the stacking order, so the reschedule comment always sits above the
            // fare-revision one.
            layout.Children.Add(CreateCommentLabel("BindingContext.EntScreenData.RescheduleComment"));
            layout.Children.Add(CreateCommentLabel("BindingContext.EntScreenData.FareRevisionComment"));
            return layout;
        });
    }

    private CustomLabel CreateCommentLabel(string path)
    {
        var label = new CustomLabel
        {
            HorizontalTextAlignment = TextAlignment.Center,
        };
        // Text and visibility share one path and source. When no converter is found, null is
        // passed and no conversion is applied.
        label.SetBinding(VisualElement.IsVisibleProperty,
            new Binding(path, converter: FindStringToBoolConverter(), source: FindByName("Parent")));
        label.SetBinding(Label.TextProperty,
            new Binding(path, source: FindByName("Parent")));
        label.TextColor = Colors.Red;
        return label;
    }

    private IValueConverter? FindStringToBoolConverter()
    {
        // Page resources win over application resources. A page entry that isn't a converter
        // returns null without checking the application.
        if (Resources.TryGetValue("stringToBool", out var value))
            return value as IValueConverter;
        if (Application.Current?.Resources.TryGetValue("stringToBool", out value) == true)
            return value as IValueConverter;
        return null;
    }
}
