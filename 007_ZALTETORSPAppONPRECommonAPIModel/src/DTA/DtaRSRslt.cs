/*
 * Result contract holding a passenger count, unit and total ryokin, an RSRsltPoint, the mv string,
 * route and passenger arrays, and reservation results.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RSRSLT
	/// </summary>
	[DataContract]
	[Description("DTA-RSRSLT")]
	public class DtaRSRslt
	{

		[DataMember(Name="numOfPassengers")]
		public NumOfPassengers NumOfPassengers 
		{
			get;set;
		}

		[DataMember(Name="unitRyokin")]
		public UnitRyokin UnitRyokin 
		{
			get;set;
		}

		[DataMember(Name="totalRyokin")]
		public TotalRyokin TotalRyokin 
		{
			get;set;
		}

		[DataMember(Name="point")]
		public RSRsltPoint Point 
		{
			get;set;
		}

		[DataMember(Name="mv")]
		public string Mv 
		{
			get;set;
		}

		[DataMember(Name="routeInfos")]
		public RSRsltRouteInfo[] RouteInfos 
		{
			get;set;
		}

		/// <summary>
		/// Passengers is an array of RSRsltPassenger, kept apart from the NumOfPassengers object.
		/// Nothing here ties their counts together.
		/// </summary>
		[DataMember(Name="passengers")]
		public RSRsltPassenger[] Passengers 
		{
			get;set;
		}

		[DataMember(Name="reservationResultsInfo")]
		public ReservationResultsInfo ReservationResultsInfo 
		{
			get;set;
		}
	}
}
