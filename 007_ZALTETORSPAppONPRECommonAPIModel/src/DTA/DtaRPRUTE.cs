/*
 * Route contract holding a passenger count, a utKasan string, several string fields prefixed
 * jouhen and an array of RPRuteSection entries.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RPRUTE
	/// </summary>
	[DataContract]
	[Description("DTA-RPRUTE")]
	public class DtaRPRute
	{

		[DataMember(Name="numOfPassengers")]
		public NumOfPassengers NumOfPassengers 
		{
			get;set;
		}

		[DataMember(Name="utKasan")]
		public string UtKasan 
		{
			get;set;
		}

		/// <summary>
		/// All jouhen fields are plain strings with no validation, so any text or null passes
		/// through unchanged.
		/// </summary>
		[DataMember(Name="jouhenSiji")]
		public string JouhenSiji 
		{
			get;set;
		}

		[DataMember(Name="jouhenMaeYoyakuNo")]
		public string JouhenMaeYoyakuNo 
		{
			get;set;
		}

		[DataMember(Name="jouhenMaeJousya")]
		public string JouhenMaeJousya 
		{
			get;set;
		}

		[DataMember(Name="jouhenKanoubi")]
		public string JouhenKanoubi 
		{
			get;set;
		}

		/// <summary>
		/// The array may be null when sections is absent.
		/// </summary>
		[DataMember(Name="sections")]
		public RPRuteSection[] Sections 
		{
			get;set;
		}
	}
}
