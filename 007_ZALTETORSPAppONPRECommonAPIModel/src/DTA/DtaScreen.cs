/*
 * Carries two screen-id strings, prevScreenId and ifExecSscreenId, as unvalidated data members
 * that may be null.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-SCREEN
	/// </summary>
	[DataContract]
	[Description("DTA-SCREEN")]
	public class DtaScreen
	{

		[DataMember(Name="prevScreenId")]
		public string PrevScreenId 
		{
			get;set;
		}

		/// <summary>
		/// Renaming the property leaves the wire name unchanged, since DataMember fixes it.
		/// </summary>
		[DataMember(Name="ifExecSscreenId")]
		public string IfExecSscreenId 
		{
			get;set;
		}
	}
}
