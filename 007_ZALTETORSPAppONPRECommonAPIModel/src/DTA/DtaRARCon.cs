/*
 * Wraps an array of RARsltInfo, serialized under the wire name raRsltInfo, as the only member of
 * the contract.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RARCON
	/// </summary>
	[DataContract]
	[Description("DTA-RARCON")]
	public class DtaRARCon
	{

		/// <summary>
		/// Nothing here is required, so the array may be null when the field is absent.
		/// </summary>
		[DataMember(Name="raRsltInfo")]
		public RARsltInfo[] RaRsltInfo 
		{
			get;set;
		}
	}
}
