/*
 * Two codes, 1 and 2; the default value 0 has no name.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eDiscountName
	{
		Value = 1,
		Chiqueres = 2
	}
}
