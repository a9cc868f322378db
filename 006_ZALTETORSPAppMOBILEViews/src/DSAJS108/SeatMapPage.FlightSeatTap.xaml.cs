using System;
using System.Linq; // Cần thiết cho Count()
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Helpers;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Common.Utils;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS108;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatMapPage : ContentPageBase
{
    // 1. Cập nhật Constructor nhận FlightListData
    public SeatMapPage(FlightListData flight, int selectCount, bool isRoundTrip = false)
    {
        InitializeComponent();

        // Khởi tạo ViewModel với dữ liệu truyền vào
        this.BindingContext = new SeatMapViewModel(flight, selectCount);
    }

    /// <summary>
    /// Handles a tap on one seat cell. Taps are ignored while the view model is loading or when the
    /// sender is not a ContentView bound to a SeatMapItem.
    /// </summary>
    private async void OnSeatTapped(object sender, EventArgs e)
    {
        if (BindingContext is not SeatMapViewModel vm || vm.IsLoading)
            return;

        if (sender is not ContentView view || view.BindingContext is not SeatMapItem seat)
            return;

        // When SeatNo is null the class name stands in, so the status checks below also match a
        // cell that carries its status in ClassNm.
        string rawText = seat.SeatNo ?? seat.ClassNm;

        bool isBusiness = string.Equals(seat.ClassNm, "C", StringComparison.OrdinalIgnoreCase);

#if ANDROID
        if (view.Handler?.PlatformView is Android.Views.View native)
        {
            native.PerformClick();
        }
#endif

        // The status checks run before the business-class check and the count limit, so a taken or
        // unavailable seat shows its own message.
        if (rawText.Equals("OCCUPIED", StringComparison.OrdinalIgnoreCase))
        {
            await ShowMessagePopup("Ghế này đã có người đặt vị trí khác", AnimationName.Beat);
            return;
        }

        if (rawText.Equals("UNAVAILABLE", StringComparison.OrdinalIgnoreCase))
        {
            await ShowMessagePopup("Ghế này không có sẵn.", AnimationName.Beat);
            return;
        }

        // NO_SEAT and "-" mark gaps in the map, so a tap on them does nothing and shows no
        // message.
        if (rawText.Equals("NO_SEAT", StringComparison.OrdinalIgnoreCase) || rawText == "-")
        {
            return;
        }

        if (isBusiness)
        {
            await ShowMessagePopup("Không đủ tiêu chuẩn để đặt ghế hạng thương gia.", AnimationName.Beat);
            return;
        }

        int selectCount = vm.SelectRequiredCount;

        if (selectCount <= 0)
        {
            await ShowMessagePopup("Trong đơn hàng của bạn không còn vị trí hành khách nào để chọn Ghế.", AnimationName.Beat);
            return;
        }

        // The count is taken across all sections before this seat toggles. With 2 required and 2
        // already picked, a third seat is refused, but a picked seat can always be released.
        int selectedSeats = vm.SeatSections.Sum(s => s.Seats.Count(x => x.Selected));

        if (seat.Selected)
        {
            seat.Selected = false;
        }
        else
        {
            if (selectedSeats >= selectCount)
            {
                await ShowMessagePopup(
                    $"Chỉ được chọn {selectCount} ghế.",
                    AnimationName.Beat);
                return;
            }

            seat.Selected = true;
        }

        RefreshBindings(vm);
    }

    /// <summary>
    /// The vm parameter is not read here. Only groups keyed "E" get IsLuggageEnabled set to true,
    /// and every other group is set to false.
    /// </summary>
    private void RefreshBindings(SeatMapViewModel vm)
    {
        foreach (var item in SectionList.ItemsSource.Cast<SeatSectionGroup>())
        {
            item.IsLuggageEnabled = item.Key == "E";
        }
    }

    private async void OnConfirmClicked(object sender, EventArgs e)
    {
        if (BindingContext is not SeatMapViewModel vm)
            return;

        int required = vm.SelectRequiredCount;

        if (required <= 0)
        {
            await ShowMessagePopup(
                "Trong đơn hàng của bạn không còn vị trí hành khách nào để chọn Ghế.",
                AnimationName.Beat);

            return;
        }

        int selectedSeats = vm.SeatSections.Sum(x => x.Seats.Count(s => s.Selected));

        // Zero picks shows a message and stops, so the user cannot move on to payment without
        // seats.
        if (selectedSeats == 0)
        {
            await ShowMessagePopup(
                "Bạn có thể chọn ghế sau cũng được." +
                (vm.IsOnward ? "Bạn muốn bay khứ hồi? Hãy quay lại trang tìm chuyến bay." : ""),
                AnimationName.Beat);

            return;
        }

        if (selectedSeats != required)
        {
            await ShowMessagePopup(
                $"Bạn cần chọn đủ {required} ghế cho đơn hàng này.",
                AnimationName.Beat);

            return;
        }
        else
        {
            await ShowMessagePopup(
                $"Đã xác nhận chọn {required} ghế cho đơn hàng của bạn.",
                AnimationName.Beat);
        }

        // Payment receives the whole section list and must read the Selected flags itself.
        var navigationPage = new NavigationPage(new PaymentPage(vm.Flight, vm.SeatSections));

        await WorkflowNavigationHelper.GoToPage(Navigation, navigationPage, isRoot: true, inset: false, showNavigationBar: false);
    }

    private async void OnbackClicked(object sender, EventArgs e)
    {
        if (BindingContext is not SeatMapViewModel vm)
            return;

        int seatCount = vm.Flight.SelectCount;

        // With one seat or fewer the user returns to the search page. Otherwise the flight list
        // page opens with the count lowered by one, so 3 becomes 2.
        if (seatCount <= 1)
        {
            var navigationPage = new NavigationPage(new SearchFlightMainPage(vm.Flight));

            await WorkflowNavigationHelper.GoToPage(
                Navigation,
                navigationPage,
                isRoot: true,
                inset: false,
                showNavigationBar: false);
        }
        else
        {
            seatCount--;

            var navigationPage = new NavigationPage(
                new SelectFlightPage(vm.Flight, seatCount, vm.IsRoundTrip));

            await WorkflowNavigationHelper.GoToPage(
                Navigation,
                navigationPage,
                isRoot: true,
                inset: false,
                showNavigationBar: false);
        }
    }
}
