/*
 * Result contract with a passenger count, unit and total ryokin, an mv string and RPRsltSection
 * entries. It shares its first three members with DtaRARslt, DtaRNRslt and DtaRSRslt.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RPRSLT
	/// </summary>
	[DataContract]
	[Description("DTA-RPRSLT")]
	public class DtaRPRslt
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
		/// Unvalidated string that also appears in DtaRSRslt under the same wire name.
		/// </summary>
		[DataMember(Name="mv")]
		public string Mv 
		{
			get;set;
		}

		[DataMember(Name="sections")]
		public RPRsltSection[] Sections 
		{
			get;set;
		}
	}
}
