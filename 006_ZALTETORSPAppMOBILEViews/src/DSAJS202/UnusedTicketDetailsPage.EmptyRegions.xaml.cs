using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Maui.Controls.Xaml;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS202;

/// <summary>
/// クラス    ：UnusedTicketDetailsPage
/// 概要      ：画面「未使用チケット一覧」画面機能
/// 作成日    ：2025/08/11
/// </summary>
public partial class UnusedTicketDetailsPage : ContentPageBase
{
    #region Fields
    #endregion

    #region Window events handler
    #endregion
}
