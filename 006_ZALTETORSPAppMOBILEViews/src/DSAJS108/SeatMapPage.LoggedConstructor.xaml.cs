/*
 * Builds the seat map page's controls and binds a SeatMapViewModel to it, logging instead of
 * rethrowing any failure during construction.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS108;
using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS108;
using Syncfusion.Maui.Inputs;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS108;

/// <summary>
/// 座席選択画面（DSAJS108）
/// </summary>
public partial class SeatMapPage : ContentPageBase
{
    #region Constructors
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SeatMapPage()
    {
        try
        {
            // コンポーネント初期化
            this.InitializeComponent();

            // Runs after InitializeComponent, so the controls already exist when the view model
            // receives the page as both arguments.
            this.BindingContext = new SeatMapViewModel(this, this);
        }
        catch (Exception ex)
        {
            // The exception is swallowed, so the page is still constructed, but with no binding
            // context if the failure came first.
            DependencyService.Get<Common.ILoggingService>().Log(ex);
        }
    }
    #endregion //Constructors
}
