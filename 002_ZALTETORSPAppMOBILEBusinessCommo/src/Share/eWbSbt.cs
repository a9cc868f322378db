/*
 * Codes 1 to 4; クレジットカード shares 1 with AdultHolidayDiscount.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eWbSbt
	{
		AdultHolidayDiscount = 1, 
		ShareholderDiscount = 2, 
		EmployeeDiscount = 3,
		StudentDiscount = 4,
		// 呼び出し側の別名（同じコード）
		クレジットカード = 1,
	}
}
