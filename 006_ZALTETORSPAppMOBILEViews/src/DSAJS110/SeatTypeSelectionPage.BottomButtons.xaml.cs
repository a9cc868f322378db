/*
 * Builds, in code, a footer grid that holds two buttons, and provides the two lookups it needs.
 * LoadDataTemplate first finds the element named "Parent". It then creates both buttons, and each
 * one sends its own CommandParameter string to the ExecuteCommand of Parent's binding context.
 * FindResource supplies styles and colors by searching parentValues before the application
 * resources, and FindByName searches three name scopes in a fixed order. Both lookups throw
 * KeyNotFoundException when nothing matches, so template loading fails outright.
 */
using System.Collections.Generic;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS110;

public partial class SeatTypeSelectionPage : ContentPageBase
{
    private sealed partial class gh
    {
        internal object LoadDataTemplate()
        {
            // This is resolved before any button is created because both command bindings use it
            // as their source, so a missing name throws before anything is built.
            var parent = FindByName("Parent");

            var applyButton = new Button
            {
                Style = (Style)FindResource("footerButtonBgGreen"),
                Margin = new Thickness(0, 15, 0, 0),
                Padding = new Thickness(10),
                CommandParameter = "ProceedToTheSecondHopeApplication"
            };
            // The bound value replaces {0} in the format string; TemplatedParent makes the path
            // resolve against the templated control's binding context.
            applyButton.SetBinding(Button.TextProperty, new Binding("BindingContext.TextApplyButton", stringFormat: "第{0}希望の申込みへ進む", source: RelativeBindingSource.TemplatedParent));
            // Column 1 is the wide middle column between two narrow gutters.
            Grid.SetRow(applyButton, 0);
            Grid.SetColumn(applyButton, 1);
            // Only this button's visibility is bound; the confirm button is always shown.
            applyButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ApplyButtonIsVisible", source: RelativeBindingSource.TemplatedParent));
            applyButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteCommand", source: parent));

            var confirmButton = new Button
            {
                Text = "申込内容を確認する",
                Padding = new Thickness(10),
                Style = (Style)FindResource("footerButtonBgWhite"),
                IsVisible = true,
                BorderWidth = 2,
                BorderColor = (Color)FindResource("colorCustomGreen"),
                TextColor = (Color)FindResource("colorCustomGreen"),
                CommandParameter = "ConfirmApplicationDetails"
            };
            // Row 1 places this button under the apply button, 20 units lower because of
            // RowSpacing.
            Grid.SetRow(confirmButton, 1);
            Grid.SetColumn(confirmButton, 1);
            confirmButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteCommand", source: parent));

            // Each row is sized to its button. For a width of 342, the two 6-unit spacings leave
            // 330, which splits 0.05:1:0.05 into 15, 300 and 15.
            return new Grid
            {
                Margin = new Thickness(0, 0, 0, 20),
                RowSpacing = 20,
                ColumnSpacing = 6,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.05, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(0.05, GridUnitType.Star) }
                },
                Children =
                {
                    applyButton,
                    confirmButton
                }
            };
        }

        private object FindResource(string key)
        {
            // The first match wins, so an earlier entry in parentValues shadows later ones and the
            // application resources.
            foreach (var value in parentValues)
            {
                if (value is VisualElement element && element.Resources.TryGetValue(key, out var resource))
                {
                    return resource;
                }
            }

            // If Application.Current is null, this step is skipped and the lookup throws.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var applicationResource))
            {
                return applicationResource;
            }

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        private object FindByName(string name)
        {
            // Null scopes are skipped through the ?. operator, and the first non-null result is
            // returned.
            foreach (var scope in new INameScope[] { _scope15, _scope4, _scope0 })
            {
                var element = scope?.FindByName(name);
                if (element != null)
                {
                    return element;
                }
            }

            throw new KeyNotFoundException($"Can not find the object referenced by `{name}`");
        }
    }
}
