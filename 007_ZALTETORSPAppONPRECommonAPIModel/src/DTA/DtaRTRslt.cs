/*
 * Wraps one DtaPHRslt under the wire key rtrslt, giving it an extra nesting level like DtaRTCond.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RTRSLT
	/// </summary>
	[DataContract]
	[Description("DTA-RTRSLT")]
	public class DtaRTRslt
	{

		[DataMember(Name="rtrslt")]
		public DtaPHRslt Rtrslt 
		{
			get;set;
		}
	}
}
