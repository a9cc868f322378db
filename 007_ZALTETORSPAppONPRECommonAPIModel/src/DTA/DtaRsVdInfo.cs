/*
 * Defines the element type YoyakuzumiJoshakenInfoArray, with two int route numbers and four string
 * codes, and DtaRsVdInfo, which holds an array of those elements.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// YoyakuzumiJoshakenInfoArray
	/// </summary>
	[DataContract]
	public class YoyakuzumiJoshakenInfoArray
	{

		/// <summary>
		/// rosenNoB and rosenNoE are non-nullable, so absent values read as 0.
		/// </summary>
		[DataMember(Name="rosenNoB")]
		public int RosenNoB 
		{
			get;set;
		}

		[DataMember(Name="rosenNoE")]
		public int RosenNoE 
		{
			get;set;
		}

		[DataMember(Name="jekiCd")]
		public string JekiCd 
		{
			get;set;
		}

		[DataMember(Name="kekiCd")]
		public string KekiCd 
		{
			get;set;
		}

		[DataMember(Name="ryoKiwariKbn")]
		public string RyoKiwariKbn 
		{
			get;set;
		}

		[DataMember(Name="ryoKikakuCd")]
		public string RyoKikakuCd 
		{
			get;set;
		}
	}

	/// <summary>
	/// DTA-RSVDINFO
	/// </summary>
	[DataContract]
	[Description("DTA-RSVDINFO")]
	public class DtaRsVdInfo
	{

		/// <summary>
		/// The property and its element class share a name, which C# allows. The element class
		/// itself carries no Description attribute.
		/// </summary>
		[DataMember(Name="yoyakuzumiJoshakenInfoArray")]
		public YoyakuzumiJoshakenInfoArray[] YoyakuzumiJoshakenInfoArray 
		{
			get;set;
		}
	}
}
