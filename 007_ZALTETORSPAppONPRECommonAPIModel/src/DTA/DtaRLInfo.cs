/*
 * Information contract bundling receipt, reservation, point and payment data, check-in reservation
 * entries, dates of use, an opCode, a device identifier and a three-state flag. DtaRRInfo wraps it
 * as its body.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RLINFO
	/// </summary>
	[DataContract]
	[Description("DTA-RLINFO")]
	public class DtaRLInfo
	{

		[DataMember(Name="receiptInfo")]
		public ReceiptInfo[] ReceiptInfo 
		{
			get;set;
		}

		[DataMember(Name="reservationInfo")]
		public ReservationInfo ReservationInfo 
		{
			get;set;
		}

		/// <summary>
		/// This is an array, unlike ReservationInfo, so several entries can sit beside the single
		/// reservation object.
		/// </summary>
		[DataMember(Name="reservationInfoForCheckInUse")]
		public ReservationInfoForCheckInUse[] ReservationInfoForCheckInUse 
		{
			get;set;
		}

		[DataMember(Name="pointInfo")]
		public PointInfo PointInfo 
		{
			get;set;
		}

		[DataMember(Name="paymentInfo")]
		public PaymentInfo PaymentInfo 
		{
			get;set;
		}

		[DataMember(Name="opCode")]
		public string OpCode 
		{
			get;set;
		}

		[DataMember(Name="dateOfUseInfo")]
		public DateOfUseInfo[] DateOfUseInfo 
		{
			get;set;
		}

		[DataMember(Name="deviceIdentifier")]
		public string DeviceIdentifier 
		{
			get;set;
		}

		/// <summary>
		/// Nullable: null when absent, which stays distinct from an explicit false.
		/// </summary>
		[DataMember(Name="localTojitsuFlg")]
		public bool? LocalTojitsuFlg 
		{
			get;set;
		}
	}
}
