using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>予約実績情報 を定義します。</summary>
    [DataContract]
    public class ReservationResultsInfo
    {
    }
}
