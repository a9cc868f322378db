/*
 * Wraps a full DtaRLInfo under the single wire key rrinfo, so its serialized form nests one extra
 * level.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RRINFO
	/// </summary>
	[DataContract]
	[Description("DTA-RRINFO")]
	public class DtaRRInfo
	{

		[DataMember(Name="rrinfo")]
		public DtaRLInfo Rrinfo 
		{
			get;set;
		}
	}
}
