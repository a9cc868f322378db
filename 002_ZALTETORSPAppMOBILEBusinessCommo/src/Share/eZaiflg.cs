/*
 * NoZairai is 0; Zairai and its alias InsideTheArea are 1.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eZaiflg
	{
		NoZairai = 0,
		Zairai = 1,
		// 呼び出し側の別名（同じコード）
		InsideTheArea = Zairai,
	}
}
