/*
 * Result contract holding the before-change unit and total prices, a refund number, a unit fee,
 * point values and an array of BeforeInfo entries. Each member is a nested contract except the one
 * nullable int.
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;

	/// <summary>
	/// DTA-RCRSLT
	/// </summary>
	[DataContract]
	[Description("DTA-RCRSLT")]
	public class DtaRCRslt
	{

		[DataMember(Name="unitPriceOfBefore")]
		public UnitPriceOfBefore UnitPriceOfBefore 
		{
			get;set;
		}

		[DataMember(Name="totalPriceOfBefore")]
		public TotalPriceOfBefore TotalPriceOfBefore 
		{
			get;set;
		}

		[DataMember(Name="refundNumber")]
		public RefundNumber RefundNumber 
		{
			get;set;
		}

		[DataMember(Name="unitFee")]
		public UnitFee UnitFee 
		{
			get;set;
		}

		[DataMember(Name="haraiPoint")]
		public HaraiPoint HaraiPoint 
		{
			get;set;
		}

		/// <summary>
		/// Nullable, so an absent haraiTesuPointTnk reads as null rather than 0.
		/// </summary>
		[DataMember(Name="haraiTesuPointTnk")]
		public int? HaraiTesuPointTnk 
		{
			get;set;
		}

		/// <summary>
		/// May be null when the field is missing.
		/// </summary>
		[DataMember(Name="beforeInfos")]
		public BeforeInfo[] BeforeInfos 
		{
			get;set;
		}
	}
}
