using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS005;

/// <summary>
/// 画面クラス：購入した予約の券面１枚分（TicketView / NormalTicketFrameView / QRTicketFrameView）
/// </summary>
public class TicketAreaEntity : BaseEntity
{
    /// <summary>一覧の何番目か</summary>
    public int Index { get; set; }

    /// <summary>予約番号（「予約番号：E」付き）</summary>
    public string YoyakuNo { get; set; }

    /// <summary>出発時刻の表示</summary>
    public bool DepartureTimeIsVisible { get; set; }

    /// <summary>出発時刻</summary>
    public DateTime DepartureTime { get; set; }

    /// <summary>到着時刻の表示</summary>
    public bool ArrivalTimeIsVisible { get; set; }

    /// <summary>到着時刻</summary>
    public DateTime ArrivalTime { get; set; }

    /// <summary>「～」の表示</summary>
    public bool FromSymbolIsVisible { get; set; }

    /// <summary>出発駅名</summary>
    public string DepartureStationName { get; set; }

    /// <summary>到着駅名</summary>
    public string ArrivalStationName { get; set; }

    /// <summary>利用日</summary>
    public DateTime DeraptDateTime { get; set; }

    /// <summary>乗換回数</summary>
    public string NumberOfTransfers { get; set; }

    /// <summary>おとなの人数</summary>
    public int Adult { get; set; }

    /// <summary>こどもの人数</summary>
    public int Child { get; set; }

    /// <summary>ステータスマーク（オペレータ操作済）</summary>
    public string StatusMarkOne { get; set; }

    /// <summary>ステータスマーク（未発券）</summary>
    public string StatusMarkTwo { get; set; }

    /// <summary>ステータスマーク（未決済）</summary>
    public string StatusMarkThree { get; set; }

    /// <summary>ステータスマーク（ICカード）</summary>
    public string StatusMarkFour { get; set; }

    /// <summary>輸送障害アイコンの表示</summary>
    public bool YusoShogaiIconIsVisible { get; set; }

    /// <summary>輸送障害アイコン（1：運休、2：遅延）</summary>
    public string YusoStatusIcon { get; set; }

    /// <summary>往復</summary>
    public bool IsOfuku { get; set; }

    /// <summary>QRチケット</summary>
    public bool IsQRTicket { get; set; }

    /// <summary>「QRチケットを表示」ボタンの表示</summary>
    public bool IsVisibeShowQRTicketButton { get; set; }

    /// <summary>利用日（yyyyMMdd）</summary>
    public string DateOfUse { get; set; }

    /// <summary>予約PNR</summary>
    public string PnrRef { get; set; }

    /// <summary>事前精算の元のPNR</summary>
    public string BeforeBuyingPnrRef { get; set; }

    /// <summary>事前受付番号</summary>
    public string JiukeNo { get; set; }

    /// <summary>夜間受付番号</summary>
    public string YaukeNo { get; set; }

    /// <summary>輸送状況</summary>
    public string YusoStatus { get; set; }

    /// <summary>早期予約状況</summary>
    public string SokiyoyakuStatus { get; set; }
}
