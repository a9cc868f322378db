/*
 * Result contract grouping a passenger count, unit and total ryokin, two ticket arrays and
 * reservation results. Its members match DtaRNRslt one for one except for the ticket element
 * types.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RARSLT
	/// </summary>
	[DataContract]
	[Description("DTA-RARSLT")]
	public class DtaRARslt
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
		/// Tickets and ExTicket are separate arrays with distinct element types, and either one can
		/// be null if it is not sent.
		/// </summary>
		[DataMember(Name="tickets")]
		public RARsltTicket[] Tickets 
		{
			get;set;
		}

		[DataMember(Name="exTicket")]
		public RARsltExTicket[] ExTicket 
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
