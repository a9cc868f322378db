/*
 * Builds, in code, the view for one calendar day: a 40-unit row with a coloured circle under the
 * day number, and a 15-unit row listing that day's comments. Every value binds to the
 * BindingContext of the templated parent, so the cell shows whichever day object is set there.
 * Tapping the number passes that object to the control's DayTappedCommand.
 */
using Syncfusion.Maui.Core;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar;

public partial class CustomCalendar : ContentView
{
    #region Day Cell Layout

    // Day cell: day number on a circle, comment list below it
    private object LoadDayCellTemplate()
    {
        var dayGrid = new Grid
        {
            RowSpacing = 0,
            ColumnSpacing = 0,
            Margin = new Thickness(0),
            Padding = new Thickness(0)
        };
        // Binding through RelativeBindingSource.TemplatedParent makes each cell read the day
        // object of the control hosting the template, not the grid's own context.
        dayGrid.SetBinding(VisualElement.BackgroundColorProperty,
            new Binding("BindingContext.BackgroundColor", source: RelativeBindingSource.TemplatedParent));

        // When that day object is null, the trigger hides the whole grid, so an empty slot draws
        // nothing.
        var emptyDayTrigger = new DataTrigger(typeof(Grid))
        {
            Binding = new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent),
            Value = null
        };
        emptyDayTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
        dayGrid.Triggers.Add(emptyDayTrigger);

        // Row 0 is 40 tall and the circle is 40 wide with corner radius 20, half of 40, so the box
        // renders round.
        dayGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
        dayGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });

        var circle = new BoxView
        {
            Margin = new Thickness(0),
            WidthRequest = 40,
            CornerRadius = new CornerRadius(20),
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(circle, 0);
        circle.SetBinding(BoxView.ColorProperty,
            new Binding("BindingContext.CircleColor", source: RelativeBindingSource.TemplatedParent));
        dayGrid.Children.Add(circle);

        // Shares row 0 with the circle and is added after it, so the number is drawn on top.
        var dayLabel = new CustomLabel
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        Grid.SetRow(dayLabel, 0);
        dayLabel.FontSize = Device.GetNamedSize(NamedSize.Small, dayLabel.GetType());
        dayLabel.SetBinding(Label.TextColorProperty,
            new Binding("BindingContext.DayTextColor", source: RelativeBindingSource.TemplatedParent));
        dayLabel.SetBinding(Label.TextProperty,
            new Binding("BindingContext.Date.Day", source: RelativeBindingSource.TemplatedParent));

        // Only the label takes taps, and it sends the day object as the parameter.
        var dayTap = new TapGestureRecognizer();
        dayTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("DayTappedCommand", source: this));
        dayTap.SetBinding(TapGestureRecognizer.CommandParameterProperty,
            new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent));
        dayLabel.GestureRecognizers.Add(dayTap);
        dayGrid.Children.Add(dayLabel);

        var commentStack = new StackLayout
        {
            Margin = new Thickness(0),
            Spacing = 0,
            Padding = new Thickness(0),
            Orientation = StackOrientation.Vertical
        };
        Grid.SetRow(commentStack, 1);
        // Each comment item in the 15-unit row is built by LoadCommentTemplate.
        commentStack.SetBinding(BindableLayout.ItemsSourceProperty,
            new Binding("BindingContext.CommentList", source: RelativeBindingSource.TemplatedParent));
        BindableLayout.SetItemTemplate(commentStack, new DataTemplate(LoadCommentTemplate));
        dayGrid.Children.Add(commentStack);

        return dayGrid;
    }

    #endregion
}
