/*
 * Builds the seat-map page. The constructor creates a star-sized grid with one row and one column
 * per seat row, fills the header label with the date, times, duration and route fare, then places
 * either a disabled-seat view or a train seat in each cell. Each train seat's selection-count
 * event drives whether the continue and cancel controls and the button area are shown.
 */
using System.Runtime.CompilerServices;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Enums;
using ZALTETOR.SPApp.MOBILE.Common.Extensions;
using ZALTETOR.SPApp.MOBILE.Common.Helpers;
using ZALTETOR.SPApp.MOBILE.Models.Menu;
using ZALTETOR.SPApp.MOBILE.Models.Models;
using ZALTETOR.SPApp.MOBILE.Models.Parameters;
using ZALTETOR.SPApp.MOBILE.Models.TransModels;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS108.ViewModels;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

public partial class SeatMapPage : ContentPageBase
{
    private sealed partial class SeatMapState
    {
        public SeatMapState()
        {
        }
    }

	public SeatMapPage()
	{
		InitializeComponent();
        // The column count is also taken from the number of seat rows, so the grid is square.
        int gridSize = SeatMapViewModel.SeatLayoutModel.Seats.Length;
        SeatMapViewModel.GridCount = gridSize;
        this.SeatContainer.RowDefinitions.Clear();
        this.SeatContainer.ColumnDefinitions.Clear();
        var routeFare = SeatMapViewModel.ItemParameter.StartPoint + "-" + SeatMapViewModel.ItemParameter.EndPoint + " [" + SeatMapViewModel.ItemParameter.TicketPrice + " /" + SeatMapViewModel.ItemParameter.Currency + "]";
        // Casting the duration's total minutes to int truncates, e.g. 90.5 minutes shows as 90.
        this.InfoLabel.Text = $"{CommonHelper.GetDisplayFormattedDate(SeatMapViewModel.ItemParameter.DepartureTime.Date)}" +
                $" {SeatMapViewModel.ItemParameter.DepartureTime.Time}-{SeatMapViewModel.ItemParameter.EndTime.Time}({(int)SeatMapViewModel.ItemParameter.Duration.TotalMinutes}分)" +
                $"\n{routeFare}";
        for (int i = 0; i < gridSize; i++)
        {
            this.SeatContainer.RowDefinitions.Add(new RowDefinition(GridLength.Star));
            this.SeatContainer.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        }
        for (int i = 0; i < gridSize; i++)
        {
            var seatRow = SeatMapViewModel.SeatLayoutModel.Seats[i];
            for (int j = 0; j < seatRow.Length; j++)
            {
                var seat = seatRow[j];
                if (seat.Type == "disabled")
                {
                    // The cell id is (row+1)*10+column, e.g. row 1, column 2 gives 22.
                    var seatView = new DisabledSeat(((i + 1) * 10) + j);
                    // Grid.Add takes the column before the row, so j is the column and i the row.
                    this.SeatContainer.Add(seatView, j, i);
                    continue;
                }
                var trainSeat = ServiceHelper.GetTrainSeat(seat);
                this.SeatContainer.Add(trainSeat, j, i);
                // Each seat's handler writes the count it reports into SelectingSeatCount, and a
                // count of zero hides all the action controls.
                trainSeat.OnSelectCountChanged += (selectCount) =>
                {
                    SeatMapViewModel.SelectingSeatCount = selectCount;
                    var noneSelected = selectCount == 0;
                    this.IsValid = !noneSelected;
                    ContinueBtn.IsVisible = !noneSelected;
                    CancelBtn.IsVisible = !noneSelected;
                    LineArea.IsVisible = !noneSelected;
                    // ButtonArea must be a direct child of SeatContainer; otherwise only a debug
                    // warning is written. Toggling it also shifts the next sibling's margin by
                    // ButtonArea's margin.
                    this.SeatContainer.SetElementVisible(ButtonArea, !noneSelected);
                };
            }
        }

    }
}
