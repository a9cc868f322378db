/*
 * Result contract shaped like DtaRARslt: a passenger count, unit and total ryokin, two ticket
 * arrays and reservation results.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RNRSLT
	/// </summary>
	[DataContract]
	[Description("DTA-RNRSLT")]
	public class DtaRNRslt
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

		/// <summary>
		/// The element types RNRsltTicket and RNRsltExTicket are the only difference from
		/// DtaRARslt. Nothing else separates the two classes.
		/// </summary>
		[DataMember(Name="tickets")]
		public RNRsltTicket[] Tickets 
		{
			get;set;
		}

		[DataMember(Name="exTicket")]
		public RNRsltExTicket[] ExTicket 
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
