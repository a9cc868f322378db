/*
 * Holds the PDF stream the receipt screen shows. Each assignment raises PropertyChanged so
 * bindings pick up the new stream.
 */
using System.IO;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS502;

/// <summary>
/// DSAJS502 ご利用票兼領収書画面のエンティティクラス
/// </summary>
public class ReceiptIssuePageEntity : BaseEntity
{
    private Stream _pdfDocumentStream;

    /// <summary>
    /// 表示するPDF
    /// </summary>
    public Stream PdfDocumentStream
    {
        get => _pdfDocumentStream;
        set { _pdfDocumentStream = value; OnPropertyChanged(); }
    }
}
