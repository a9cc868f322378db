/*
 * Picks the ticket-face template for each list item. QR tickets get the QR layout; every other
 * item, including null and non-TicketAreaEntity items, gets the normal layout.
 */
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

namespace ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS005.Template;

/// <summary>
/// 券面テンプレートの選択：QRチケットは QRTicketFrameView、それ以外は NormalTicketFrameView
/// </summary>
public class TicketFrameTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// 通常の券面
    /// </summary>
    public DataTemplate NormalTicketTemplate { get; set; } = new DataTemplate(typeof(NormalTicketFrameView));

    /// <summary>
    /// QRチケットの券面
    /// </summary>
    public DataTemplate QRTicketTemplate { get; set; } = new DataTemplate(typeof(QRTicketFrameView));

    /// <summary>
    /// Both templates are settable properties, so markup can replace the defaults.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        return (item as TicketAreaEntity)?.IsQRTicket == true ? QRTicketTemplate : NormalTicketTemplate;
    }
}
