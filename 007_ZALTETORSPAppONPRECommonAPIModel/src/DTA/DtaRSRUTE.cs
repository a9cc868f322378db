/*
 * Route contract combining a passenger count, several string flags and codes, a nullable
 * before-reservation number, an array of RouteInfo and a HolidayClubCheck object.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RSRUTE
	/// </summary>
	[DataContract]
	[Description("DTA-RSRUTE")]
	public class DtaRSRute
	{

		[DataMember(Name="numOfPassengers")]
		public NumOfPassengers NumOfPassengers 
		{
			get;set;
		}

		[DataMember(Name="qrTicketFlg")]
		public string QrTicketFlg 
		{
			get;set;
		}

		[DataMember(Name="kaitashiKonyu")]
		public string KaitashiKonyu 
		{
			get;set;
		}

		[DataMember(Name="beforeBuyingPnrRef")]
		public string BeforeBuyingPnrRef 
		{
			get;set;
		}

		/// <summary>
		/// Nullable, unlike YoyakujyunNo in DtaRsNoInfo, so a missing beforeRsvJunNo reads as null
		/// instead of 0.
		/// </summary>
		[DataMember(Name="beforeRsvJunNo")]
		public int? BeforeRsvJunNo 
		{
			get;set;
		}

		/// <summary>
		/// kaishiKbn also appears in DtaRCSeat, and in both classes it is an unvalidated string.
		/// </summary>
		[DataMember(Name="kaishiKbn")]
		public string KaishiKbn 
		{
			get;set;
		}

		[DataMember(Name="hikitsugiHgkSiteiUmu")]
		public string HikitsugiHgkSiteiUmu 
		{
			get;set;
		}

		[DataMember(Name="yusoStatus")]
		public string YusoStatus 
		{
			get;set;
		}

		[DataMember(Name="routeInfos")]
		public RouteInfo[] RouteInfos 
		{
			get;set;
		}

		[DataMember(Name="holidayClubCheck")]
		public HolidayClubCheck HolidayClubCheck 
		{
			get;set;
		}
	}
}
