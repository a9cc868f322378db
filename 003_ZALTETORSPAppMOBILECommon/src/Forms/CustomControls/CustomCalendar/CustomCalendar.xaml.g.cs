#pragma warning disable
namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar {
    using System.Collections.Generic;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;

    public partial class CustomCalendar : ContentView {

        private object LoadCalendarTemplate() {
            var resolvedReference = new StackLayout();
            resolvedReference.HorizontalOptions = LayoutOptions.FillAndExpand;
            resolvedReference.Orientation = StackOrientation.Vertical;
            resolvedReference.Spacing = 6.0;

            var _titleLabelsStackLayout1 = new StackLayout();
            _titleLabelsStackLayout1.HorizontalOptions = LayoutOptions.FillAndExpand;
            _titleLabelsStackLayout1.Orientation = StackOrientation.Vertical;
            _titleLabelsStackLayout1.Margin = new Thickness(0, 0, 0, 10);
            _titleLabelsStackLayout1.Spacing = 6.0;

            var monthTitleLabel = new CustomLabel();
            monthTitleLabel.FontSize = Device.GetNamedSize(NamedSize.Large, monthTitleLabel.GetType());
            monthTitleLabel.HorizontalTextAlignment = TextAlignment.Center;
            monthTitleLabel.TextColor = Colors.Gray;
            monthTitleLabel.SetBinding(Label.TextProperty, new Binding("MonthTitle"));
            _titleLabelsStackLayout1.Children.Add(monthTitleLabel);

            var titleContentView = new ContentView();
            titleContentView.HorizontalOptions = LayoutOptions.FillAndExpand;
            titleContentView.Margin = new Thickness(0);
            titleContentView.SetBinding(TemplatedView.ControlTemplateProperty, new Binding("AppendMonthTitleTemplate", source: this));
            titleContentView.SetBinding(VisualElement.IsVisibleProperty, new Binding("UseAppendMonthTitleTemplate"));
            _titleLabelsStackLayout1.Children.Add(titleContentView);

            resolvedReference.Children.Add(_titleLabelsStackLayout1);

            var titleGrid = new Grid();
            titleGrid.HorizontalOptions = LayoutOptions.Fill;
            titleGrid.ColumnSpacing = 0.0;
            titleGrid.RowSpacing = 6.0;
            for (int column = 0; column < 7; column++) {
                titleGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(1, GridUnitType.Star)));
            }

            AddWeekTitleLabel(titleGrid, 0, "SundayTitleStyle", "日");
            AddWeekTitleLabel(titleGrid, 1, "WeekdayTitleStyle", "月");
            AddWeekTitleLabel(titleGrid, 2, "WeekdayTitleStyle", "火");
            AddWeekTitleLabel(titleGrid, 3, "WeekdayTitleStyle", "水");
            AddWeekTitleLabel(titleGrid, 4, "WeekdayTitleStyle", "木");
            AddWeekTitleLabel(titleGrid, 5, "WeekdayTitleStyle", "金");
            AddWeekTitleLabel(titleGrid, 6, "SaturdayTitleStyle", "土");

            resolvedReference.Children.Add(titleGrid);

            var dayInfStackLayout = new StackLayout();
            dayInfStackLayout.Spacing = 0.0;
            dayInfStackLayout.Padding = new Thickness(0);
            dayInfStackLayout.Margin = new Thickness(0);
            dayInfStackLayout.Orientation = StackOrientation.Vertical;
            dayInfStackLayout.SetBinding(BindableLayout.ItemsSourceProperty,
                new Binding("DayInfoList", BindingMode.OneWay, (IValueConverter)LookupStaticResource("dayInfListConv")));
            dayInfStackLayout.SetValue(BindableLayout.ItemTemplateProperty, new DataTemplate(LoadDayInfoItemTemplate));

            resolvedReference.Children.Add(dayInfStackLayout);
            return resolvedReference;
        }

        private void AddWeekTitleLabel(Grid titleGrid, int column, string styleKey, string text) {
            var label = new CustomLabel();
            Grid.SetColumn(label, column);
            label.Style = (Style)LookupStaticResource(styleKey);
            label.Text = text;
            titleGrid.Children.Add(label);
        }

        private object LookupStaticResource(string key) {
            // The calendar's styles and converter are in calendarArea's resources: start there.
            Element element = (Element)calendarArea ?? this;
            while (element != null) {
                if (element is VisualElement visualElement && visualElement.Resources.TryGetValue(key, out var value)) {
                    return value;
                }
                element = element.Parent;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue)) {
                return appValue;
            }
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
#pragma warning restore
