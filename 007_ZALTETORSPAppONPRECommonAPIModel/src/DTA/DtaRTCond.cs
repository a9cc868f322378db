/*
 * Wraps one DtaPHCond under the wire key rtcond. DtaRTRslt wraps the matching DtaPHRslt the same
 * way.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RTCOND
	/// </summary>
	[DataContract]
	[Description("DTA-RTCOND")]
	public class DtaRTCond
	{

		[DataMember(Name="rtcond")]
		public DtaPHCond Rtcond 
		{
			get;set;
		}
	}
}
