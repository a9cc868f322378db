namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eDesireOrder
	{
		/// <summary>
		/// Numbers equal the desire rank, from 1 to 3.
		/// </summary>
		First = 1,
		Second = 2,
		Third = 3,
	}
}
