/*
 * Builds the control template for a section: a bold header whose text depends on the templated
 * parent's OfukuKbn value, stacked above a ContentView showing whatever view the parent's
 * SectionsView binding supplies. Both bindings read from the BindingContext of the control the
 * template is applied to. FindStyle supplies the header's base style.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS302;

public partial class IDiInformationLinkPage : ContentPageBase
{
    private ControlTemplate CreateSectionsTemplate()
    {
        // The factory runs each time the template is instantiated, so each templated control gets
        // its own layout, style and triggers.
        return new ControlTemplate(() =>
        {
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 6d,
            };

            var headerStyle = new Style(typeof(Label))
            {
                BasedOn = FindStyle("contentsLabelLargeBlack"),
            };

            // OfukuKbn "Oro" sets the outbound-train header and "Fukuro" the return-train header;
            // any other value leaves the text unset.
            var outboundTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("BindingContext.OfukuKbn", source: RelativeBindingSource.TemplatedParent),
                Value = "Oro",
            };
            outboundTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = "行きの列車" });
            headerStyle.Triggers.Add(outboundTrigger);

            var returnTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("BindingContext.OfukuKbn", source: RelativeBindingSource.TemplatedParent),
                Value = "Fukuro",
            };
            returnTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = "帰りの列車" });
            headerStyle.Triggers.Add(returnTrigger);

            var headerLabel = new Label
            {
                Margin = new Thickness(0d, 20d, 0d, 0d),
                FontAttributes = FontAttributes.Bold,
                FontAutoScalingEnabled = false,
                FontSize = 22d,
                VerticalOptions = LayoutOptions.Start,
                Style = headerStyle,
            };
            layout.Children.Add(headerLabel);

            var sectionsView = new ContentView();
            sectionsView.SetBinding(ContentView.ContentProperty,
                new Binding("BindingContext.SectionsView", source: RelativeBindingSource.TemplatedParent));
            layout.Children.Add(sectionsView);

            return layout;
        });
    }

    private Style FindStyle(string key)
    {
        // Page resources are searched before application resources; a missing key or a non-Style
        // value yields null.
        if (Resources.TryGetValue(key, out var value)
            || (Application.Current?.Resources.TryGetValue(key, out value) ?? false))
        {
            return value as Style;
        }
        return null;
    }
}
