/*
 * Builds in code the ticket area of the QR ticket screen: status texts, the QR image, the expiry
 * and elapsed time, and three buttons. Each data binding is a path from the view model through
 * InfoPath into DispReservationtInfo, built with nameof, so renaming a ReservationInfo property
 * breaks the build instead of silently breaking the binding. The QR image comes from
 * QrCodeImageConverter, which encodes the QrCode string with ZXing.Net and rasterises it with
 * SkiaSharp into a PNG. The three buttons share the view model's ExecuteCommand and tell their
 * actions apart by a fixed CommandParameter constant.
 */
using System.Globalization;
using SkiaSharp;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS611;
using ZXing;
using ZXing.QrCode;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS611.DataTemplate;

/// <summary>
/// 乗車券QR表示画面の乗車券エリア（QRコード、有効期限、更新・入出場・詳細のボタン）。
/// BindingContext は画面のビューモデル（EntScreenData.DispReservationtInfo を表示する）。
/// </summary>
public class TrainTicketTemplate : ContentView
{
    /// <summary>
    /// Ends with a dot so that appending a property name gives a full path; e.g. InfoPath plus
    /// "QrCode" is "EntScreenData.DispReservationtInfo.QrCode".
    /// </summary>
    private const string InfoPath = "EntScreenData.DispReservationtInfo.";

    public TrainTicketTemplate()
    {
        var layout = new StackLayout { Padding = new Thickness(16, 8), Spacing = 6 };

        var outside = new Label { HorizontalTextAlignment = TextAlignment.Center };
        outside.SetBinding(Label.TextProperty, InfoPath + nameof(ReservationInfo.OutsidePeriodText));
        outside.SetBinding(VisualElement.IsVisibleProperty, InfoPath + nameof(ReservationInfo.IsVisibleOutsidePeriod));
        layout.Children.Add(outside);

        var unpublished = new Label { HorizontalTextAlignment = TextAlignment.Center };
        unpublished.SetBinding(Label.TextProperty, InfoPath + nameof(ReservationInfo.UnpublishedQRTicketText));
        unpublished.SetBinding(VisualElement.IsVisibleProperty, InfoPath + nameof(ReservationInfo.IsVisibleUnpublishedQRTicket));
        layout.Children.Add(unpublished);

        // QRコード（qrData から作る画像）
        var qrImage = new Image { WidthRequest = 144, HeightRequest = 144, HorizontalOptions = LayoutOptions.Center, AutomationId = "QrCodeImage" };
        // The source is rebuilt whenever QrCode changes; a null or empty code gives a null source,
        // leaving the image blank.
        qrImage.SetBinding(Image.SourceProperty, new Binding(InfoPath + nameof(ReservationInfo.QrCode), converter: new QrCodeImageConverter()));
        qrImage.SetBinding(VisualElement.IsVisibleProperty, InfoPath + nameof(ReservationInfo.IsVisibleQRTicket));
        layout.Children.Add(qrImage);

        var status = new Label { HorizontalTextAlignment = TextAlignment.Center };
        status.SetBinding(Label.TextProperty, InfoPath + nameof(ReservationInfo.StatusText));
        layout.Children.Add(status);

        var expiration = new Label { HorizontalTextAlignment = TextAlignment.Center };
        expiration.SetBinding(Label.TextProperty, InfoPath + nameof(ReservationInfo.ExpirationDateTime));
        expiration.SetBinding(VisualElement.IsVisibleProperty, InfoPath + nameof(ReservationInfo.IsVisibleExpirationDate));
        layout.Children.Add(expiration);

        var elapsed = new Label { HorizontalTextAlignment = TextAlignment.Center };
        elapsed.SetBinding(Label.TextProperty, InfoPath + nameof(ReservationInfo.ElapsedTime));
        layout.Children.Add(elapsed);

        var reload = new Button { Text = "更新" };
        // The command is bound, but the parameter is set directly, so the handler always receives
        // EVENT_PARAMETER_BTN_RELOAD; unlike the other two buttons, this one can also be disabled
        // through IsEnableReload.
        reload.SetBinding(Button.CommandProperty, "ExecuteCommand");
        reload.CommandParameter = ShowQRTicketPageViewModel.EVENT_PARAMETER_BTN_RELOAD;
        reload.SetBinding(VisualElement.IsEnabledProperty, InfoPath + nameof(ReservationInfo.IsEnableReload));
        layout.Children.Add(reload);

        var checkIn = new Button { Text = "入場・出場する" };
        checkIn.SetBinding(Button.CommandProperty, "ExecuteCommand");
        checkIn.CommandParameter = ShowQRTicketPageViewModel.EVENT_PARAMETER_BTN_SELF_CHECKIN;
        layout.Children.Add(checkIn);

        var detail = new Button { Text = "詳細" };
        detail.SetBinding(Button.CommandProperty, "ExecuteCommand");
        detail.CommandParameter = ShowQRTicketPageViewModel.EVENT_PARAMETER_BTN_DETAIL;
        layout.Children.Add(detail);

        Content = layout;
    }

    /// <summary>
    /// QRコードの文字列（qrData）から画像を作る（ZXing.Net で符号化し PNG にする）
    /// </summary>
    public class QrCodeImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a non-empty string is encoded; any other value gives null. Each call of the
            // stream factory encodes the code again into a new MemoryStream.
            return value is string qrData && qrData.Length > 0 ? ImageSource.FromStream(() => new MemoryStream(ToPng(qrData))) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        /// <summary>
        /// qrData を ReservationInfo.BarcodeOptions の条件（144×144、バージョン6、誤り訂正Q、ISO-8859-1）で符号化した PNG
        /// </summary>
        public static byte[] ToPng(string aQrData)
        {
            // A fresh ReservationInfo is created only to read its BarcodeOptions, so the size and
            // hints follow that class.
            var options = new ReservationInfo().BarcodeOptions;
            // QRCodeWriter scales the code to the requested width and height with a quiet-zone
            // margin, so the matrix is at least the requested size.
            var matrix = new QRCodeWriter().encode(aQrData, BarcodeFormat.QR_CODE, options.Width, options.Height, options.Hints);
            using var bitmap = new SKBitmap(matrix.Width, matrix.Height);
            // Each module is copied one pixel at a time, true as black and false as white; the
            // BitMatrix indexer takes the column first, then the row.
            for (int y = 0; y < matrix.Height; y++)
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    bitmap.SetPixel(x, y, matrix[x, y] ? SKColors.Black : SKColors.White);
                }
            }
            using var image = SKImage.FromBitmap(bitmap);
            // The using declarations dispose the bitmap, image and encoded data when the method
            // ends, after ToArray has copied the bytes into a managed array.
            using var png = image.Encode(SKEncodedImageFormat.Png, 100);
            return png.ToArray();
        }
    }
}
