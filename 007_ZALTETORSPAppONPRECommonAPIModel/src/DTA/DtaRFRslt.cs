/*
 * Result contract with before and after numbers, a total amount, arrays of processes and refund
 * sections, and the one required string ichibuharaiFlg.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RFRSLT
	/// </summary>
	[DataContract]
	[Description("DTA-RFRSLT")]
	public class DtaRfrslt
	{

		[DataMember(Name="numberOfBefore")]
		public NumberOfBefore NumberOfBefore 
		{
			get;set;
		}

		[DataMember(Name="numberOfAfter")]
		public NumberOfAfter NumberOfAfter 
		{
			get;set;
		}

		[DataMember(Name="totalGaku")]
		public TotalGaku TotalGaku 
		{
			get;set;
		}

		/// <summary>
		/// Starts as an empty string, and Required rejects empty strings by default. An object
		/// therefore passes validation only after a non-empty value is set.
		/// </summary>
		[DataMember(Name="ichibuharaiFlg")]
		[Required]
		public string IchibuharaiFlg 
		{
			get;set;
		} = string.Empty;

		[DataMember(Name="processes")]
		public RFRsltProcess[] Processes 
		{
			get;set;
		}

		[DataMember(Name="refundSections")]
		public RefundSection[] RefundSections 
		{
			get;set;
		}
	}
}
