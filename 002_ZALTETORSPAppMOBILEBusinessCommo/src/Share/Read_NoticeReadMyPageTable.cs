/*
 * NotRead is 0 and Read is 1, so the default value reads as NotRead.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum Read_NoticeReadMyPageTable
	{
		NotRead = 0, Read = 1
	}
}
