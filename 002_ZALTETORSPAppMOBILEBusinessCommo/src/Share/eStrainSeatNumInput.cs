namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eStrainSeatNumInput
	{
		/// <summary>
		/// Codes start at 1; 0 matches no input type.
		/// </summary>
		NoSectionChange = 1,
		SectionShortening = 2
	}
}
