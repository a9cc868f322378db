/*
 * Pairs the string flag kojoFlg with an array of KoHaraInfo. No member is validated, so either can
 * arrive null.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RFINFO
	/// </summary>
	[DataContract]
	[Description("DTA-RFINFO")]
	public class DtaRFInfo
	{

		[DataMember(Name="kojoFlg")]
		public string KojoFlg 
		{
			get;set;
		}

		/// <summary>
		/// The wire name koharaInfos follows the property's casing, not the casing of the element
		/// type KoHaraInfo.
		/// </summary>
		[DataMember(Name="koharaInfos")]
		public KoHaraInfo[] KoharaInfos 
		{
			get;set;
		}
	}
}
