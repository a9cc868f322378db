/*
 * Holds the strings pnrRef and yoyakuNo alongside four non-nullable int fields.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RSNOINFO
	/// </summary>
	[DataContract]
	[Description("DTA-RSNOINFO")]
	public class DtaRsNoInfo
	{

		[DataMember(Name="pnrRef")]
		public string PnrRef 
		{
			get;set;
		}

		/// <summary>
		/// Non-nullable: a missing value deserializes as 0, so an explicit 0 can't be told apart
		/// from an absent one.
		/// </summary>
		[DataMember(Name="yoyakujyunNo")]
		public int YoyakujyunNo 
		{
			get;set;
		}

		[DataMember(Name="yoyakuNo")]
		public string YoyakuNo 
		{
			get;set;
		}

		/// <summary>
		/// jousyaYy, jousyaMm and jousyaDd are separate ints with no range checks, so any value,
		/// including 0, is accepted.
		/// </summary>
		[DataMember(Name="jousyaYy")]
		public int JousyaYy 
		{
			get;set;
		}

		[DataMember(Name="jousyaMm")]
		public int JousyaMm 
		{
			get;set;
		}

		[DataMember(Name="jousyaDd")]
		public int JousyaDd 
		{
			get;set;
		}
	}
}
