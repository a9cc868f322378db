/*
 * Defines a page built on ContentPageBase whose constructor only loads the layout declared in its
 * XAML.
 */
using ZALTETOR.SPApp.MOBILE.Common.Base;
using Microsoft.Extensions.DependencyInjection;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611;

/// <summary>
/// 処理名: QR督促表示権限チケット利用画面
/// 処理概要: QR督促表示権限チケット利用画面の遷移定義
/// 作成日: 2025/10/21
/// 更新日: 2025/10/21
/// </summary>
public partial class QRReminderUsingTicketPage : ContentPageBase
{
    public QRReminderUsingTicketPage()
    {
        // This must run before any element named in the XAML is used, because those elements are
        // created here.
        InitializeComponent();
    }
}
