/*
 * Builds, in code, the visual tree for one list item on the QR distribution page: a header row
 * holding an icon and a bold number, above two equal-width rounded buttons side by side. Item data
 * such as the icon, number, button texts and list index binds from the item's own binding context.
 * The buttons' commands bind through the element named "Parent" in _scope0, so taps reach that
 * element's binding context. Colors are read from that element's resources, falling back to the
 * application's resources.
 */
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS601;

using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Forms.XamEffects;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

public partial class QRDistributionPage : ContentPageBase
{
    private sealed partial class FellowItemTemplate
    {
        internal object LoadDataTemplate()
        {
            // If _scope0 is null or has no "Parent", parentElement is null, and SetResource then
            // reads colors only from application resources.
            var parentElement = _scope0 == null ? null : ((INameScope)_scope0).FindByName("Parent");

            // The 24-unit bottom margin separates consecutive items in the list.
            var root = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 24),
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
            };

            var header = new StackLayout
            {
                HeightRequest = 24,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
            };

            var icon = new Image
            {
                HeightRequest = 24,
                WidthRequest = 24,
            };
            icon.SetBinding(Image.SourceProperty, new Binding("FellowIcon"));
            header.Children.Add(icon);

            var numberLabel = new CustomLabel
            {
                Margin = new Thickness(8, 0, 0, 0),
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                HeightRequest = 21,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
            };
            numberLabel.SetBinding(Label.TextProperty, new Binding("FellowNum"));
            // The key is used exactly as written, so it must match a resource key in Parent or in
            // the application, or the text color stays at its default.
            SetResource(numberLabel, Label.TextColorProperty, "colorCustom#222222", parentElement);
            header.Children.Add(numberLabel);

            root.Children.Add(header);

            var buttonGrid = new Grid
            {
                Margin = new Thickness(0, 8, 0, 0),
                ColumnSpacing = 0,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Start,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                },
            };

            // The 4-unit inner margins on each side add up to an 8-unit gap between the two
            // buttons.
            buttonGrid.Children.Add(CreateButton(0, new Thickness(0, 0, 4, 0), "BindingContext.ShareOnClickedCommand", "BtnTransferText", parentElement));
            buttonGrid.Children.Add(CreateButton(1, new Thickness(4, 0, 0, 0), "BindingContext.PrintOnClickedCommand", "BtnPrintText", parentElement));

            root.Children.Add(buttonGrid);
            return root;
        }

        private static Frame CreateButton(int column, Thickness margin, string commandPath, string textPath, object parentElement)
        {
            var frame = new Frame
            {
                HeightRequest = 44,
                Margin = margin,
                Padding = new Thickness(0),
                HasShadow = false,
                CornerRadius = 20f,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            Grid.SetRow(frame, 0);
            Grid.SetColumn(frame, column);
            SetResource(frame, TouchEffect.ColorProperty, "colorLightGray", parentElement);
            SetResource(frame, Microsoft.Maui.Controls.Frame.BorderColorProperty, "colorCustom#007F58", parentElement);

            var tap = new TapGestureRecognizer();
            // The path is resolved against parentElement, so
            // "BindingContext.ShareOnClickedCommand" reads the command from Parent's binding
            // context, not from the item.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: parentElement));
            // The parameter is bound to the item's ListIndex, which tells the shared command which
            // row was tapped.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("ListIndex"));
            frame.GestureRecognizers.Add(tap);

            var label = new Label
            {
                Margin = new Thickness(0),
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            label.SetBinding(Label.TextProperty, new Binding(textPath));
            SetResource(label, Label.TextColorProperty, "colorCustom#007F58", parentElement);

            frame.Content = label;
            return frame;
        }

        /// <summary>
        /// Assigns the first value found for key, looking in parentElement's resources and then in
        /// the application's. If neither has the key, the property is left unchanged.
        /// </summary>
        private static void SetResource(BindableObject target, BindableProperty property, string key, object parentElement)
        {
            object value;
            // A null or non-VisualElement parentElement skips straight to the application lookup.
            if (parentElement is VisualElement element && element.Resources.TryGetValue(key, out value))
            {
                target.SetValue(property, value);
                // Returning here keeps a parent-level value from being overwritten by an
                // application-level value with the same key.
                return;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                target.SetValue(property, value);
            }
        }
    }
}
