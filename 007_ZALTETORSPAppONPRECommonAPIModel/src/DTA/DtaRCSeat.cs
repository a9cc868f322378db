/*
 * Pairs the string kaishiKbn with an array of RCSeatRouteInfo. Neither member carries validation,
 * so both can be null.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RCSEAT
	/// </summary>
	[DataContract]
	[Description("DTA-RCSEAT")]
	public class DtaRCSeat
	{

		[DataMember(Name="kaishiKbn")]
		public string KaishiKbn 
		{
			get;set;
		}

		[DataMember(Name="routeInfos")]
		public RCSeatRouteInfo[] RouteInfos 
		{
			get;set;
		}
	}
}
