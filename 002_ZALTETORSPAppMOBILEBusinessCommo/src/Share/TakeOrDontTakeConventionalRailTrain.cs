namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum TakeOrDontTakeConventionalRailTrain
	{
		/// <summary>
		/// DontTake is 0, so the default is not to take the conventional train.
		/// </summary>
		DontTake = 0, Take = 1
	}
}
