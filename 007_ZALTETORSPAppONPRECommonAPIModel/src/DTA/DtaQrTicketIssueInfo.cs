/*
 * Data contract carrying the single required field qrTicketKbn.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-QRTICKETISSUEINFO
	/// </summary>
	[DataContract]
	[Description("DTA-QRTICKETISSUEINFO")]
	public class DtaQrTicketIssueInfo
	{

		/// <summary>
		/// Validation accepts only "1", "2" or "3": the pattern must match the whole value, and
		/// Required rejects null or an empty string.
		/// </summary>
		[DataMember(Name="qrTicketKbn")]
		[Required]
		[RegularExpression("[123]")]
		public string QrTicketKbn 
		{
			get;set;
		}
	}
}
