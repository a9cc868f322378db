/*
 * Two codes, 0 (OtherThanHonorTrain) and 1 (HonorTrain); every later name aliases one of them, so
 * ToString of either value may give any of its names.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
	public enum eStrainIsHcTrain
	{
		OtherThanHonorTrain = 0,
		HonorTrain = 1,
		// 呼び出し側の別名（同じコード）
		HcTrain = HonorTrain,
		HazaHonsen1 = HonorTrain,
		タ = 1,
		EnumHcTrain = 1,
		該当 = 1,
		IS = 1,
		_1 = 1,
		Strain = 1,
		Hc = 1,
		HC = 1,
		StrainIsHc = 1,
		SHINKANSEN = 1,
		StandardSeat = 0,
		Train = 0,
		TrainRosen = 0,
		Normal = 0,
		NormalTrain = 0,
		None = 0,
		CANT9 = 0,
	}
}
