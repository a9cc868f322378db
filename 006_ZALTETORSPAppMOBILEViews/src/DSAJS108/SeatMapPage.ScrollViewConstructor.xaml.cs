/*
 * Hands the page's scroll view to its SeatMapPageVM shortly after construction, then forwards each
 * tapped seat frame's ID to that view model so it can refresh the scroll position.
 */
using ZALTETOR.SPApp.MOBILE.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using System.Threading.Tasks;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS108;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Views;
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SeatMapPage : ContentPageBase
{
    /// <summary>
    /// The continuation runs off the UI thread, so the view model call goes through Dispatcher;
    /// BindingContext must already be a SeatMapPageVM or the cast throws.
    /// </summary>
    public SeatMapPage()
    {
        InitializeComponent();
        // ScrollView 초기화가 완료될 때까지 잠시 대기
        Task.Delay(100).ContinueWith(_ =>
        {
            // 초기화가 완료된 후 ScrollView 설정
            Dispatcher.Dispatch(() =>
            {
                ((SeatMapPageVM)BindingContext).SetScrollView(scrollView);
            });
        });
    }
    private void OnTapGestureRecognizerTapped(object sender, TappedEventArgs e)
    {
        XFrame frame = (XFrame)sender;
        // The frame's binding context string serves as the seat ID.
        string seatId = frame.BindingContext!.ToString()!;    //좌석ID 설정
        ((SeatMapPageVM)this.BindingContext).RefreshScrollView(seatId);
    }
}
