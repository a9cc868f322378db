/*
 * Builds in code the item template for one saved credit card in the favorite-condition edit page:
 * a coloured outer frame holding a radio button and the card's details. Each generated view binds
 * to the item's own properties (IsCreditCardIsChecked, IsCreditCardIsEnabled, IsVisiableExpired,
 * CreditName, CreditLogo, CreditNumber, ExpirationDate). The item's check state drives both the
 * radio button and the frame colour, so selecting a card repaints its frame. Styles and colours
 * all come from the page's static resources.
 */
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS403;
using Mopups.Pages;
using Syncfusion.Maui.Buttons;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS403;

public partial class FavoriteConditionEditPage : ContentPageBase
{
    /// <summary>
    /// Returns a template, not a view; the factory lambda runs once per displayed item, so every
    /// card gets its own controls and its own resource lookups.
    /// </summary>
    private DataTemplate CreateCreditCardTemplate()
    {
        return new DataTemplate(() =>
        {
            var outerFrame = new Frame();
            // Gray is the default background; the trigger below overrides it only while the item
            // is checked.
            outerFrame.SetValue(VisualElement.BackgroundColorProperty, FindStaticResource("colorGray"));
            outerFrame.Style = (Style)FindStaticResource("contents403FrameCreditCard");

            // When the bound IsCreditCardIsChecked equals "True", the frame turns colorGreen; when
            // it stops matching, the gray set above returns.
            var checkedTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("IsCreditCardIsChecked"),
                Value = "True"
            };
            checkedTrigger.Setters.Add(new Setter
            {
                Property = VisualElement.BackgroundColorProperty,
                Value = FindStaticResource("colorGreen")
            });
            outerFrame.Triggers.Add(checkedTrigger);

            var enabledTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("IsCreditCardIsEnabled"),
                Value = "True"
            };
            outerFrame.Triggers.Add(enabledTrigger);

            var innerFrame = new Frame();
            // A transparent border on the inner frame lets the outer frame's gray or green
            // background act as the card's visible edge.
            innerFrame.SetValue(Microsoft.Maui.Controls.Frame.BorderColorProperty, FindStaticResource("colorTransparent"));
            innerFrame.Style = (Style)FindStaticResource("contents403Frame");

            var cardGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            // The auto column sizes to the radio button, and the star column gives all remaining
            // width to the details stack.
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var radioButton = new SfRadioButton();
            Grid.SetColumn(radioButton, 0);
            radioButton.SetValue(ToggleButton.CheckedColorProperty, FindStaticResource("colorGreen"));
            // Each card's button gets the group key found under "creditcard", so the buttons
            // sharing that key act as one group.
            radioButton.SetValue(SfRadioButton.GroupKeyProperty, FindStaticResource("creditcard"));
            // Two-way binding writes a tap back to the item's IsCreditCardIsChecked, which the
            // outer frame's trigger also reads, so the colour follows the selection.
            radioButton.SetBinding(SfRadioButton.IsCheckedProperty, new Binding("IsCreditCardIsChecked", BindingMode.TwoWay));
            radioButton.SetBinding(ToggleButton.IsEnabledProperty, new Binding("IsCreditCardIsEnabled", BindingMode.TwoWay));
            radioButton.SetValue(ToggleButton.UncheckedColorProperty, FindStaticResource("colorGray"));
            radioButton.VerticalOptions = LayoutOptions.Center;
            cardGrid.Children.Add(radioButton);

            var detailStack = new StackLayout();
            Grid.SetColumn(detailStack, 1);
            detailStack.Style = (Style)FindStaticResource("contents105StackVertical");

            var expiredLabel = new Label
            {
                Margin = new Thickness(15, 0, 0, 0)
            };
            // The warning stays hidden unless the item's IsVisiableExpired is true; its text is
            // fixed, not bound.
            expiredLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisiableExpired"));
            expiredLabel.Style = (Style)FindStaticResource("contentsLabelSmallRed");
            expiredLabel.Text = "有効期限が切れています。";
            detailStack.Children.Add(expiredLabel);

            var nameLabel = new CustomLabel
            {
                Margin = new Thickness(15, 0, 0, 0)
            };
            nameLabel.Style = (Style)FindStaticResource("contents402LabelMediumBlackBold");
            nameLabel.SetBinding(Label.TextProperty, new Binding("CreditName"));
            detailStack.Children.Add(nameLabel);

            var infoGrid = new Grid
            {
                Margin = new Thickness(15, 0, 0, 0),
                ColumnSpacing = 20,
                HorizontalOptions = LayoutOptions.Start,
                RowSpacing = 0
            };
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // After the auto-sized logo column and two 20-unit column gaps, the number and
            // expiration columns share the remaining width 1:2; for example, 300 units left over
            // become 100 and 200.
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            // The fixed 36-unit height caps the logo; with AspectFit the image scales to fit
            // inside without cropping, so a 100×50 image drawn at full height becomes 72×36.
            var logoStack = new StackLayout
            {
                HeightRequest = 36,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(logoStack, 0);

            var logoImage = new Image
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Center
            };
            logoImage.SetBinding(Image.SourceProperty, new Binding("CreditLogo"));
            logoImage.VerticalOptions = LayoutOptions.CenterAndExpand;
            logoStack.Children.Add(logoImage);
            infoGrid.Children.Add(logoStack);

            var numberLabel = new CustomLabel
            {
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(numberLabel, 1);
            numberLabel.Style = (Style)FindStaticResource("contents402LabelMediumBlack");
            numberLabel.SetBinding(Label.TextProperty, new Binding("CreditNumber"));
            numberLabel.VerticalOptions = LayoutOptions.Center;
            infoGrid.Children.Add(numberLabel);

            var expirationLabel = new CustomLabel
            {
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(expirationLabel, 2);
            expirationLabel.Style = (Style)FindStaticResource("contents402LabelMediumBlack");
            expirationLabel.SetBinding(Label.TextProperty, new Binding("ExpirationDate"));
            expirationLabel.VerticalOptions = LayoutOptions.Center;
            infoGrid.Children.Add(expirationLabel);

            detailStack.Children.Add(infoGrid);
            cardGrid.Children.Add(detailStack);

            // Nesting goes outer frame, inner frame, card grid; the outer frame is returned as the
            // item's root view.
            innerFrame.Content = cardGrid;
            outerFrame.Content = innerFrame;
            return outerFrame;
        });
    }
}
