/*
 * Builds one calendar week row as a seven-column grid of templated day cells, each bound to one
 * element of the row's binding context.
 */
using Microsoft.Maui.Controls.Shapes;

namespace ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls.CustomCalendar
{
    public partial class CustomCalendar : ContentView
    {
        private static Grid CreateWeekRow()
        {
            var weekRow = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 0,
                RowSpacing = 6
            };

            for (int column = 0; column < 7; column++)
            {
                // Equal star widths split the row into seven same-size columns.
                weekRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }

            for (int column = 0; column < 7; column++)
            {
                var dayCell = new TemplatedView();
                Grid.SetColumn(dayCell, column);
                // Cell N takes element [N] of the row's context, so that context must be indexable
                // by 0 to 6.
                dayCell.SetBinding(BindableObject.BindingContextProperty, $"[{column}]");
                weekRow.Children.Add(dayCell);
            }

            return weekRow;
        }
    }
}
