/*
 * Carries payment data for serialization: nested passenger, price, refund and fee objects, int
 * amounts and point counts, bool and string flags, card details, and dates kept as strings. The
 * class only stores values and computes or cross-checks none of its totals, counts or flags.
 * Whatever fills it must therefore keep related members consistent, such as HaraiPoint,
 * HaraiPointCnt and HaraiPointTotal. Nullable members can tell a missing value apart from 0 or
 * false, but the plain int and bool members cannot.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilPayment {
    /// <summary>
    /// Nullable here, while the same kiboNo wire name is a plain int in NADtilReservation and
    /// NADtilBonusPoints, so code that copies between them must decide what null maps to.
    /// </summary>
    [DataMember(Name = "kiboNo")]
    public int? KiboNo { get; set; }
    /// <summary>
    /// The nested objects below have no initializer and stay null unless set or sent, so check each
    /// one for null before reading its members.
    /// </summary>
    [DataMember(Name = "numOfPassengers")]
    public NumOfPassengers NumOfPassengers { get; set; }
    [DataMember(Name = "price")]
    public NADtilRyokin Price { get; set; }
    [DataMember(Name = "totalPrice")]
    public NADtilTotalRyokin TotalPrice { get; set; }
    [DataMember(Name = "numOfRefunds")]
    public NumOfRefunds NumOfRefunds { get; set; }
    [DataMember(Name = "refundPrice")]
    public RefundPrice RefundPrice { get; set; }
    [DataMember(Name = "refundAmount")]
    public RefundAmount RefundAmount { get; set; }
    [DataMember(Name = "numOfFee")]
    public NumOfFee NumOfFee { get; set; }
    [DataMember(Name = "feePrice")]
    public FeePrice FeePrice { get; set; }
    [DataMember(Name = "feeAmount")]
    public FeeAmount FeeAmount { get; set; }
    /// <summary>
    /// The plain ints from here on default to 0, so a missing amount and a real zero look the same
    /// to readers.
    /// </summary>
    [DataMember(Name = "totalKin")]
    public int TotalKin { get; set; }
    [DataMember(Name = "getPoint")]
    public int GetPoint { get; set; }
    [DataMember(Name = "getbPoint")]
    public int GetbPoint { get; set; }
    [DataMember(Name = "getPointTotal")]
    public int GetPointTotal { get; set; }
    [DataMember(Name = "riyoPoint")]
    public int RiyoPoint { get; set; }
    [DataMember(Name = "riyoPointCnt")]
    public int RiyoPointCnt { get; set; }
    [DataMember(Name = "riyoPointTotal")]
    public int RiyoPointTotal { get; set; }
    [DataMember(Name = "totalRiyoPoint")]
    public int TotalRiyoPoint { get; set; }
    [DataMember(Name = "haraiPoint")]
    public int HaraiPoint { get; set; }
    [DataMember(Name = "haraiPointCnt")]
    public int HaraiPointCnt { get; set; }
    [DataMember(Name = "haraiPointTotal")]
    public int HaraiPointTotal { get; set; }
    [DataMember(Name = "totalHaraiPoint")]
    public int TotalHaraiPoint { get; set; }
    [DataMember(Name = "haraiTotalKin")]
    public int HaraiTotalKin { get; set; }
    [DataMember(Name = "haraiTesuTotal")]
    public int HaraiTesuTotal { get; set; }
    [DataMember(Name = "haraiTesuPoint")]
    public int HaraiTesuPoint { get; set; }
    [DataMember(Name = "haraiTesuPointCnt")]
    public int HaraiTesuPointCnt { get; set; }
    [DataMember(Name = "haraiTesuPointTotal")]
    public int HaraiTesuPointTotal { get; set; }
    /// <summary>
    /// Non-nullable bools read false when absent, so false also stands for "not supplied".
    /// </summary>
    [DataMember(Name = "kessaiFlg")]
    public bool KessaiFlg { get; set; }
    [DataMember(Name = "hakkenQrFlg")]
    public bool HakkenQrFlg { get; set; }
    [DataMember(Name = "kigenTyokaFlg")]
    public bool KigenTyokaFlg { get; set; }
    /// <summary>
    /// Kept as a string, so no date format is parsed or enforced by this class.
    /// </summary>
    [DataMember(Name = "paymentDeadline")]
    public string PaymentDeadline { get; set; }
    [DataMember(Name = "ryoFlg")]
    public bool RyoFlg { get; set; }
    [DataMember(Name = "startUriDay")]
    public string StartUriDay { get; set; }
    [DataMember(Name = "syokaiKessaiDay")]
    public string SyokaiKessaiDay { get; set; }
    [DataMember(Name = "getYPointCreOtona")]
    public int GetYPointCreOtona { get; set; }
    [DataMember(Name = "getYPointCreKodomo")]
    public int GetYPointCreKodomo { get; set; }
    [DataMember(Name = "cardToken")]
    public string CardToken { get; set; }
    /// <summary>
    /// Year and month are separate nullable ints, so either can be missing on its own, and nothing
    /// here checks their range.
    /// </summary>
    [DataMember(Name = "cardKigenYY")]
    public int? CardKigenYY { get; set; }
    [DataMember(Name = "cardKigenMM")]
    public int? CardKigenMM { get; set; }
    [DataMember(Name = "cardBrand")]
    public string CardBrand { get; set; }
    /// <summary>
    /// Required strings fail DataAnnotations validation when null, empty or whitespace. The
    /// empty-string initializer therefore avoids null in code but leaves a new instance invalid
    /// until a value is assigned.
    /// </summary>
    [Required]
    [DataMember(Name = "shiharaiKbn")]
    public string ShiharaiKbn { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "haraimodisiKbn")]
    public string HaraimodisiKbn { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "shiharai")]
    public string Shiharai { get; set; } = string.Empty;
    [DataMember(Name = "wbSbt")]
    public string WbSbt { get; set; }
    [DataMember(Name = "searchKbn")]
    public string SearchKbn { get; set; }
    [DataMember(Name = "kansenFlg")]
    public bool KansenFlg { get; set; }
    [DataMember(Name = "kosokuJogaiFlg")]
    public bool KosokuJogaiFlg { get; set; }
    [DataMember(Name = "zairaiFlg")]
    public bool ZairaiFlg { get; set; }
    [DataMember(Name = "localJogaiFlg")]
    public bool LocalJogaiFlg { get; set; }
    [DataMember(Name = "jyokenFlg")]
    public bool JyokenFlg { get; set; }
    [DataMember(Name = "gsWebOpFlg")]
    public bool GsWebOpFlg { get; set; }
    /// <summary>
    /// The only nullable bool in the class, giving three states: true, false and not supplied.
    /// </summary>
    [DataMember(Name = "tokuteisekiFlg")]
    public bool? TokuteisekiFlg { get; set; }
    [DataMember(Name = "shoWbSbt")]
    public string ShoWbSbt { get; set; }
    /// <summary>
    /// These flags are strings rather than bools and are Required here. Several of the same wire
    /// names, such as kukanhFlg and sekiitihFlg, are optional strings in NADtilReservation.
    /// </summary>
    [Required]
    [DataMember(Name = "yoyakuhFlg")]
    public string YoyakuhFlg { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "kippuFlg")]
    public string KippuFlg { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "kukanhFlg")]
    public string KukanhFlg { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "nitijihFlg")]
    public string NitijihFlg { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "ninzuhFlg")]
    public string NinzuhFlg { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "sekisyuruihFlg")]
    public string SekisyuruihFlg { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "sekiitihFlg")]
    public string SekiitihFlg { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "priyoFlg")]
    public string PriyoFlg { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "otokyusyoFlg")]
    public string OtokyusyoFlg { get; set; } = string.Empty;
    /// <summary>
    /// The members from here to the end are optional and carry no Required attribute.
    /// </summary>
    [DataMember(Name = "changeTimeKbn")]
    public string ChangeTimeKbn { get; set; }
    [DataMember(Name = "shogaishaTechoNo")]
    public string ShogaishaTechoNo { get; set; }
    /// <summary>
    /// The birth date is split into three nullable ints, and nothing here checks that together they
    /// form a real date.
    /// </summary>
    [DataMember(Name = "shogaishaTechoBirthYY")]
    public int? ShogaishaTechoBirthYY { get; set; }
    [DataMember(Name = "shogaishaTechoBirthMM")]
    public int? ShogaishaTechoBirthMM { get; set; }
    [DataMember(Name = "shogaishaTechoBirthDD")]
    public int? ShogaishaTechoBirthDD { get; set; }
    [DataMember(Name = "shogaishaTechoToroku")]
    public string ShogaishaTechoToroku { get; set; }
    [DataMember(Name = "shogaishaFlowFlg")]
    public string ShogaishaFlowFlg { get; set; }
    [DataMember(Name = "yoyakujiShogaishaKosei")]
    public string YoyakujiShogaishaKosei { get; set; }
}
