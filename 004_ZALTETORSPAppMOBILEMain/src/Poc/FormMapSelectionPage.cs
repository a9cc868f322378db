/*
 * A popup, built in code, that edits one station's latitude, longitude and geofence radius. The
 * entries are filled with invariant-culture text and parsed back with the invariant culture, so
 * the decimal separator is a dot whatever the device language. Saving validates the values and
 * writes them, plus an update time, into the station record. It then stores that record through
 * the local database service, closes the popup, and runs the caller's callback. Invalid input only
 * shows a red message and keeps the popup open. Closing without saving pops the popup and skips
 * the callback.
 */
using System.Globalization;
using Mopups.Pages;
using Mopups.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.MOBILE.Common.Services;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Poc.Geofence;

/// <summary>
/// POC：駅のジオフェンス（緯度・経度・半径）の編集。地図は使わず値で入力し、
/// アプリ用駅QR関連情報（Appekekiqrinfo）に保存して呼出し元に知らせる。
/// </summary>
public class FormMapSelectionPage : PopupPage
{
    private readonly Action _callBack;
    private readonly Appekekiqrinfo _stationInfo;
    private readonly INavigationService _navigationService;
    private readonly Entry _latitude;
    private readonly Entry _longitude;
    private readonly Entry _radiusGeofence;
    private readonly Label _message;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="aCallBack">保存後の処理</param>
    /// <param name="aStationName">駅名</param>
    /// <param name="aStationInfo">駅のQR関連情報</param>
    /// <param name="aNavigationService">画面遷移サービス（ローカルDBを引く）</param>
    public FormMapSelectionPage(Action aCallBack, string aStationName, Appekekiqrinfo aStationInfo, INavigationService aNavigationService)
    {
        _callBack = aCallBack;
        _stationInfo = aStationInfo;
        _navigationService = aNavigationService;

        _latitude = new Entry { Keyboard = Keyboard.Numeric, Text = aStationInfo.Eklatitude.ToString(CultureInfo.InvariantCulture) };
        _longitude = new Entry { Keyboard = Keyboard.Numeric, Text = aStationInfo.Eklongitude.ToString(CultureInfo.InvariantCulture) };
        _radiusGeofence = new Entry { Keyboard = Keyboard.Numeric, Text = aStationInfo.Ekradiusgeofence.ToString(CultureInfo.InvariantCulture) };
        _message = new Label { TextColor = Colors.Red };

        var save = new Button { Text = "保存" };
        save.Clicked += async (s, e) => await SaveAsync();
        var close = new Button { Text = "閉じる" };
        close.Clicked += async (s, e) => await MopupService.Instance.PopAsync();

        Content = new Frame
        {
            Margin = new Thickness(24),
            Padding = new Thickness(16),
            BackgroundColor = Colors.White,
            VerticalOptions = LayoutOptions.Center,
            Content = new VerticalStackLayout
            {
                Spacing = 8,
                Children =
                {
                    new Label { Text = aStationName, FontAttributes = FontAttributes.Bold },
                    new Label { Text = "緯度" }, _latitude,
                    new Label { Text = "経度" }, _longitude,
                    new Label { Text = "ジオフェンス半径（m）" }, _radiusGeofence,
                    _message,
                    new HorizontalStackLayout { Spacing = 8, Children = { close, save } },
                },
            },
        };
    }

    /// <summary>
    /// 入力値を駅のQR関連情報に保存する
    /// </summary>
    private async Task SaveAsync()
    {
        // Ranges are inclusive, so latitude "90" passes and "90.1" fails. The radius must be a
        // positive whole number, so "0" and "12.5" both fail. The checks short-circuit, so the
        // first failing value stops the parsing of the rest.
        if (!float.TryParse(_latitude.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out float latitude) || latitude < -90 || latitude > 90
            || !float.TryParse(_longitude.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out float longitude) || longitude < -180 || longitude > 180
            || !int.TryParse(_radiusGeofence.Text, out int radius) || radius <= 0)
        {
            _message.Text = "緯度（-90～90）・経度（-180～180）・半径（1以上）を入力してください";
            return;
        }

        _stationInfo.Eklatitude = latitude;
        _stationInfo.Eklongitude = longitude;
        _stationInfo.Ekradiusgeofence = radius;
        // Local time as a 14-digit string from year to second.
        _stationInfo.Updatetime = DateTime.Now.ToString("yyyyMMddHHmmss");
        // The record is written as a one-element list. If no ILocalDataBase service is found, the
        // write is skipped, but the popup still closes and the callback still runs.
        _navigationService.GetService<ILocalDataBase>()?.SetDataTable(new List<Appekekiqrinfo> { _stationInfo });

        await MopupService.Instance.PopAsync();
        // The callback runs only after the popup has been removed.
        _callBack?.Invoke();
    }
}
