using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS167
{
    public partial class RouteContentInfomationArea : global::Microsoft.Maui.Controls.ContentView
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        [System.Diagnostics.CodeAnalysis.MemberNotNull("routeInfo")]
        private void InitializeComponent()
        {
            var stringToBool = new global::ZALTETOR.SPApp.MOBILE.BusinessCommon.Share.StringToBoolConverter();
            var resources = new global::Microsoft.Maui.Controls.ResourceDictionary();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("routeInfo", this);
            if (this.StyleId == null)
                this.StyleId = "routeInfo";
            routeInfo = this;
            this.Resources = resources;

            resources.Add("stringToBool", stringToBool);
            resources.Add("EquipmentProductArea1", new ControlTemplate(LoadEquipmentProductArea1));
            resources.Add("EquipmentProductArea2", new ControlTemplate(LoadEquipmentProductArea2));
            resources.Add("EquipmentProductArea3", new ControlTemplate(LoadEquipmentProductArea3));
            var routeContentTemplate = new global::Microsoft.Maui.Controls.DataTemplate(CreateRouteSectionView);
            resources.Add("RouteContentInfomationArea", routeContentTemplate);

            var contentLayout = new StackLayout() { Orientation = StackOrientation.Vertical, Spacing = 0 };

            var routeContent = new StackLayout();
            routeContent.SetValue(BindableLayout.ItemTemplateProperty, routeContentTemplate);
            routeContent.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("EntScreenData.RouteInformationAreaInfo"));
            routeContent.SetValue(StackBase.SpacingProperty, 0d);
            contentLayout.Children.Add(routeContent);

            var routeRowContent = new Grid();
            routeRowContent.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorCustomGainsboro"));
            routeRowContent.SetValue(Grid.ColumnSpacingProperty, 0d);
            routeRowContent.SetValue(Grid.RowSpacingProperty, 0d);
            routeRowContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            routeRowContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            routeRowContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            routeRowContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });

            var directionsArea = new Grid();
            directionsArea.SetValue(Grid.RowProperty, 0);
            directionsArea.SetValue(Grid.RowSpanProperty, 2);
            directionsArea.SetValue(Grid.ColumnProperty, 0);
            directionsArea.SetValue(Grid.ColumnSpacingProperty, 6d);
            directionsArea.SetValue(Grid.RowSpacingProperty, 6d);
            directionsArea.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            directionsArea.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var directionsLeftColor = new StackLayout();
            directionsLeftColor.SetBinding(VisualElement.BackgroundColorProperty, new Binding("EntScreenData.LastRouteInformationAreaInfo.PresentDirectionsColor"));
            directionsLeftColor.HorizontalOptions = LayoutOptions.Center;
            directionsLeftColor.Spacing = 6;
            directionsLeftColor.WidthRequest = 2;
            directionsArea.Children.Add(directionsLeftColor);

            var directionsRightColor = new StackLayout();
            directionsRightColor.SetValue(Grid.RowProperty, 1);
            directionsRightColor.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorTransparent"));
            directionsRightColor.HorizontalOptions = LayoutOptions.Center;
            directionsRightColor.Spacing = 6;
            directionsRightColor.WidthRequest = 2;
            directionsArea.Children.Add(directionsRightColor);

            var circle = new StackLayout() { HorizontalOptions = LayoutOptions.Center, Spacing = 6, VerticalOptions = LayoutOptions.Center };
            circle.SetValue(Grid.RowSpanProperty, 2);
            var circleImage = new Image() { Source = ImageSource.FromFile("route_arrival_station_icon.png") };
            circle.Children.Add(circleImage);
            directionsArea.Children.Add(circle);
            routeRowContent.Children.Add(directionsArea);

            var routeInfoInputted = new StackLayout();
            routeInfoInputted.SetValue(Grid.RowProperty, 0);
            routeInfoInputted.SetValue(Grid.RowSpanProperty, 2);
            routeInfoInputted.SetValue(Grid.ColumnProperty, 1);
            routeInfoInputted.SetValue(View.MarginProperty, new Thickness(0, 5));
            routeInfoInputted.Orientation = StackOrientation.Vertical;
            routeInfoInputted.Spacing = 5;
            routeInfoInputted.VerticalOptions = LayoutOptions.CenterAndExpand;

            var routeInfoInputted_Date = new global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel();
            routeInfoInputted_Date.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.LastRouteInformationAreaInfo.TextForLastDateTimeOfArrival", converter: stringToBool));
            routeInfoInputted_Date.SetValue(VisualElement.StyleProperty, FindStaticResource("contentsLabelLargeBlack"));
            routeInfoInputted_Date.SetBinding(Label.TextProperty, new Binding("EntScreenData.LastRouteInformationAreaInfo.TextForLastDateTimeOfArrival"));
            routeInfoInputted_Date.SetValue(View.VerticalOptionsProperty, LayoutOptions.End);
            routeInfoInputted.Children.Add(routeInfoInputted_Date);
            routeRowContent.Children.Add(routeInfoInputted);

            var routeInfoNotInputted = new StackLayout();
            routeInfoNotInputted.SetValue(Grid.RowProperty, 0);
            routeInfoNotInputted.SetValue(Grid.RowSpanProperty, 2);
            routeInfoNotInputted.SetValue(Grid.ColumnProperty, 2);
            routeInfoNotInputted.SetValue(View.MarginProperty, new Thickness(0, 5));
            routeInfoNotInputted.Orientation = StackOrientation.Vertical;
            routeInfoNotInputted.Spacing = 5;
            routeInfoNotInputted.VerticalOptions = LayoutOptions.FillAndExpand;

            var routeInfoNotInputted_Name = new global::ZALTETOR.SPApp.MOBILE.Common.CustomLabel() { FontAttributes = FontAttributes.Bold };
            routeInfoNotInputted_Name.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.LastRouteInformationAreaInfo.ArriveEkiName", converter: stringToBool));
            routeInfoNotInputted_Name.SetValue(VisualElement.StyleProperty, FindStaticResource("contentsLabelLargeBlack"));
            routeInfoNotInputted_Name.SetBinding(Label.TextProperty, new Binding("EntScreenData.LastRouteInformationAreaInfo.ArriveEkiName"));
            routeInfoNotInputted_Name.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
            routeInfoNotInputted.Children.Add(routeInfoNotInputted_Name);
            routeRowContent.Children.Add(routeInfoNotInputted);

            contentLayout.Children.Add(routeRowContent);

            this.SetValue(ContentView.ContentProperty, contentLayout);
        }

        private object FindStaticResource(string key)
        {
            if (this.Resources != null && this.Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new System.InvalidOperationException($"StaticResource not found for key {key}");
        }
    }
}
