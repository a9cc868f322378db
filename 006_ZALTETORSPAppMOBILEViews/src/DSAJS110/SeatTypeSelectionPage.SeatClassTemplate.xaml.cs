/*
 * Builds the item template for the seat-type list, where each item is a single-row grid whose
 * middle column holds a styled frame containing a label. Styles are looked up by key in the page's
 * resources first, then the application's, so a page-level style wins over an app-level one with
 * the same key.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS110
{
    /// <summary>
    /// 指定席 座席種別選択画面
    /// </summary>
    public partial class SeatTypeSelectionPage : ContentPageBase
    {
        private DataTemplate LoadDataTemplate()
        {
            // 座席種別データテンプレートの作成
            var loadDataTemplate = new DataTemplate(() =>
            {
                // Each 0.01-star side column takes about 1% (0.01/1.02) of the width, acting as a
                // thin margin around the star column.
                Grid mainLayout = new()
                {
                    ColumnSpacing = 6,
                    RowSpacing = 6,
                    RowDefinitions =
                    {
                        new() { Height = 30 }
                    },
                    ColumnDefinitions =
                    {
                        new() { Width = new GridLength(0.01, GridUnitType.Star) },
                        new() { Width = GridLength.Star },
                        new() { Width = new GridLength(0.01, GridUnitType.Star) }
                    }
                };

                // 座席区分名欄背景
                Frame seatTypeNameBackFrame = new()
                {
                    Style = FindStyle("110GreenFrame"),
                };
                Grid.SetRow(seatTypeNameBackFrame, 0);
                Grid.SetColumn(seatTypeNameBackFrame, 1);

                // 座席区分名欄
                var seatTypeNameLabel = new Label()
                {
                    Style = FindStyle("contentsLabelSmallWhite"),
                };
                seatTypeNameLabel.SetBinding(Label.TextProperty,
                    new TemplateBinding("BindingContext"));

                seatTypeNameBackFrame.Content = seatTypeNameLabel;

                mainLayout.Add(seatTypeNameBackFrame);

                return mainLayout;
            });

            return loadDataTemplate;
        }

        private Style? FindStyle(string key)
        {
            object value;
            if (Resources.TryGetValue(key, out value))
            {
                // If the value found under this key is not a Style, this returns null and the
                // application resources are not checked.
                return value as Style;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }

            // Returns null when neither dictionary has the key, and the control then keeps its
            // default style.
            return null;
        }
    }
}
