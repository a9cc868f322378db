namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eZasekiKeishiki
	{
		/// <summary> 1人掛</summary>
		OneSeat = 1, TwoSeats = 2, ThreeSeats = 3, FourSeats = 4, FiveSeats = 5, SixSeats = 6,
		//=7~10利用しない
		/// <summary> 特殊4人掛</summary> 
		SpecialFourSeats = 11, 
		//=12利用しない
		/// <summary> 特殊3人掛</summary>
		SpecialThreeSeats = 13
	}
}
