/*
 * Turns the locally stored usage data into display entities for the unused-ticket details screen.
 * Two methods fill the refund fee point area or the earned-point estimate area, and which one
 * applies depends on the payment flag. CreateRouteDataByDtaRSRute builds one RouteEntity per
 * route, with one SectionEntity per section. Each section gets a seat list shaped by the seat
 * state from GetSeatState. The refund detail builders are lazy iterators that read the DtaNadtil
 * held in localDataStore, not the instance passed to their callers. Several methods mutate and
 * return the entity they are given, and one also sets the shared PaymentType property.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using NumOfPassengers = ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA.NumOfPassengers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS202
{
	/// <summary>
	/// 【画面ＩＤ】 DSAJS202
	/// 【概要】 自動券売未使用のQRコード読込不使用利用結果画面のモデルクラス
	/// 【作成日】2023/10/02
	/// 【作成者】.
	/// </summary>
	public partial class UnusedTicketDetailsPageViewModel : BusinessViewModel
	{
		#region 画面遷移時データ生成制御メソッド

		/// <summary>
		/// レスポンスデータより支払結果情報のポイント払戻エリア情報を設定する
		/// </summary>
		/// <param name="aUnusedTicketDetail">未使用の利用区間詳細を取得する際に利用する情報のEntity</param>
		/// <param name="aPayment">利用内容Entity</param>
		/// <returns>設定処理結果</returns>
		private UnusedTicketDetailsSubscriptionEntity SetRefundPaymentRefundPointAreaData(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail, NADtilPayment aPayment, DtaNadtil aDtaNadtil)
		{
			// 払戻払いフラグ='2'　または　'3'　、かつ払戻料金詳細情報がある場合
			if (aPayment?.PriyoFlg is "2" or "3")
			{
				// This is only reached when PriyoFlg is "2" or "3". A null aPayment makes the
				// pattern test false, so nothing here runs for it.
				if (aDtaNadtil.HaraimodoshiShosai != null)
				{
					// 手数料払戻ポイント取得
					if (aDtaNadtil.HaraimodoshiShosai.Any(x => x.TesuryoKbn == "3"))
					{
						// A fresh list replaces any earlier contents, so the detail rows and total
						// reflect only this response. The screen-level PaymentType is switched at
						// the same time.
						aUnusedTicketDetail.RefundTesuryoPointDetailList = [];
						PaymentType = ePaymentType.ChangeRefundPartialRefundFreeTicket;

						// The iterator filters the stored refund details by TesuryoKbn "3",
						// highest amount first. The total below sums Unit times PeopleCount; for
						// example, rows (300, 2) and (100, 1) give 700.
						foreach (var entity in CreateRefundDetailedEntityHaraimodoshiShosaiList("3"))
							{
								// 払戻明細Entityに設定して、リストに格納
								aUnusedTicketDetail.RefundTesuryoPointDetailList.Add(entity);
							}

						// 手数料ポイントの合計金額を算出
						aUnusedTicketDetail.TotalRefundTesurypPoint = aUnusedTicketDetail.RefundTesuryoPointDetailList.Sum(x => x.Unit * x.PeopleCount);
					}
				}
			}

			// The same instance passed in is returned after being filled in place. It is unchanged
			// when the flag or detail conditions fail.
			return aUnusedTicketDetail;
		}

		/// <summary>
		/// 支払詳細リストの項目を作成する
		/// </summary>
		/// <param name="shiharaiKinKbn">支払金額処理区分</param>
		/// <param name="jininKbn">人員区分</param>
		/// <returns>支払詳細リストの項目</returns>
		private IEnumerable<RefundDetailedEntity> CreateRefundDetailedEntityShiharaiShosaiList(string shiharaiKinKbn, string jininKbn = "")
		{
			// Because this is an iterator, nothing is read until the caller enumerates it. A null
			// or empty ShiharaiShosai yields no items.
			if (localDataStore.GetDataStore<DtaNadtil>().ShiharaiShosai is { Length: > 0 })
			{
				// The flag lets only the first yielded row show the title.
				var isFirst = true;
				// Rows are sorted by descending KingakuPoint. For amounts 500 and 1000, the 1000
				// row comes first and carries the title.
				foreach (var shiharaiShosai in localDataStore.GetDataStore<DtaNadtil>().ShiharaiShosai.Where(x => x.SiharaiKinKbn == shiharaiKinKbn).OrderByDescending(x => x.KingakuPoint))
				{
					var item = new RefundDetailedEntity
					{
						JininKbn = jininKbn,
						Unit = shiharaiShosai.KingakuPoint,
						PeopleCount = shiharaiShosai.Ninzu,
						IsVisibleTitle = isFirst
					};

					if (isFirst)
					{
						isFirst = false;
					}

					// Each row carries the caller's jininKbn, or an empty string when it is
					// omitted.
					yield return item;
				}
			}
		}

		/// <summary>
		/// 払戻明細の項目を作成する
		/// </summary>
		/// <param name="haraimodoshiKbn">払戻区分</param>
		/// <param name="jininKbn">人員区分</param>
		/// <returns>払戻明細の項目</returns>
		private IEnumerable<RefundDetailedEntity> CreateRefundDetailedEntityHaraimodoshiShosaiList(string haraimodoshiKbn, string jininKbn = "")
		{
			// This mirrors the payment-detail builder but reads HaraimodoshiShosai and filters on
			// TesuryoKbn. A null or empty array yields nothing.
			if (localDataStore.GetDataStore<DtaNadtil>().HaraimodoshiShosai is { Length: > 0 })
			{
				// As in the payment builder, only the highest-amount row gets IsVisibleTitle.
				var isFirst = true;
				// Rows come out largest KingakuPoint first among those matching haraimodoshiKbn.
				foreach (var haraimodoshiShosai in localDataStore.GetDataStore<DtaNadtil>().HaraimodoshiShosai.Where(x => x.TesuryoKbn == haraimodoshiKbn).OrderByDescending(x => x.KingakuPoint))
				{
					var item = new RefundDetailedEntity
					{
						JininKbn = jininKbn,
						Unit = haraimodoshiShosai.KingakuPoint,
						PeopleCount = haraimodoshiShosai.Ninzu,
						IsVisibleTitle = isFirst
					};

					// The flag is cleared after the first row, so later rows hide the title.
					if (isFirst)
					{
						isFirst = false;
					}

					// タイトルを表示
					item.IsVisibleRefundTitle = true;

					// Unlike IsVisibleTitle, IsVisibleRefundTitle is true on every yielded refund
					// row.
					yield return item;
				}
			}
		}

		/// <summary>
		/// レスポンスデータより支払結果情報のポイント獲得見込みエリア情報を設定する
		/// </summary>
		/// <param name="aUnusedTicketDetail">未使用の利用区間詳細を取得する際に利用する情報のEntity</param>
		/// <param name="aPayment">利用内容Entity</param>
		/// <returns>設定処理結果</returns>
		private UnusedTicketDetailsSubscriptionEntity SetPaymentPointDataByDtaNadtil(UnusedTicketDetailsSubscriptionEntity aUnusedTicketDetail, NADtilPayment aPayment, DtaNadtil aDtaNadtil)
		{
			// This runs for every flag other than "2" and "3", including a null aPayment, because
			// null compares unequal to both strings.
			if (aPayment?.PriyoFlg != "2" && aPayment?.PriyoFlg != "3")
			{
				// A PointSyutokuJyoutai of "2" only raises the error flag, and the point values
				// keep whatever they held before.
				if (aDtaNadtil.PointSyutokuJyoutai == "2")
				{
					aUnusedTicketDetail.PointErrorFlg = true;
				}
				else if (aPayment != null)
				{
					// Point values are copied only when acquisition did not fail and a payment
					// exists.
					aUnusedTicketDetail.MaxAcquisitionEstimatePoint = aPayment.GetPointTotal;
					aUnusedTicketDetail.BasePoint = aPayment.GetPoint;
					aUnusedTicketDetail.BonusPoint = aPayment.GetbPoint;
				}

				// The estimate area becomes visible in both the error and the normal branch.
				aUnusedTicketDetail.MaxAcquisitionEstimatePointIsVisible = true;
			}

			return aUnusedTicketDetail;
		}

		/// <summary>
		/// レスポンスデータより支払結果情報の利用区間エリア情報を設定する
		/// </summary>
		/// <param name="routeInfo">経路情報Entity</param>
		/// <param name="hasFukuro">復路があるかの判定結果</param>
		/// <returns>設定処理結果</returns>
		private RouteEntity CreateRouteDataByDtaRSRute(NADtilReservation routeInfo, bool hasFukuro)
		{
			// A new entity is returned on every call, with values taken from routeInfo and several
			// local data stores.
			var entity = new RouteEntity();

			// 経路エリア情報を設定
			//[状態データ確認：RSスケジュール未読（C）] 確認可
			var scrStt = localDataStore.GetDataStore<DtaScrStt>();
			//[状態データ確認：RS座席確認結果]確認可
			var result = localDataStore.GetDataStore<DtaRSRslt>();
			//[路線制御情報]	路線制御	共通
			var rlInf = localDataStore.GetDataStore<DtaRLInfo>();
			
			// Whether this store holds any reservations decides the ride-date visibility for both
			// the route and each section.
			var dtaTAMilt = localDataStore.GetDataStore<DtaTAMilt>();
			//利用内容ファイル
			var dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
			//復路あり
			if (hasFukuro)
			{
				// 往路復路区分 ※表示は行わないが、座席指定案内の表示判定に使用
				entity.OfukuKbn = routeInfo.OfukuKbn;
			}

			//DateTimeOfUse
			entity.RideDate = Functions.EditDateWordingWeekdayHoliday(localDataBase.GetDataTable<MOBILE.Common.DB.Table.Daterelation>(), routeInfo.DateTimeOfUse[..8]);
			//配列の要素数が0の場合、プロパティの値が"false"、最大要素数が1以上の場合、プロパティの値が"true"となるように設定する。
			if(dtaTAMilt is not null && dtaTAMilt.Reservations != null && dtaTAMilt.Reservations.Length > 0)
			{
				// When reservations exist, the route-level ride date is hidden; when the store is
				// null or empty, it is shown.
				entity.IsVisibleRideDate = false;
			}
			else
			{
				entity.IsVisibleRideDate = true;
			}
			
			// Date strings are parsed with the fixed yyyyMMddHHmmss pattern; the ride date above
			// uses the first 8 characters of the same value.
			entity.DepartureDateTime = Functions.StringToDateTime(routeInfo.DateTimeOfUse, "yyyyMMddHHmmss");
			entity.ArrivalDateTime = Functions.StringToDateTime(routeInfo.DateTimeOfArrival, "yyyyMMddHHmmss");
			entity.TimeRequired = Functions.Toint(routeInfo.TimeRequired);
			entity.ChangeCnt = Functions.Toint(routeInfo.ChangeCnt);

			// EkTei is read as hundred-metre units and converted, so 123 becomes 12.3.
			entity.EkTei = ConvertHundredMetersToKiloMeter(Functions.Toint(routeInfo.EkTei));
			if(routeInfo.NumOfPassengers == null)
			{
				// A missing passenger count is replaced on routeInfo itself. The seat cases below
				// read routeInfo.NumOfPassengers directly and see zero counts.
				routeInfo.NumOfPassengers = new NumOfPassengers();
			}
			entity.AdultCnt = routeInfo.NumOfPassengers.AdultCnt;
			entity.ChildCnt = routeInfo.NumOfPassengers.ChildCnt;
			// The list is created before the loop, so a route with null Sections still returns an
			// empty list.
			entity.SectionList = new ObservableCollection<SectionEntity>();

			if (routeInfo.Sections != null)
			{
				foreach (var section in routeInfo.Sections)
				{
					// One section entity is built for each route section, in array order.
					var sectionEntity = new SectionEntity();

					// 利用区間Entityを設定
					sectionEntity.TrainName = section.TrainMei;
					sectionEntity.TrainTypeName = section.ReshaSbtKanji;
					// The icon defaults to hidden and is turned on only by the check below.
					sectionEntity.YusoShogaiIconIsVisible = false;

					// 友早情報状況情報がnullでない場合、利用内容JSONファイル．友早情報状況情報．情報状況をラベルに設定する
					if (dtaNadtil.YusoJhohenKahi == true && dtaNadtil.YusoStatus != null)
					{
						// The status comes from the usage data, not the section, so every section
						// of the route shows the same value.
						sectionEntity.YusoShogaiIconIsVisible = true;
						sectionEntity.SectionYusoStatus = dtaNadtil.YusoStatus;
					}

					// 券片区分、券片名称を設定
					sectionEntity.KippuKbn = section.KippuKbn;
					// Only ticket kinds "2" and "3" get a name; other kinds get an empty string.
					sectionEntity.KippuName = GetKippuName(section.KippuKbn, section.Facility);

					//利用内容JSONファイル．予約．経路．区間ごとに配列要素を並べたもの-ループカウンタ．駅名略
					sectionEntity.DepartEkiName = section.DepartEki;
					sectionEntity.ArrivalEkiName = section.ArrivalEki;

					// 出発日時、到着日時を設定
					sectionEntity.DeraptDateTime = Functions.StringToDateTime(section.DateTimeOfUse, "yyyyMMddHHmmss");
					// This uses the same fixed date pattern as the route-level times.
					sectionEntity.ArrivalDateTime = Functions.StringToDateTime(section.DateTimeOfArrival, "yyyyMMddHHmmss");
					//配列の要素数が0の場合、プロパティの値が"false"、最大要素数が1以上の場合、プロパティの値が"true"となるように設定する。
					if (dtaTAMilt is not null && dtaTAMilt.Reservations != null && dtaTAMilt.Reservations.Length > 0)
					{
						// This is the same reservation test as for the route, applied per section.
						sectionEntity.IsVisibleRideDate = false;
					}
					else
					{
						sectionEntity.IsVisibleRideDate = true;
					}
					// A new list per section matters because IsVisibleBorder counts entries
					// already in it.
					sectionEntity.SeatList = [];

					// 座席情報の状態の取得
					var seatState = GetSeatState(routeInfo, section);

					// 乗客情報
					var passengerInfos = localDataStore.GetDataStore<DtaNadtil>().Passengers;

					// 商品情報
					var facilityIconType = GetFacilityIconType(section.Facility);

					// A state that matches no case leaves the section's seat list empty.
					switch (seatState)
					{
						//<速達予約　ICカード登録>
						case eSeatState.FastReservationICCardRegistered:

							// 乗車している各利用者分の座席情報ごとに座席エリアを設定
							foreach (var seat in section.Seats)
							{
								// One seat row is added for each seat of the section.
								var seatEntity = new SeatEntity();

								// 座席の人員番号に対応する乗客の券片区分を設定
								var passengerInfo = passengerInfos.FirstOrDefault(x => x.JininNo == seat.JininNo);
								// The passenger is matched to the seat by JininNo.
								seatEntity.JininKbn = passengerInfo.JininKbn;

								if (section.KippuKbn is "2")
								{
									// The stored IC card is looked up by the passenger's card ID.
									// When no card matches, Aisho ends up null.
									var suicaCard = localDataStore.GetDataStore<DtuUser>().SuicaCards?.FirstOrDefault(x => x.IDi == passengerInfo.Idi);

									// 乗客のICカードIDを基に画像ファイル名、カード番号、愛称を設定
									seatEntity.ICCardImageFileName = Functions.CheckICCard(localDataStore, passengerInfo.Idi);
									seatEntity.ICCardNo = passengerInfo.Idi;

									seatEntity.Aisho = suicaCard?.Aisho;
								}

								// アイコン種別
								seatEntity.FacilityIconType = facilityIconType;

								//[状態データ確認：予約状態（S）] ='C'
								if (Functions.CheckStatus(dtaNadtil, _kiboNo) is "C")
								{
									// For reservation status "C", the seat number is hidden and
									// the car, block and row fields are left unset.
									seatEntity.IsVisibleSeatNo = false;
								}
								else
								{
									seatEntity.ZoHyoji = section.ZoHyoji is "1" ? "1" : string.Empty;
									seatEntity.GoshaNo = seat.GsNo;
									seatEntity.BlockNo = seat.BlockNo;
									seatEntity.Retsu = seat.Retsu;
									seatEntity.IsVisibleSeatNo = true;
								}

								// 1件目の区切り線は表示しない
								seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

								// The assign-condition row is hidden for every seat in this case.
								seatEntity.IsVisibleSeatAssignCondition = false;
								sectionEntity.SeatList.Add(seatEntity);
							}

							break;

						//<速達予約　ICカード未登録>
						case eSeatState.FastReservationICCardNotRegistered:
                            {
								//[予約情報（経路）］人員分取得
								int adultCount = routeInfo.NumOfPassengers.AdultCnt;
								// Seats are labelled adults first, then children. For example, 2
								// adults, 1 child and 4 seats give "1", "1", "2", "".
								int childCount = routeInfo.NumOfPassengers.ChildCnt;
								foreach (var seat in section.Seats)
								{
									var seatEntity = new SeatEntity();
									if (adultCount > 0)
									{
										seatEntity.JininKbn = "1";
										adultCount--;
									}
									else if (childCount > 0)
									{
										seatEntity.JininKbn = "2";
										childCount--;
									}
									else
									{
										// Seats beyond the passenger count get an empty category.
										seatEntity.JininKbn = string.Empty;
									}
									// アイコン種別
									seatEntity.FacilityIconType = facilityIconType;
									//[状態データ確認：予約状態（S）] ='C'
									if (Functions.CheckStatus(dtaNadtil, _kiboNo) is "C")
									{
										seatEntity.IsVisibleSeatNo = false;
									}
									else
									{
										seatEntity.ZoHyoji = section.ZoHyoji is "1" ? "1" : string.Empty;
										seatEntity.GoshaNo = seat.GsNo;
										seatEntity.BlockNo = seat.BlockNo;
										seatEntity.Retsu = seat.Retsu;
										seatEntity.IsVisibleSeatNo = true;
									}

									// 1件目の区切り線は表示しない
									seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

									seatEntity.IsVisibleSeatAssignCondition = false;
									sectionEntity.SeatList.Add(seatEntity);

								}
								break;
							}

						// 位置変更失敗の場合
						case eSeatState.FastReservationBeforeReleaseSeatFailed:

							// 全人数分を席情報にセットしていく
							int adultCount3 = routeInfo.NumOfPassengers.AdultCnt;
							int childCount3 = routeInfo.NumOfPassengers.ChildCnt;

							// Rows follow the passenger count, not the seats. For example, 1 adult
							// and 2 children give "1", "2", "2", all without seat numbers.
							int count3 = adultCount3 + childCount3;

							for (int j = 0; j < count3; j++)
							{
								// Each row gets the adult category until the adult count is used
								// up, then the child category.
								SeatEntity seatEntity3 = new SeatEntity();
								if (adultCount3 > 0)
								{
									seatEntity3.JininKbn = "1";
									adultCount3--;
								}
								else if (childCount3 > 0)
								{
									seatEntity3.JininKbn = "2";
									childCount3--;
								}
								else
								{
									seatEntity3.JininKbn = string.Empty;
								}

								// アイコン種別
								seatEntity3.FacilityIconType = facilityIconType;

								// 1件目の区切り線は表示しない
								seatEntity3.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

								// 座席番号非表示
								seatEntity3.IsVisibleSeatNo = false;

								seatEntity3.IsVisibleSeatAssignCondition = false;
								sectionEntity.SeatList.Add(seatEntity3);
							}

							break;

						//ネット予約　アプリ支払後　IC登録
						case eSeatState.CompletedReservationICCardRegisteredNonReservedSeats:

							// 座席エリア
							// 利用券片-ループカウンタ．乗車している各利用者分の座席情報をループカウンタ（seat）
							foreach (var seat in section.Seats)
							{
								// One seat row is added per seat, labelled from the matched
								// passenger as in the IC-registered fast-reservation case.
								var seatEntity = new SeatEntity();

								//券片
								//乗車している利用者分の座席数を作成する際、乗客人数に分含まれる利用者の利用券片区分を基に設定
								var passengerInfo = passengerInfos.FirstOrDefault(x => x.JininNo == seat.JininNo);
								// The category comes from the passenger whose JininNo matches the
								// seat.
								seatEntity.JininKbn = passengerInfo.JininKbn;

								if (section.KippuKbn is "2")
								{
									var suicaCard = localDataStore.GetDataStore<DtuUser>().SuicaCards?.FirstOrDefault(x => x.IDi == passengerInfo.Idi);

									// ICカード登録の有無に応じて「ユーザ管理ファイル．SuicaカードN．ICカードID」を基に対象のICカードを画像ファイル名を取得して値を設定
									seatEntity.ICCardImageFileName = Functions.CheckICCard(localDataStore, passengerInfo.Idi);
									seatEntity.ICCardNo = passengerInfo.Idi;

									seatEntity.Aisho = suicaCard?.Aisho;
								}

								// アイコン種別
								seatEntity.FacilityIconType = facilityIconType;

								// Unlike the fast-reservation cases, this case shows the seat
								// number without checking reservation status "C".
								seatEntity.ZoHyoji = section.ZoHyoji is "1" ? "1" : string.Empty;
								seatEntity.GoshaNo = seat.GsNo;
								seatEntity.BlockNo = seat.BlockNo;
								seatEntity.Retsu = seat.Retsu;

								// 1件目の区切り線は表示しない
								seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

								seatEntity.IsVisibleSeatNo = true;

								seatEntity.IsVisibleSeatAssignCondition = false;
								sectionEntity.SeatList.Add(seatEntity);
							}

							break;

						//<ネット予約　アプリ支払後　ICカード未登録>
						case eSeatState.CompletedReservationICCardNotRegisteredNonReservedSeats:
							{
								// 座席ごとに大人、小人の順で人員区分を割り当てていく
								int adultCount2 = routeInfo.NumOfPassengers.AdultCnt;
								// Categories are assigned adults first, then children, across the
								// section's seats.
								int childCount2 = routeInfo.NumOfPassengers.ChildCnt;

								foreach (var seat in section.Seats)
								{
									var seatEntity = new SeatEntity();
									if (adultCount2 > 0)
									{
										seatEntity.JininKbn = "1";
										adultCount2--;
									}
									else if (childCount2 > 0)
									{
										seatEntity.JininKbn = "2";
										childCount2--;
									}
									else
									{
										// Seats beyond the passenger count get an empty category.
										seatEntity.JininKbn = string.Empty;
									}

									// アイコン種別
									seatEntity.FacilityIconType = facilityIconType;

									seatEntity.ZoHyoji = section.ZoHyoji is "1" ? "1" : string.Empty;
									seatEntity.GoshaNo = seat.GsNo;
									seatEntity.BlockNo = seat.BlockNo;
									seatEntity.Retsu = seat.Retsu;

									// 1件目の区切り線は表示しない
									seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

									// Seat numbers are always shown in this case.
									seatEntity.IsVisibleSeatNo = true;

									seatEntity.IsVisibleSeatAssignCondition = false;
									sectionEntity.SeatList.Add(seatEntity);
								}

								break;
							}

						//ネット予約 アプリ支払後 IC登録 指定条件付き座席指定
						case eSeatState.CompletedReservationICCardRegisteredUnreservedSeats:

							// 指定条件付き席の指定
							// 利用内容管理ファイルの人数分を席情報にセットしていく
							foreach (var passengerInfo in passengerInfos)
							{
								// One row is added per stored passenger rather than per seat, with
								// seat numbers hidden.
								var seatEntity = new SeatEntity();
								seatEntity.JininKbn = passengerInfo.JininKbn;

								if (section.KippuKbn is "2")
								{
									var suicaCard = localDataStore.GetDataStore<DtuUser>().SuicaCards?.FirstOrDefault(x => x.IDi == passengerInfo.Idi);

									// ICカード登録の有無に応じて
									// 「ユーザ管理ファイル．SuicaカードN．ICカードID」を基に対象のICカードを画像ファイル名を取得して値を設定
									seatEntity.ICCardImageFileName = Functions.CheckICCard(localDataStore, passengerInfo.Idi);
									seatEntity.ICCardNo = passengerInfo.Idi;

									seatEntity.Aisho = suicaCard?.Aisho;
								}

								// アイコン種別
								seatEntity.FacilityIconType = facilityIconType;

								// 1件目の区切り線は表示しない
								seatEntity.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

								// 座席番号非表示
								seatEntity.IsVisibleSeatNo = false;

								seatEntity.IsVisibleSeatAssignCondition = false;
								sectionEntity.SeatList.Add(seatEntity);
							}

							sectionEntity.SeatList.OrderBy(x => x.JininKbn);
							break;

						// The loop runs exactly adult count plus child count times, so each row
						// gets "1" or "2".
						case eSeatState.CompletedReservationICCardNotRegisteredUnreservedSeats:
							// 席情報セット
							// 全人数分を席情報にセットしていく
							int ticketAdultCount = routeInfo.NumOfPassengers.AdultCnt;
							int ticketChildCount = routeInfo.NumOfPassengers.ChildCnt;

							// For example, 2 adults and 1 child produce three rows: "1", "1", "2".
							int ticketCount = ticketAdultCount + ticketChildCount;

							for (int j = 0; j < ticketCount; j++)
							{
								// 席情報セット
								SeatEntity seatEntity3 = new SeatEntity();
								
								if (ticketAdultCount > 0)
								{
									seatEntity3.JininKbn = "1";
									ticketAdultCount--;
								}
								else if (ticketChildCount > 0)
								{
									seatEntity3.JininKbn = "2";
									ticketChildCount--;
								}
								// アイコン種別
								seatEntity3.FacilityIconType = facilityIconType;

								// 1件目の区切り線は表示しない
								seatEntity3.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

								// 座席番号非表示
								seatEntity3.IsVisibleSeatNo = false;

								// This row is then appended, and its border shows unless it is the
								// first in the list.
								seatEntity3.IsVisibleSeatAssignCondition = false;
								sectionEntity.SeatList.Add(seatEntity3);
							}

							break;

						//<ネット予約 支払後中>
						case eSeatState.ReservedDuringApplicationNonReservedSeats:

							// 座席情報セット
							var seatEntity2 = new SeatEntity
							{
								JininKbn = entity.AdultCnt + entity.ChildCnt > 1 ? string.Empty : entity.AdultCnt > 0 ? "1" : "2"
							};
							// アイコン種別
							seatEntity2.FacilityIconType = facilityIconType;

							// A single row stands for the whole section. The category is empty for
							// more than one passenger, "1" for one adult, and otherwise "2". The
							// helper's returned entity replaces the local one.
							seatEntity2 = CreateDtaNadtilToSeatRequestList(seatEntity2, section);

							// 1件目の区切り線は表示しない
							seatEntity2.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

							sectionEntity.SeatList.Add(seatEntity2);
							break;

						// Like the other unreserved cases, this adds one row per passenger with no
						// seat number. Categories are assigned adults first.
						case eSeatState.ReservedDuringApplicationUnreservedSeats:
							int adultCount4 = routeInfo.NumOfPassengers.AdultCnt;
							int childCount4 = routeInfo.NumOfPassengers.ChildCnt;

							int count4 = adultCount4 + childCount4;

							for (int j = 0; j < count4; j++)
							{
								SeatEntity seatEntity4 = new SeatEntity();
								if (adultCount4 > 0)
								{
									seatEntity4.JininKbn = "1";
									adultCount4--;
								}
								else if (childCount4 > 0)
								{
									seatEntity4.JininKbn = "2";
									childCount4--;
								}

								// アイコン種別
								seatEntity4.FacilityIconType = facilityIconType;

								// 1件目の区切り線は表示しない
								seatEntity4.IsVisibleBorder = sectionEntity.SeatList.Count > 0;

								// 座席番号非表示
								seatEntity4.IsVisibleSeatNo = false;

								seatEntity4.IsVisibleSeatAssignCondition = false;
								sectionEntity.SeatList.Add(seatEntity4);
							}
							break;
					}

					// 利用区間詳細エリアの表示、非表示
					// 乗車区間の表示
					var unchinEntry = new Unchin();

					// 会員エリアの表示①
					unchinEntry.AdultUnchin = 0;
					unchinEntry.ChildUnchin = 0;


					// The detail area is hidden only when RosenNoS and RosenNo both differ from
					// RosenNoE. It is shown if either one matches.
					if (section.RosenNoS != section.RosenNoE && section.RosenNo != section.RosenNoE)
						sectionEntity.IsVisibleDetailArea = false;
					else
						sectionEntity.IsVisibleDetailArea = true;

					// Detail rows are built only for visible areas, so hidden sections keep
					// DetailList unset.
					if (sectionEntity.IsVisibleDetailArea)
					{
						// 明細リストの作成
						var detailList = CreateEntryDetailList(routeInfo.OfukuKbn, section);

						// 会員エリアの運賃・料金の表示 ※自由線の空通過のみの場合、空通過の区間を表示しない
						sectionEntity.DetailTitle = GetDetailTitle(detailList);
						// The title is derived from this same list before it is stored.
						sectionEntity.DetailList = detailList;
					}

					// The section is added only after its seats and details are complete.
					entity.SectionList.Add(sectionEntity);
				}
			}

			// The route holds one section per element of routeInfo.Sections, or none when that is
			// null.
			return entity;
		}

		/// <summary>
		/// メートルをキロメートルに変換する。
		/// </summary>
		/// <param name="hundredMeters">メートル</param>
		/// <returns>キロメートル</returns>
		private decimal ConvertHundredMetersToKiloMeter(int hundredMeters)
		{
			// A decimal divisor keeps the fraction: 123 / 10 gives 12.3, whereas integer division
			// would give 12.
			decimal ten = 10;

			// 100メートル（メートル）を10で除算する
			return hundredMeters / ten;
		}

		/// <summary>
		///　表記に適する券片名を取得する
		/// </summary>
		/// <param name="kippuKbn"></param>
		/// <param name="facility"></param>
		/// <returns>表記に適する券片名</returns>
		private string GetKippuName(string kippuKbn, NADtilFacility facility)
		{
			// Any kippuKbn other than "2" or "3" returns this empty string.
			var kippuName = string.Empty;
			switch (kippuKbn)
			{
				//券区分＝2
				case "2":
					// SetsubiSbt "9" selects the unreserved label, and any other value selects the
					// reserved one. This expects facility to be set when kippuKbn is "2".
					if (facility.SetsubiSbt == "9")
					{
						// Labels are read from app settings by key, so the displayed text depends
						// on that stored data.
						kippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindUnreservedETicket");
					}
					else
					{
						kippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindReservedETicket");
					}
					break;
				//券区分＝3
				case "3":
					//券なし切符
					kippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("TicketKindTicketless");
					// Ticket kind "3" uses the ticketless label regardless of facility.
					break;
			}
			// The result is either an app-setting label or an empty string.
			return kippuName;
		}

		#endregion 画面遷移時データ生成制御メソッド
	}
}
