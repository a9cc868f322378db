/*
 * Builds the seat-condition screen in code: a title bar, then scrolling sections bound to
 * EntScreenData.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS110
{
    public partial class SeatTypeSelectionPage : ContentPageBase
    {
        /// <summary>
        /// Resources are filled before any GetStaticResource call, which reads them first.
        /// </summary>
        private void InitializeComponent()
        {
            if (NameScope.GetNameScope(this) == null)
            {
                NameScope.SetNameScope(this, new NameScope());
            }
            NameScope.GetNameScope(this).RegisterName("Parent", this);
            if (StyleId == null)
            {
                StyleId = "Parent";
            }

            var stringToBool = new StringToBoolConverter();
            var objectToBool = new ObjectToBoolConverter();
            var intToBool = new IntToBoolConverter();
            var lblGreenBg = new ControlTemplate(LoadGreenLabelTemplate);
            var trainNameTimeEquipmentView = new ControlTemplate(LoadTrainNameTimeEquipmentTemplate);
            var buttomView = new ControlTemplate(LoadBottomTemplate);

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("stringToBool", stringToBool);
            resources.Add("objectToBool", objectToBool);
            resources.Add("intToBool", intToBool);
            // The page's own style (no other screen defines it): the green band behind 「第n希望」 and
            // behind each seat-class name, read below and by the seat-class template (SeatTypeSelectionPage.SeatClassTemplate.xaml.cs).
            resources.Add("110GreenFrame", new Style(typeof(Microsoft.Maui.Controls.Frame))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromArgb("#007F5A") },
                    new Setter { Property = Microsoft.Maui.Controls.Frame.BorderColorProperty, Value = Colors.Transparent },
                    new Setter { Property = Microsoft.Maui.Controls.Frame.HasShadowProperty, Value = false },
                    new Setter { Property = Microsoft.Maui.Controls.Frame.CornerRadiusProperty, Value = 2f },
                    new Setter { Property = Microsoft.Maui.Controls.Layout.PaddingProperty, Value = new Thickness(8, 4) },
                },
            });
            resources.Add("lblGreenBg", lblGreenBg);
            resources.Add("TrainNameTimeEquipmentView", trainNameTimeEquipmentView);
            resources.Add("buttomView", buttomView);

            SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var rootLayout = new StackLayout();
            rootLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorCustomLightGray"));
            rootLayout.Spacing = 6d;

            var mainGrid = new Grid
            {
                Margin = new Thickness(0d, 0d, 0d, 0d),
                ColumnSpacing = 0d,
                RowSpacing = 0d,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            mainGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            mainGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(0.01, GridUnitType.Star)));
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(0.01, GridUnitType.Star)));

            var titleGrid = new Grid();
            titleGrid.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorWhite"));
            titleGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            titleGrid.Margin = new Thickness(0d, 0d, 0d, 0d);
            titleGrid.RowSpacing = 0d;
            titleGrid.ColumnSpacing = 6d;
            Grid.SetColumn(titleGrid, 0);
            Grid.SetColumnSpan(titleGrid, 3);
            titleGrid.VerticalOptions = LayoutOptions.CenterAndExpand;
            titleGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(1.5, GridUnitType.Star)));
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(4d, GridUnitType.Star)));
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(1.5, GridUnitType.Star)));

            var backButtonLayout = new StackLayout { Margin = new Thickness(10d, 0d, 10d, 0d) };
            Grid.SetRow(backButtonLayout, 0);
            Grid.SetColumn(backButtonLayout, 0);
            backButtonLayout.Spacing = 6d;
            backButtonLayout.SetValue(VisualElement.StyleProperty, GetStaticResource("BackButtonStackLayOut"));
            backButtonLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("PageIsVisible"));
            var backTapGesture = new TapGestureRecognizer();
            backTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExecuteCommand"));
            backTapGesture.CommandParameter = "BtnBack";
            backButtonLayout.GestureRecognizers.Add(backTapGesture);

            var backButtonImage = new Image();
            backButtonImage.SetValue(VisualElement.StyleProperty, GetStaticResource("BackButtonImage"));
            backButtonImage.Margin = new Thickness(5d);
            backButtonLayout.Children.Add(backButtonImage);
            titleGrid.Children.Add(backButtonLayout);

            var titleLabel = new Label();
            titleLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("titleBarTitleNameLabelBgWhite"));
            Grid.SetColumn(titleLabel, 1);
            titleLabel.Margin = new Thickness(0d, 15d, 0d, 15d);
            titleLabel.Text = "座席条件選択";
            titleGrid.Children.Add(titleLabel);
            mainGrid.Children.Add(titleGrid);

            var contentScrollView = new ScrollView { Margin = new Thickness(0d, 0d, 0d, 0d) };
            Grid.SetRow(contentScrollView, 1);
            Grid.SetColumn(contentScrollView, 0);
            contentScrollView.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorCustomLightGray"));
            Grid.SetColumnSpan(contentScrollView, 3);
            contentScrollView.Padding = new Thickness(0d, 10d, 0d, 30d);
            contentScrollView.SetBinding(VisualElement.IsVisibleProperty, new Binding("PageIsVisible"));

            var contentLayout = new StackLayout();
            contentLayout.SetValue(VisualElement.BackgroundColorProperty, GetStaticResource("colorCustomLightGray"));
            contentLayout.Orientation = StackOrientation.Vertical;
            contentLayout.Spacing = 6d;

            var desireOrderGrid = new Grid();
            desireOrderGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("EntScreenData.IsVisiableDesireOrder"));
            desireOrderGrid.ColumnSpacing = 6d;
            desireOrderGrid.RowSpacing = 6d;
            desireOrderGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            desireOrderGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(0.01, GridUnitType.Star)));
            desireOrderGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            desireOrderGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(0.01, GridUnitType.Star)));

            var desireOrderFrame = new Frame();
            desireOrderFrame.SetValue(VisualElement.StyleProperty, GetStaticResource("110GreenFrame"));
            Grid.SetRow(desireOrderFrame, 0);
            Grid.SetColumn(desireOrderFrame, 1);

            var desireOrderLabel = new Label();
            desireOrderLabel.SetBinding(Label.TextProperty, new Binding("EntScreenData.DesireOrder", stringFormat: "第{0}希望"));
            desireOrderLabel.SetValue(VisualElement.StyleProperty, GetStaticResource("contentsLabelSmallWhite"));
            desireOrderFrame.Content = desireOrderLabel;
            desireOrderGrid.Children.Add(desireOrderFrame);
            contentLayout.Children.Add(desireOrderGrid);

            StackLayout CreateSection(Binding visibleBinding, ControlTemplate template, string contextPath)
            {
                var section = new StackLayout();
                section.SetBinding(VisualElement.IsVisibleProperty, visibleBinding);
                section.Spacing = 6d;
                var view = new TemplatedView { ControlTemplate = template };
                view.SetBinding(BindableObject.BindingContextProperty, new Binding(contextPath));
                section.Children.Add(view);
                return section;
            }

            contentLayout.Children.Add(CreateSection(new Binding("EntScreenData.IsVisiableTrainLable"), lblGreenBg, "EntScreenData.BoundingTrainLabelText"));
            contentLayout.Children.Add(CreateSection(new Binding("EntScreenData.BoundingRosenArea1", converter: objectToBool), trainNameTimeEquipmentView, "EntScreenData.BoundingRosenArea1"));
            contentLayout.Children.Add(CreateSection(new Binding("EntScreenData.BoundingRosenArea2", converter: objectToBool), trainNameTimeEquipmentView, "EntScreenData.BoundingRosenArea2"));
            contentLayout.Children.Add(CreateSection(new Binding("EntScreenData.BoundingRosenArea3", converter: objectToBool), trainNameTimeEquipmentView, "EntScreenData.BoundingRosenArea3"));
            contentLayout.Children.Add(CreateSection(new Binding("EntScreenData.IsVisiableTrainLable"), lblGreenBg, "EntScreenData.ReturnTrainLabelText"));
            contentLayout.Children.Add(CreateSection(new Binding("EntScreenData.ReturnRosenArea1", converter: objectToBool), trainNameTimeEquipmentView, "EntScreenData.ReturnRosenArea1"));
            contentLayout.Children.Add(CreateSection(new Binding("EntScreenData.ReturnRosenArea2", converter: objectToBool), trainNameTimeEquipmentView, "EntScreenData.ReturnRosenArea2"));
            contentLayout.Children.Add(CreateSection(new Binding("EntScreenData.ReturnRosenArea3", converter: objectToBool), trainNameTimeEquipmentView, "EntScreenData.ReturnRosenArea3"));

            var bottomView = new TemplatedView { ControlTemplate = buttomView };
            Grid.SetRow(bottomView, 8);
            Grid.SetColumn(bottomView, 1);
            bottomView.SetBinding(BindableObject.BindingContextProperty, new Binding("EntScreenData"));
            contentLayout.Children.Add(bottomView);

            contentScrollView.Content = contentLayout;
            mainGrid.Children.Add(contentScrollView);
            rootLayout.Children.Add(mainGrid);
            Content = rootLayout;
        }

        /// <summary>
        /// Page resources win over application resources.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
