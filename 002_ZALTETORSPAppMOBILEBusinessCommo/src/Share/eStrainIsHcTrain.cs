namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eStrainIsHcTrain
	{
		/// <summary>
		/// OtherThanHonorTrain is 0, the default.
		/// </summary>
		OtherThanHonorTrain = 0,
		HonorTrain = 1
	}
}
