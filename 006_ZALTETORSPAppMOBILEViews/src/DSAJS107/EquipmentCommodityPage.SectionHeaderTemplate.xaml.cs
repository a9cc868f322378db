/*
 * Builds, in code, the view tree for one section header of the page. It has a gainsboro header
 * grid with direction lines, times, the station and train names and status badges, followed by a
 * white equipment and product area. Every binding goes through TemplateBindingTo, so paths resolve
 * against the templated parent and begin with "BindingContext.". Resources come from
 * FindStaticResource, which looks in the page first and then in the application, and throws at
 * construction time when a key is missing. The product area takes one of three control templates,
 * chosen by data triggers on flag properties.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS107;
using ZALTETOR.SPApp.MOBILE.Common;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS107;

public partial class EquipmentCommodityPage : ContentPageBase
{
    /// <summary>
    /// Returns a vertical StackLayout with two children, headerGrid on top and productGrid below.
    /// All resource lookups run while building, so a missing key throws KeyNotFoundException before
    /// anything is returned.
    /// </summary>
    private global::Microsoft.Maui.Controls.View CreateSectionHeaderTemplateContent()
    {
        // Fetched once and shared by the four label visibility bindings below, so each label's
        // visibility follows the same string property that supplies its text.
        var stringToBool = (IValueConverter)FindStaticResource("stringToBool");

        var rootLayout = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            Spacing = 0
        };

        // Rows 0 and 1 hold the direction, time and station columns, which each span both rows;
        // row 2 holds the status strip across all columns. The 1:2:8 star split gives, for
        // example, 30, 60 and 240 on a 330-wide grid.
        var headerGrid = new Grid
        {
            ColumnSpacing = 0,
            RowSpacing = 0,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(2, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(8, GridUnitType.Star))
            }
        };
        // Set from the raw resource object, so the "colorCustomGainsboro" key must resolve to a
        // value the BackgroundColor property accepts.
        headerGrid.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorCustomGainsboro"));

        // Direction lines and station type icon
        var directionGrid = new Grid
        {
            ColumnSpacing = 6,
            RowSpacing = 6,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Star)
            }
        };
        // Spanning rows 0 and 1 lets the direction lines run the full height beside both the times
        // and the station names.
        Grid.SetRow(directionGrid, 0);
        Grid.SetRowSpan(directionGrid, 2);
        Grid.SetColumn(directionGrid, 0);

        // The line for the previous direction sits in the default row 0 and the present one in row
        // 1, giving a two-coloured vertical bar that changes colour at the middle.
        var previousDirectionLine = CreateDirectionLine("BindingContext.PreviousDirectionsColor");
        directionGrid.Children.Add(previousDirectionLine);

        var presentDirectionLine = CreateDirectionLine("BindingContext.PresentDirectionsColor");
        Grid.SetRow(presentDirectionLine, 1);
        directionGrid.Children.Add(presentDirectionLine);

        var stationTypeLayout = new StackLayout
        {
            HorizontalOptions = LayoutOptions.Center,
            Spacing = 6,
            VerticalOptions = LayoutOptions.Center
        };
        // No row is set, so it starts at row 0; spanning both rows centres the station-type icon
        // over the point where the two coloured lines meet.
        Grid.SetRowSpan(stationTypeLayout, 2);
        var stationTypeImage = new Image();
        stationTypeImage.SetBinding(Image.SourceProperty, TemplateBindingTo("BindingContext.DepartureStationTypeIcon"));
        stationTypeLayout.Children.Add(stationTypeImage);
        directionGrid.Children.Add(stationTypeLayout);

        headerGrid.Children.Add(directionGrid);

        // Arrival and usage times
        var timeLayout = new StackLayout
        {
            Margin = new Thickness(0, 5, 0, 5),
            Orientation = StackOrientation.Vertical,
            Spacing = 5,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        Grid.SetRow(timeLayout, 0);
        Grid.SetRowSpan(timeLayout, 2);
        Grid.SetColumn(timeLayout, 1);

        var previousArrivalLabel = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            FontSize = 22,
            Style = (Style)FindStaticResource("contentsLabelLargeBlack"),
            VerticalOptions = LayoutOptions.End
        };
        // Visibility and text are bound to the same property, with stringToBool deciding
        // visibility from that string.
        previousArrivalLabel.SetBinding(VisualElement.IsVisibleProperty, TemplateBindingTo("BindingContext.TextForPreviousDateTimeOfArrival", stringToBool));
        previousArrivalLabel.SetBinding(Label.TextProperty, TemplateBindingTo("BindingContext.TextForPreviousDateTimeOfArrival"));
        timeLayout.Children.Add(previousArrivalLabel);

        var timeOfUseLabel = new CustomLabel
        {
            FontAutoScalingEnabled = false,
            FontSize = 22,
            Style = (Style)FindStaticResource("contentsLabelLargeBlack"),
            VerticalOptions = LayoutOptions.Start
        };
        timeOfUseLabel.SetBinding(VisualElement.IsVisibleProperty, TemplateBindingTo("BindingContext.TextForTimeOfUse", stringToBool));
        timeOfUseLabel.SetBinding(Label.TextProperty, TemplateBindingTo("BindingContext.TextForTimeOfUse"));
        timeLayout.Children.Add(timeOfUseLabel);

        headerGrid.Children.Add(timeLayout);

        // Departure station and train name
        var stationLayout = new StackLayout
        {
            Margin = new Thickness(0, 5.5, 0, 5.5),
            Orientation = StackOrientation.Vertical,
            Spacing = 5,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        Grid.SetRow(stationLayout, 0);
        Grid.SetRowSpan(stationLayout, 2);
        Grid.SetColumn(stationLayout, 2);

        var departStationLabel = new CustomLabel
        {
            FontAttributes = FontAttributes.Bold,
            FontAutoScalingEnabled = false,
            FontSize = 22,
            Style = (Style)FindStaticResource("contentsLabelLargeBlack"),
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        // Bold and fixed at size 22 with auto-scaling off, the same size as the time labels, so
        // system font scaling does not change these header texts.
        departStationLabel.SetBinding(VisualElement.IsVisibleProperty, TemplateBindingTo("BindingContext.DepartEkiName", stringToBool));
        departStationLabel.SetBinding(Label.TextProperty, TemplateBindingTo("BindingContext.DepartEkiName"));
        stationLayout.Children.Add(departStationLabel);

        var trainNameLabel = new Label
        {
            Style = (Style)FindStaticResource("contentsLabelCaptionBlack"),
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        trainNameLabel.SetBinding(VisualElement.IsVisibleProperty, TemplateBindingTo("BindingContext.RosenTrainName", stringToBool));
        trainNameLabel.SetBinding(Label.TextProperty, TemplateBindingTo("BindingContext.RosenTrainName"));
        stationLayout.Children.Add(trainNameLabel);

        headerGrid.Children.Add(stationLayout);

        // Transport status icons
        var statusGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto)
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(2, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(8, GridUnitType.Star))
            }
        };
        // The strip repeats the 1:2:8 column split so that its columns line up with the header
        // columns above it.
        Grid.SetRow(statusGrid, 2);
        Grid.SetColumn(statusGrid, 0);
        Grid.SetColumnSpan(statusGrid, 3);

        var statusDirectionGrid = new Grid
        {
            ColumnSpacing = 6,
            RowSpacing = 6,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star)
            }
        };
        Grid.SetRow(statusDirectionGrid, 0);
        Grid.SetColumn(statusDirectionGrid, 0);
        // The present-direction colour continues through the status strip, so the line beside the
        // badges matches the lower half of the line above.
        var statusDirectionLine = CreateDirectionLine("BindingContext.PresentDirectionsColor");
        Grid.SetRow(statusDirectionLine, 1);
        statusDirectionGrid.Children.Add(statusDirectionLine);
        statusGrid.Children.Add(statusDirectionGrid);

        var iconGrid = new Grid
        {
            Margin = new Thickness(0, 10),
            Padding = new Thickness(0),
            ColumnSpacing = 5,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto)
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)
            }
        };
        Grid.SetRow(iconGrid, 0);
        Grid.SetColumn(iconGrid, 1);
        Grid.SetColumnSpan(iconGrid, 2);
        // Bound without a converter, this hides the whole badge row, including the
        // departure-exceeded badge, unless IsSectionYusoshogai is true.
        iconGrid.SetBinding(VisualElement.IsVisibleProperty, TemplateBindingTo("BindingContext.IsSectionYusoshogai"));

        var yusoStatusBorder = new Border
        {
            Style = (Style)FindStaticResource("delayIconBorder")
        };
        Grid.SetColumn(yusoStatusBorder, 0);
        // The border starts with the delay style. While SectionYusoStatus equals "1", the trigger
        // swaps it to the suspension style, and for any other value the trigger's setter is undone
        // and the delay style returns.
        yusoStatusBorder.Triggers.Add(new DataTrigger(typeof(Border))
        {
            Binding = TemplateBindingTo("BindingContext.SectionYusoStatus"),
            Value = "1",
            Setters =
            {
                new Setter { Property = VisualElement.StyleProperty, Value = FindStaticResource("suspensionIconBorder") }
            }
        });

        var yusoStatusLabel = new CustomLabel
        {
            Style = (Style)FindStaticResource("yusoIconLabelBase")
        };
        // The default text is the delay message. The trigger below switches it to the suspension
        // message on the same "1" condition as the border trigger, so text and style always change
        // together.
        yusoStatusLabel.SetValue(Label.TextProperty, FindStaticResource("delayIconMessage"));
        yusoStatusLabel.Triggers.Add(new DataTrigger(typeof(Label))
        {
            Binding = TemplateBindingTo("BindingContext.SectionYusoStatus"),
            Value = "1",
            Setters =
            {
                new Setter { Property = Label.TextProperty, Value = FindStaticResource("suspensionIconMessage") }
            }
        });
        yusoStatusBorder.Content = yusoStatusLabel;
        iconGrid.Children.Add(yusoStatusBorder);

        // Placed in the star column and aligned to the start, this badge sits just after the delay
        // or suspension badge in the Auto column. Its own visibility binding lets it show or hide
        // independently of that badge.
        var departureExceededBorder = new Border
        {
            HorizontalOptions = LayoutOptions.Start,
            Style = (Style)FindStaticResource("departureTimeExceededIconBorder")
        };
        Grid.SetColumn(departureExceededBorder, 1);
        departureExceededBorder.SetBinding(VisualElement.IsVisibleProperty, TemplateBindingTo("BindingContext.IsVisibleDepartureTimeExceededIcon"));

        var departureExceededLabel = new CustomLabel
        {
            Style = (Style)FindStaticResource("yusoIconLabelBase")
        };
        departureExceededLabel.SetValue(Label.TextProperty, FindStaticResource("departureTimeExceededIconMessage"));
        departureExceededLabel.SetValue(Label.TextColorProperty, FindStaticResource("colorWhite"));
        departureExceededBorder.Content = departureExceededLabel;
        iconGrid.Children.Add(departureExceededBorder);

        statusGrid.Children.Add(iconGrid);
        headerGrid.Children.Add(statusGrid);
        rootLayout.Children.Add(headerGrid);

        // Equipment and product area
        var productGrid = new Grid
        {
            ColumnSpacing = 0,
            RowSpacing = 0,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto)
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(10, GridUnitType.Star))
            }
        };
        productGrid.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorWhite"));

        var productDirectionGrid = new Grid
        {
            ColumnSpacing = 6,
            RowSpacing = 6,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star)
            }
        };
        Grid.SetRow(productDirectionGrid, 0);
        Grid.SetRowSpan(productDirectionGrid, 2);
        Grid.SetColumn(productDirectionGrid, 0);
        var productDirectionLine = CreateDirectionLine("BindingContext.PresentDirectionsColor");
        // FillAndExpand stretches the coloured line to the full height of whichever product
        // template is showing.
        productDirectionLine.VerticalOptions = LayoutOptions.FillAndExpand;
        productDirectionGrid.Children.Add(productDirectionLine);
        productGrid.Children.Add(productDirectionGrid);

        var productAreaView = new ContentView();
        Grid.SetColumn(productAreaView, 1);
        productAreaView.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorWhite"));
        // Each trigger applies its own ControlTemplate while its flag is "True". Only the third
        // trigger also adds a top margin of 10 and aligns the content to the start.
        productAreaView.Triggers.Add(CreateProductAreaTrigger("BindingContext.EquipmentProductArea1", "EquipmentProductArea1"));
        productAreaView.Triggers.Add(CreateProductAreaTrigger("BindingContext.EquipmentProductArea2", "EquipmentProductArea2"));
        var productArea3Trigger = CreateProductAreaTrigger("BindingContext.EquipmentProductArea3", "EquipmentProductArea3");
        productArea3Trigger.Setters.Add(new Setter { Property = global::Microsoft.Maui.Controls.View.MarginProperty, Value = new Thickness(0, 10, 0, 0) });
        productArea3Trigger.Setters.Add(new Setter { Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = LayoutOptions.Start });
        productAreaView.Triggers.Add(productArea3Trigger);
        productGrid.Children.Add(productAreaView);

        rootLayout.Children.Add(productGrid);

        return rootLayout;
    }

    /// <summary>
    /// Produces an empty 2-wide centred StackLayout whose background colour is bound to colorPath
    /// on the templated parent, so it draws as a thin vertical coloured bar. It is static because
    /// it only uses the static binding helper.
    /// </summary>
    private static StackLayout CreateDirectionLine(string colorPath)
    {
        var directionLine = new StackLayout
        {
            HorizontalOptions = LayoutOptions.Center,
            Spacing = 6,
            WidthRequest = 2
        };
        directionLine.SetBinding(VisualElement.BackgroundColorProperty, TemplateBindingTo(colorPath));
        return directionLine;
    }

    /// <summary>
    /// The first setter applies the template registered under templateKey. The second binds the
    /// ContentView's BindingContext to the templated parent's BindingContext, so the chosen
    /// template binds against the same section data as the header. When the flag stops matching,
    /// both setters are undone.
    /// </summary>
    private DataTrigger CreateProductAreaTrigger(string visiblePath, string templateKey)
    {
        return new DataTrigger(typeof(ContentView))
        {
            Binding = TemplateBindingTo(visiblePath),
            Value = "True",
            Setters =
            {
                new Setter { Property = TemplatedView.ControlTemplateProperty, Value = FindStaticResource(templateKey) },
                new Setter { Property = BindableObject.BindingContextProperty, Value = TemplateBindingTo("BindingContext") }
            }
        };
    }

    /// <summary>
    /// Each binding uses RelativeBindingSource.TemplatedParent, so paths start at the templated
    /// parent rather than this view's own BindingContext. Outside a templated control these
    /// bindings have no source. The optional converter lets visibility bindings share this helper.
    /// </summary>
    private static Binding TemplateBindingTo(string path, IValueConverter? converter = null)
    {
        return new Binding(path, converter: converter, source: RelativeBindingSource.TemplatedParent);
    }

    /// <summary>
    /// Page resources take priority, so a key defined both on the page and in the application
    /// returns the page value. When Application.Current is null, the application lookup is skipped
    /// and the method goes straight to the exception.
    /// </summary>
    private object FindStaticResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        // Throwing here, rather than returning null, makes a missing key stop the template from
        // being built, instead of leaving a style or value silently unset.
        throw new KeyNotFoundException($"StaticResource not found for key {key}");
    }
}
