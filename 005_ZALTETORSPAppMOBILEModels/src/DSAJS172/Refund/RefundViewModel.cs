/*
 * Builds and drives the refund information screen inside a QR subscription flow whose parent view
 * model must be a QRConfirmSubscriptionPageViewModel. InitializeAsync turns the stored reservation
 * data (DtaNadtil) and refund result (DtaRfrslt) into one RefundEntity: QR ticket routes first,
 * then Shinkansen section routes, then refund amount and fee rows, then payment methods. Each
 * section with a detail area receives the shared expand command, which records the tapped section
 * and raises a self event whose handler flips that section's expansion. The back and confirm
 * buttons log through the parent and then navigate away.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS113;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS173;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Refund;

/// <summary>
/// 払戻情報画面
/// </summary>
public class RefundViewModel : BusinessViewModel
{
	/// <summary>
	/// Backing field for the bound entity; Dispose clears its contents and sets it back to null.
	/// </summary>
	private RefundEntity _refundEntity = null!;
	/// <summary>
	/// Section from the most recent detail tap, kept only until ExpandDetailPointProcess toggles it
	/// and resets it to null.
	/// </summary>
	private SectionEntity _btnExpandDetailPointParamSectionEntity = null!;
	#region UI Properties

	/// <summary>
	/// 払戻情報画面ビューエンティティ
	/// </summary>
	public RefundEntity RefundEntity
	{
		// Setting the property raises change notification so the view rebinds to a freshly built
		// entity.
		get { return _refundEntity; }
		set
		{
			_refundEntity = value;
			OnPropertyChanged(nameof(RefundEntity));
		}
	}

	/// <summary>
	/// 詳細ボタンのコマンド
	/// </summary>
	public ICommand ExpandDetailPointAreaCommand { get; private set; }

	#endregion

	#region Constructors
	/// <summary>
	/// 払戻情報画面viewmodelを初期化する
	/// </summary>
	/// <param name="navigationService">ナビゲーションサービス</param>
	public RefundViewModel(INavigationService navigationService) : base(navigationService)
	{
		// Screen id used by the base class for this screen.
		ViewModelScreenId = ScreenId.DSAJS_172_007;
		// The binding passes the tapped SectionEntity as the command parameter; every expandable
		// section shares this single command instance.
		ExpandDetailPointAreaCommand = new Command<SectionEntity>((sec) => ExpandDetailPointClicked(sec));
		// イベントハンドラ登録　※ボタン単位に登録を行う
		AddCommandFunctionTableBtn(ButtonDefinition.ExpandDetailPointClicked, ExpandDetailPointProcess);
		// Back and confirm are wrapped by ExecButtonFunction, while the expand entry is registered
		// with its method directly.
		AddCommandFunctionTableBtn(ButtonDefinition.BackPreviousScreenClicked, ExecButtonFunction(BackPreviousScreenClicked));
		AddCommandFunctionTableBtn(ButtonDefinition.ConfirmApplicationClicked, ExecButtonFunction(ConfirmApplicationClicked));
	}
	#endregion

	#region Initialize
	/// <summary>
	/// 初期化する
	/// </summary>
	/// <param name="navigationData">ナビゲーションデータ</param>
	public override Task InitializeAsync(object navigationData)
	{
		// The entity is filled completely before being assigned, so the view sees a single change
		// notification with all lists in place.
		RefundEntity refundEntity = new();
		ItemTransferToView(refundEntity);
		RefundEntity = refundEntity;

		// Reports initialization to the parent view model before the base initialization runs.
		parenVm.InitializeCommunicationCompleted(false, false);
		#region 終了
		return base.InitializeAsync(navigationData);
		#endregion
	}
	#endregion

	#region Dispose
	/// <summary>
	/// ビューの表示のクリーンアップ（破棄）を行う
	/// </summary>
	public override void Dispose()
	{
		// Releases the entity's data before the field is nulled, then lets the base class finish
		// disposal.
		ClearProperty(_refundEntity);
		_refundEntity = null!;
		// 基底クラスのメソッド呼び出し
		base.Dispose();
	}
	#endregion

	#region Private Methods

	/// <summary>
	/// 詳細ボタン正常終了処理
	/// </summary>
	public async Task ExpandDetailPointProcess()
	{
		// Requires a preceding ExpandDetailPointClicked call to have stored the section; on the
		// second call without a new tap the field is null and this line would throw.
		_btnExpandDetailPointParamSectionEntity.IsExpandDetailArea = !_btnExpandDetailPointParamSectionEntity.IsExpandDetailArea;
		//ビジネスViewModelでフォアグラウンドボタンのハンドリングを行わないようにしているため、以下の処理を加筆
		_btnExpandDetailPointParamSectionEntity = null!;
		await Task.CompletedTask;
	}

	/// <summary>
	/// 「QRでかんたん利用開始」ボタン押下 正常終了
	/// </summary>
	private async Task ConfirmApplicationProcess()
	{
		// Backs up the local data store before leaving for the completion screen.
		localDataStore!.BackupDataStore();

		// The parent chooses the destination; the matching screen id is logged first so the log
		// entry exists before navigation starts.
		if (((QRConfirmSubscriptionPageViewModel)parenVm).IsNavigateTo113())
		{
			((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog7(ScreenId.DSAJS_113);
			await NavigateTo113();
		}
		else
		{
			((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog7(ScreenId.DSAJS_173);
			await NavigateTo173();
		}
	}

	/// <summary>
	/// 「戻る」ボタン押下 正常終了
	/// </summary>
	private async Task BackPreviousScreenProcess()
	{
		((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtcIfdataOpeLog10();
		((QRConfirmSubscriptionPageViewModel)parenVm).ItemTransferToDtaScrStt10();

		// Logging and screen-state transfer are done through the parent before returning to the
		// root modal.
		await NavigateTo201();
	}

	/// <summary>
	/// DTAデータを画面表示形式にItemTransferToViewする。
	/// </summary>
	/// <param name="entity">払戻情報画面ビューエンティティ</param>
	private void ItemTransferToView(RefundEntity entity)
	{
		// RouteList is rebuilt from scratch; routes are appended in a fixed order: QR routes, an
		// optional return QR route, then section routes.
		entity.RouteList = [];
		// 予約確定情報取得
		DtaNadtil dtaNadtil = localDataStore!.GetDataStore<DtaNadtil>();
		// Only reservations whose KiboNo equals the store's current KiboNo are shown.
		foreach (var reservation in dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo))
		{
			// チケット情報がnull以外、最大乗車券の乗車券区分=「4:QRチケット」
			if (reservation.Tickets != null && SubFunction.GetLargestDiffRosenNoTicket(reservation).KippuKbn == KippuKbn.KippuKbn_QrTicket)
			{
				// ＱＲチケット
				RouteEntity routeEntity = CreateQrRouteData(reservation);
				// The QR route gets a single ticket section built from the ticket that
				// GetLargestDiffRosenNoTicket returns.
				CreateQrSectionData(reservation, routeEntity);
				// QR routes are added first, which the round-trip block below depends on when it
				// takes RouteList.First().
				entity.RouteList.Add(routeEntity);
			}
		}

		// Uses the first matching reservation to decide the round-trip case; First throws if no
		// reservation matches the current KiboNo.
		if (((QRConfirmSubscriptionPageViewModel)parenVm).IsRoundtripQrTicket(dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo).First()))
		{
			// The return route is built from the last matching reservation and receives the
			// section list of the first route, leaving the first route with a null SectionList so
			// the QR ticket section appears only once, under the second route.
			RouteEntity routeEntity = CreateQrRouteData(
				dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo).Last());
			// Expects at least one route to exist already; RouteList.First() throws on an empty
			// list.
			routeEntity.SectionList = entity.RouteList.First().SectionList;
			entity.RouteList.First().SectionList = null;
			entity.RouteList.Add(routeEntity);
		}
		// 往路・復路フラグ
		var hasFukuro = dtaNadtil.Reservations.Where(x => x.KiboNo == dtaNadtil.KiboNo)
			.Any(x => x.OfukuKbn == DefaultConstant.Value_2);

		// Reservations with a non-empty Sections array each become a route, regardless of whether
		// they also produced a QR route above.
		foreach (var reservation in dtaNadtil.Reservations
			.Where(x => x.KiboNo == dtaNadtil.KiboNo))
		{
			// 新幹線の特急券
			if (reservation.Sections != null && reservation.Sections.Length != 0)
			{
				// hasFukuro is passed so that every section route shows its direction label when
				// any matching reservation has OfukuKbn Value_2.
				entity.RouteList.Add(CreateRouteData(reservation, hasFukuro));
			}
		}

		#region 払戻金額区間明細
		// Refund result store; each row's HaraimodoshiKbn selects which list it lands in.
		var refundInfo = localDataStore!.GetDataStore<DtaRfrslt>();

		// 払戻金額
		if (refundInfo.RefundSections.Any(x => x.HaraimodoshiKbn == "1" ||
			x.HaraimodoshiKbn == "2"))
		{
			// The amount block is shown only if a kind 1 or kind 2 row exists; otherwise the
			// amount list and total are left unset.
			entity.RefundAmountIsVisible = true;
			//払戻情報明細リスト
			entity.RefundAmountDetailList = [];
			//分割払戻有無
			entity.IsPartRefund = refundInfo.IchibuharaiFlg == DefaultConstant.Value_1;
			// The guidance text is set in every case, and IsPartRefund decides its visibility.
			entity.PartRefundText = Constant.str_Guidance_DSAJS112_1;

			//払戻情報明細：確定払戻額おとな
			if (refundInfo.RefundSections.Any(x => x.HaraimodoshiKbn == "1"))
			{
				// Within kind 1, rows are listed by KingakuPoint from highest to lowest, and rows
				// with a null or zero amount are skipped; for example amounts 300, 0 and 500
				// produce rows 500 and 300.
				foreach (var item in refundInfo.RefundSections
					.Where(x => x.HaraimodoshiKbn == "1")
					.OrderByDescending(x => x.KingakuPoint))
				{
					bool isJininKbnVisible = true;
					// GetValueOrDefault turns a null amount into 0, so missing amounts are skipped
					// rather than listed.
					if (item.KingakuPoint.GetValueOrDefault() > 0)
					{
						RefundDetailedEntity genreepayrefundamount = new()
						{
							JininKbnText = DefaultConstant.JininKbn_Adult,
							Unit = item.KingakuPoint.GetValueOrDefault(),
							PeopleCount = item.Ninzu.GetValueOrDefault(),
							IsJininKbnVisible = isJininKbnVisible
						};
						// Adult rows are added before child rows, so the list is ordered by
						// passenger type first and amount second.
						entity.RefundAmountDetailList.Add(genreepayrefundamount);
					}
				}
			}
			//払戻情報明細：確定払戻額こども
			if (refundInfo.RefundSections.Any(x => x.HaraimodoshiKbn == "2"))
			{
				// Kind 2 rows follow the same rules as kind 1 but are labelled as child.
				foreach (var item in refundInfo.RefundSections
					.Where(x => x.HaraimodoshiKbn == "2")
					.OrderByDescending(x => x.KingakuPoint))
				{
					bool isJininKbnVisible = true;
					if (item.KingakuPoint.GetValueOrDefault() > 0)
					{
						RefundDetailedEntity genreepayrefundamount = new()
						{
							JininKbnText = DefaultConstant.JininKbn_Child,
							Unit = item.KingakuPoint.GetValueOrDefault(),
							PeopleCount = item.Ninzu.GetValueOrDefault(),
							IsJininKbnVisible = isJininKbnVisible
						};
						entity.RefundAmountDetailList.Add(genreepayrefundamount);
					}
				}
			}
			//払戻情報明細：確定払戻額合計
			entity.TotalRefundAmount = refundInfo.TotalGaku.TotalModoshi;
		}
		//払戻手数料
		if (refundInfo.RefundSections.Any(x => x.HaraimodoshiKbn == "4" ||
				x.HaraimodoshiKbn == "5"))
		{
			// The fee block mirrors the amount block, using kinds 4 and 5 for adult and child.
			entity.RefundTesuryoIsVisible = true;
			//払戻情報明細リスト
			entity.RefundTesuryoDetailList = [];

			//払戻情報明細：確定払戻手数料料金おとな
			if (refundInfo.RefundSections.Any(x => x.HaraimodoshiKbn == "4"))
			{
				// Fee rows for adults are sorted by amount descending, and zero or null amounts
				// are skipped.
				foreach (var item in refundInfo.RefundSections
					.Where(x => x.HaraimodoshiKbn == "4")
					.OrderByDescending(x => x.KingakuPoint))
				{
					bool isJininKbnVisible = true;
					if (item.KingakuPoint.GetValueOrDefault() > 0)
					{
						RefundDetailedEntity genreepayrefundamount = new()
						{
							JininKbnText = DefaultConstant.JininKbn_Adult,
							Unit = item.KingakuPoint.GetValueOrDefault(),
							PeopleCount = item.Ninzu.GetValueOrDefault(),
							IsJininKbnVisible = isJininKbnVisible
						};
						// These rows go into the fee list, kept apart from the refund amount list.
						entity.RefundTesuryoDetailList.Add(genreepayrefundamount);
					}
				}
			}
			//払戻情報明細：確定払戻手数料料金こども
			if (refundInfo.RefundSections.Any(x => x.HaraimodoshiKbn == "5"))
			{
				// Kind 5 fee rows are labelled as child and appended after the adult fee rows.
				foreach (var item in refundInfo.RefundSections
					.Where(x => x.HaraimodoshiKbn == "5")
					.OrderByDescending(x => x.KingakuPoint))
				{
					bool isJininKbnVisible = true;
					if (item.KingakuPoint.GetValueOrDefault() > 0)
					{
						RefundDetailedEntity genreepayrefundamount = new()
						{
							JininKbnText = DefaultConstant.JininKbn_Child,
							Unit = item.KingakuPoint.GetValueOrDefault(),
							PeopleCount = item.Ninzu.GetValueOrDefault(),
							IsJininKbnVisible = isJininKbnVisible
						};
						// The fee total shown below comes from TotalGaku.TotalTesu, not from a sum
						// of these rows.
						entity.RefundTesuryoDetailList.Add(genreepayrefundamount);
					}
				}
			}
			//払戻手数料
			entity.TotalRefundTesuryo = refundInfo.TotalGaku.TotalTesu;
		}
		#endregion
		#region 支払方法一覧
		// Payment methods come from the parent, called with a null argument.
		entity.PaymentWayList = ((QRConfirmSubscriptionPageViewModel)parenVm).GetPaymentWayInfo(null);
		#endregion
	}

	/// <summary>
	/// 乗車券情報セット
	/// </summary>
	private RouteEntity CreateRouteData(NADtilReservation reservation, bool isHasFukuro)
	{
		#region 乗車券情報セット
		// Builds one route for a reservation that carries train sections, with one SectionEntity
		// per section.
		RouteEntity routeEntity = new();

		// 乗車券情報
		if (reservation.OfukuKbn == DefaultConstant.Value_1)
		{
			// OfukuKbn Value_1 gives the outbound label; any other value gives the return label.
			routeEntity.OutboundOrInboundText = "行きの列車";
		}
		else
		{
			routeEntity.OutboundOrInboundText = "帰りの列車";
		}
		// The label is shown only when the whole booking contains a return leg, so one-way
		// bookings show no direction text.
		if (isHasFukuro == true)
		{
			//復路を持つ予約の乗降区分テキスト表示
			routeEntity.OutboundOrInboundTextIsVisiable = true;
		}
		else
		{
			//復路を持たない予約の乗降区分テキスト非表示
			routeEntity.OutboundOrInboundTextIsVisiable = false;
		}
		// Takes the first eight characters of DateTimeOfUse, so the string must be at least eight
		// characters long or Substring throws.
		routeEntity.RideDate = ((QRConfirmSubscriptionPageViewModel)parenVm!)
			.ConvertToRideDateText(reservation.DateTimeOfUse.Substring(0, 8));
		routeEntity.DepartureDateTime = reservation.DateTimeOfUse.StringToDateTime();
		routeEntity.ArrivalDateTime = reservation.DateTimeOfArrival.StringToDateTime();
		routeEntity.TimeRequired = reservation.TimeRequired.GetValueOrDefault();
		routeEntity.ChangeCnt = reservation.ChangeCnt.GetValueOrDefault();
		// The stored integer is divided by ten into a decimal; for example 1234 becomes 123.4, and
		// null becomes 0.
		routeEntity.EkTei = reservation.EkTei.GetValueOrDefault() / 10m;
		routeEntity.AdultCnt = reservation.NumOfPassengers.AdultCnt;
		routeEntity.ChildCnt = reservation.NumOfPassengers.ChildCnt;
		#endregion

		#region 区間情報セット
		// One SectionEntity is added per element of reservation.Sections, in array order.
		routeEntity.SectionList = [];
		foreach (var sectionInfo in reservation.Sections)
		{
			SectionEntity sectionEntity = new()
			{
				IsQrTicket = false,
				TrainName = sectionInfo.TrainMei,
				TrainTypeName = sectionInfo.ReshaSbtKanji,
			};

			// 券種
			if (sectionInfo.KippuKbn == KippuKbn.KippuKbn_Eticket)
			{
				// For e-tickets, free-seat facilities use the unreserved label and every other
				// facility uses the reserved label.
				sectionEntity.KippuKbn = "新幹線eチケット";
				if (sectionInfo.Facility.SetsubiSbt == FacilitySt.Free)
				{
					sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
						.GetAppSettingData(Label.TicketKindUnreservedETicket);
				}
				else
				{
					sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
						.GetAppSettingData(Label.TicketKindReservedETicket);
				}
			}
			else if (sectionInfo.KippuKbn == KippuKbn.KippuKbn_Ticketless)
			{
				sectionEntity.KippuKbn = "在来線チケットレス";
				sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
					.GetAppSettingData(Label.TicketKindTicketless);
			}
			else if (sectionInfo.KippuKbn == KippuKbn.KippuKbn_QrTicket)
			{
				// For QR tickets, TrainIcon "1" picks the unreserved or reserved label by
				// facility; TrainIcon "2" picks the conventional label; any other value leaves
				// KippuName unset.
				sectionEntity.KippuKbn = "Ｑチケ";
				if (sectionInfo.TrainIcon == "1" &&
					sectionInfo.Facility.SetsubiSbt == FacilitySt.Free)
				{
					sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
						.GetAppSettingData(Label.TicketKindUnreservedQRTicket);
				}
				else if (sectionInfo.TrainIcon == "1" &&
					sectionInfo.Facility.SetsubiSbt != FacilitySt.Free)
				{
					sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
						.GetAppSettingData(Label.TicketKindReservedQRTicket);
				}
				else if (sectionInfo.TrainIcon == "2")
				{
					sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>()
						.GetAppSettingData(Label.TicketKindQRConventionalTicket);
				}
			}

			sectionEntity.DepartEkiName = sectionInfo.DepartEki;
			sectionEntity.DepartEkiCode = sectionInfo.JekiCd;
			sectionEntity.ArrivalEkiName = sectionInfo.ArrivalEki;
			sectionEntity.ArrivalEkiCode = sectionInfo.KekiCd;
			sectionEntity.DeraptDateTime = sectionInfo.DateTimeOfUse.StringToDateTime();
			sectionEntity.ArrivalDateTime = sectionInfo.DateTimeOfArrival.StringToDateTime();
			// Train sections always use the forward arrow; only QR ticket sections can show the
			// round-trip image.
			sectionEntity.ArrowOrVectorImage = Constant.Path_IMG_arrow_forward;

			// アイコン情報
			Functions.ResultFacilityIconFileNameAndTextName resultFunction =
				new(sectionInfo.Facility.SetsubiSbt, sectionInfo.Facility.GcSkbt, sectionInfo.Facility.KosituFutai);

			// 券情報を取得
			DtaNadtil dtaNadtil = localDataStore.GetDataStore<DtaNadtil>();
			// 設備情報が「自由席(9)の場合」
			sectionEntity.SeatList = [];
			// Free-seat sections list one entry per passenger in the whole store, with no seat
			// number; reserved sections list one entry per seat record.
			if (sectionInfo.Facility.SetsubiSbt == FacilitySt.Free)
			{
				foreach (var passengerInfo in dtaNadtil.Passengers)
				{
					SeatNumberEntity temp = new()
					{
						IsVisibleBorder = sectionEntity.SeatList.Count > 0,
						FacilityIcon = resultFunction.IconFileName,
						FacilityTitle = resultFunction.TextName,
						FacilityComment = resultFunction.SubText,
						JininKbnText = passengerInfo.JininKbn == DefaultConstant.JininKbnValue1 ? DefaultConstant.JininKbn_Adult : DefaultConstant.JininKbn_Child,
						IsVisibleSeatNo = false
					};
					// Seat rows here carry facility data and the adult or child label only, with
					// no seat number shown.
					sectionEntity.SeatList.Add(temp);
				}
			}
			else
			{
				// Reserved sections without seat records get an empty seat list.
				if (sectionInfo.Seats != null)
				{
					// 座席情報
					foreach (var seatInfo in sectionInfo.Seats)
					{
						// 人員番号から該当する人員情報を取得
						NADtilPassenger passengerInfo = dtaNadtil.Passengers
						.First(x => x.JininNo == seatInfo.JininNo);
						SeatNumberEntity temp = new()
						{
							IsVisibleBorder = sectionEntity.SeatList.Count > 0,
							FacilityIcon = resultFunction.IconFileName,
							FacilityTitle = resultFunction.TextName,
							FacilityComment = resultFunction.SubText,
							JininKbnText = passengerInfo.JininKbn == DefaultConstant.JininKbnValue1 ? DefaultConstant.JininKbn_Adult : DefaultConstant.JininKbn_Child,
							IsVisibleSeatNo = true,
							IncreasedIsVisiable = sectionInfo.ZoHyoji == DefaultConstant.Value_1,
							GoshaNo = seatInfo.GsNo,
							BlockNo = seatInfo.BlockNo,
							Retsu = seatInfo.Retsu
						};
						sectionEntity.SeatList.Add(temp);
					}
				}
			}

			// 区間明細ボタンの表示制御
			if (sectionInfo.RosenNoS != sectionInfo.RosenNoE
					&& sectionInfo.RosenNo != sectionInfo.RosenNoE)
			{
				sectionEntity.IsVisibleDetailArea = false;
			}
			else
			{
				sectionEntity.IsVisibleDetailArea = true;
				// Collects every section whose RosenNoS..RosenNoE range contains this section's
				// RosenNo; for example RosenNo 2 matches a section spanning 1 to 3.
				var reservationSectionWhere = reservation.Sections.Where(x => x.RosenNoS <= sectionInfo.RosenNo && sectionInfo.RosenNo <= x.RosenNoE);
				sectionEntity.DetailList = CreateCreditAdvanceReceptionDetailList(reservationSectionWhere, reservation.KiboNo, reservation.OfukuKbn, routeEntity.AdultCnt, routeEntity.ChildCnt, null);

				sectionEntity.DetailTitle = ((QRConfirmSubscriptionPageViewModel)parenVm!).GetDetailTitle(sectionEntity.DetailList);
				// Gives the section the shared expand command so its detail button reaches
				// ExpandDetailPointClicked.
				sectionEntity.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
			}
			routeEntity.SectionList.Add(sectionEntity);
		}

		return routeEntity;
		#endregion
	}

	/// <summary>
	/// ＱＲチケット用の乗車券情報をセットする
	/// </summary>
	/// <returns></returns>
	private RouteEntity CreateQrRouteData(NADtilReservation reservation)
	{
		#region QRチケットの乗車券情報セット
		// QR routes never show the direction label; the other route fields are derived the same
		// way as in CreateRouteData.
		RouteEntity routeEntity = new()
		{
			OutboundOrInboundTextIsVisiable = false,
			RideDate = ((QRConfirmSubscriptionPageViewModel)parenVm!).ConvertToRideDateText(
			   reservation.DateTimeOfUse.Substring(0, 8)),
			DepartureDateTime = reservation.DateTimeOfUse.StringToDateTime(),
			ArrivalDateTime = reservation.DateTimeOfArrival.StringToDateTime(),
			TimeRequired = reservation.TimeRequired.GetValueOrDefault(),
			ChangeCnt = reservation.ChangeCnt.GetValueOrDefault(),
			EkTei = reservation.EkTei.GetValueOrDefault() / 10m,
			AdultCnt = reservation.NumOfPassengers.AdultCnt,
			ChildCnt = reservation.NumOfPassengers.ChildCnt
		};
		#endregion

		return routeEntity;
	}

	/// <summary>
	/// QRチケットの区間データ
	/// </summary>
	/// <returns></returns>
	private RouteEntity CreateQrSectionData(NADtilReservation reservation, RouteEntity routeEntity)
	{
		#region QRチケットの区間情報セット
		routeEntity.SectionList = [];

		// A QR route always holds exactly one section, built from the selected ticket.
		SectionEntity sectionEntity = new();

		// 一番差損賃が大きい券情報を取得する（申込み成功の時は料金整合を取った結果、金額が大きい券情報が1つのみ返却される）
		NADtilTicket nADtilTicket = SubFunction.GetLargestDiffRosenNoTicket(reservation);
		sectionEntity.IsQrTicket = true;
		sectionEntity.TrainName = "乗車券";
		sectionEntity.KippuKbn = "Ｑチケ";
		sectionEntity.KippuName = localDataStore.GetDataStore<AppSettings>().GetAppSettingData(Label.TicketKindBasicFareTicket);
		sectionEntity.DepartEkiName = nADtilTicket.DepartEki;
		sectionEntity.DepartEkiCode = reservation.DepartEkiCd;
		sectionEntity.ArrivalEkiName = nADtilTicket.ArrivalEki;
		sectionEntity.ArrivalEkiCode = reservation.ArrivalEkiCd;
		DateTime tempValidFrom = nADtilTicket.ValidFrom.StringToDateTime();
		DateTime tempValidTo = nADtilTicket.ValidTo.StringToDateTime();
		// Drops the time of day so the validity period is shown in whole days.
		sectionEntity.TicketPeriodStartDateTime = new DateTime(tempValidFrom.Year, tempValidFrom.Month, tempValidFrom.Day);
		sectionEntity.TicketPeriodEndDateTime = new DateTime(tempValidTo.Year, tempValidTo.Month, tempValidTo.Day);


		// JoushaKenSbt Value_2 shows the round-trip image; any other value shows the forward
		// arrow.
		if (nADtilTicket.JoushaKenSbt == DefaultConstant.Value_2)
		{
			sectionEntity.ArrowOrVectorImage = Constant.Path_IMG_round_trip_vector;
		}
		else
		{
			sectionEntity.ArrowOrVectorImage = Constant.Path_IMG_arrow_forward;
		}

		sectionEntity.IsVisibleDetailArea = true;
		// Passing the ticket makes the detail list use the ticket's own price and points, so no
		// section list is needed.
		sectionEntity.DetailList = CreateCreditAdvanceReceptionDetailList(null, reservation.KiboNo, reservation.OfukuKbn, routeEntity.AdultCnt, routeEntity.ChildCnt, nADtilTicket);
		sectionEntity.DetailTitle = ((QRConfirmSubscriptionPageViewModel)parenVm!).GetDetailTitle(sectionEntity.DetailList);
		sectionEntity.ExpandDetailPointAreaCommand = ExpandDetailPointAreaCommand;
		routeEntity.SectionList.Add(sectionEntity);

		return routeEntity;
		#endregion
	}

	/// <summary>
	/// クレジットカード事前受付区間明細情報の作成
	/// </summary>
	/// <param name="sectionList"></param>
	/// <param name="kiboNo"></param>
	/// <param name="ofukuKbn"></param>
	/// <param name="adultCnt"></param>
	/// <param name="childCnt"></param>
	/// <returns></returns>
	private ObservableCollection<Share.DiscountDetailEntity> CreateCreditAdvanceReceptionDetailList(
		IEnumerable<NADtilSection>? sectionList, int kiboNo, string ofukuKbn,
		int adultCnt, int childCnt, NADtilTicket? nADtilTicket)
	{
		// Builds the price and point rows for one section's detail area, using either a single
		// ticket or a set of sections.
		var myDtaNadtil = localDataStore!.GetDataStore<DtaNadtil>();

		ObservableCollection<Share.DiscountDetailEntity> detailList = [];

		// 一向性ポイントが取得不可である場合は、false、それ以外の場合は、trueを格納
		bool isRegifteredPointClub = myDtaNadtil.PointSyutokuJyoutai == DefaultConstant.Value_2;

		// Ticket branch: one amount row from the ticket's adult and child price, discount name and
		// points.
		if (nADtilTicket != null)
		{
			((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(detailList, QRConfirmSubscriptionPageViewModel.DetailType.Amount,
				nADtilTicket.Price.AdultKin, nADtilTicket.Price.ChildKin, adultCnt, childCnt, nADtilTicket.UntinWaribikiMei, isRegifteredPointClub,
				nADtilTicket.GetPoint.GetpAdult, nADtilTicket.GetPoint.GetpChild);

		}
		else
		{
			// Section branch: prices and points are summed over all given sections, and the
			// discount type is taken from the first section.
			var dataSummaryAmount = GetSummaryAmountDataByNADtilSection(sectionList!);
			var ryokin = dataSummaryAmount.ryokin;
			var getPoint = dataSummaryAmount.getPoint;
			var wbSbt = dataSummaryAmount.wbBst;
			//ＱＲチケット継続利用分の加算を追加する
			if (localDataStore!.GetDataStore<DtaScrStt>().ReservationKbn == DefaultConstant.Value_1
				&& sectionList!.Any(x => x.KippuKbn == KippuKbn.KippuKbn_QrTicket) == false)
			{
				NADtilRyokin ticketPrice = new()
				{
					AdultKin = 0,
					ChildKin = 0
				};
				// Looks up tickets whose RosenNoE equals the highest RosenNo among the sections;
				// Max throws on an empty section list.
				var ticketWhere = GetTicketListByDtaNadtil(kiboNo, ofukuKbn, sectionList!.Max(x => x.RosenNo));

				if (ticketWhere != null)
				{
					ticketWhere.ToList().ForEach(x =>
					{
						// Only tickets with JoryoIttaiFlg set are added; for example sections
						// summing to 5000 for adults plus one flagged ticket of 1000 give an adult
						// amount of 6000.
						if (x.JoryoIttaiFlg)
						{
							ticketPrice.AdultKin += x.Price.AdultKin;
							ticketPrice.ChildKin += x.Price.ChildKin;
						}
					});
				}

				((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(detailList,
					QRConfirmSubscriptionPageViewModel.DetailType.Amount, ryokin.AdultKin + ticketPrice.AdultKin,
					ryokin.ChildKin + ticketPrice.ChildKin, adultCnt, childCnt, wbSbt, isRegifteredPointClub,
					getPoint.GetpAdult, getPoint.GetpChild);
			}
			else
			{
				((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(detailList, QRConfirmSubscriptionPageViewModel.DetailType.Amount,
				ryokin.AdultKin, ryokin.ChildKin, adultCnt, childCnt, wbSbt, isRegifteredPointClub,
				getPoint.GetpAdult, getPoint.GetpChild);
			}

			// ＱＲチケットが含まれていないか
			if (sectionList!.Any(x => x.KippuKbn == KippuKbn.KippuKbn_QrTicket) == false)
			{
				// Bonus points are filtered by booking number and direction first, then matched to
				// each section by PnrNo.
				var where = myDtaNadtil.BonusPoints?.Where(x => x.KiboNo == kiboNo && x.OfukuKbn == ofukuKbn);
				if (where != null)
				{
					foreach (var section in sectionList!)
					{
						var sectionWhere = where.Where(x => x.PnrNo == section.PnrNo);
						// When the point-state flag is true, no bonus rows are added.
						if (sectionWhere != null && isRegifteredPointClub == false)
						{
							foreach (var item in sectionWhere)
							{
								((QRConfirmSubscriptionPageViewModel)parenVm).AddDetailEntityData(detailList, QRConfirmSubscriptionPageViewModel.DetailType.BonusPoint,
									item.AdbPoint, item.ChbPoint, adultCnt, childCnt, item.BpMei, isRegifteredPointClub);
							}
						}
					}
				}
			}
		}
		// Row order is the amount row first, then bonus rows in section order.
		return detailList;
	}

	/// <summary>
	/// KiboNo、OfukuKbn、RosenNoをキーにDtaNadtilを参照し、チケット情報を返却する。
	/// </summary>
	/// <param name="kiboNo">記番号</param>
	/// <param name="ofukuKbn">往復区分</param>
	/// <param name="rosenNo">路線（往路も含む）Ｎｏ．</param>
	/// <returns></returns>
	private IEnumerable<NADtilTicket>? GetTicketListByDtaNadtil(int kiboNo, string ofukuKbn, int rosenNo)
	{
		// 確定情報
		DtaNadtil dtaNadtil = localDataStore!.GetDataStore<DtaNadtil>();
		// First throws when no reservation has this KiboNo and OfukuKbn; a reservation without
		// tickets yields null, not an empty sequence.
		var res = dtaNadtil.Reservations.First(x => x.KiboNo == kiboNo && x.OfukuKbn == ofukuKbn);
		if (res.Tickets == null)
		{
			return null;
		}

		// The sequence is evaluated lazily, each time the caller enumerates it.
		return res.Tickets.Where(x => x.RosenNoE == rosenNo);
	}

	/// <summary>
	/// 料金・ポイント詳細用区間情報から合算した料金、ポイントと割引種別を返却する
	/// </summary>
	/// <param name="sectionList">対象のNADtilSectionリスト</param>
	/// <returns>料金、ポイントと割引種別</returns>
	private (NADtilRyokin ryokin, NADtilGetPoint getPoint, string wbBst)
		GetSummaryAmountDataByNADtilSection(IEnumerable<NADtilSection> sectionList)
	{
		// Totals start at zero so that each section's adult and child price and points can be
		// added to them.
		NADtilRyokin ryokin = new()
		{
			AdultKin = 0,
			ChildKin = 0
		};
		NADtilGetPoint getPoint = new()
		{
			GetpAdult = 0,
			GetpChild = 0
		};

		foreach (var item in sectionList)
		{
			ryokin.AdultKin += item.Price.AdultKin;
			ryokin.ChildKin += item.Price.ChildKin;
			getPoint.GetpAdult += item.GetPoint.GetpAdult;
			getPoint.GetpChild += item.GetPoint.GetpChild;
		}
		// The discount type comes from the first section only; First throws if the sequence is
		// empty.
		return (ryokin, getPoint, sectionList.First().WbSbt);
	}

	#region Navigate

	/// <summary>
	/// タブを切り替え、ルートモーダルまで戻る処理
	/// </summary>
	/// <returns>遷移の非同期処理</returns>
	private async Task NavigateTo201()
	{
		// Switches the tab before popping the modal stack, so the root page appears on that tab.
		navigationService.TabPageMove(3);
		await navigationService.PopToRootModalAsync();
	}
	/// <summary>
	/// 申込完了画面（113画面）に遷移する処理
	/// </summary>
	/// <returns>申込完了画面（113画面）への遷移の非同期処理</returns>
	private async Task NavigateTo113()
	{
		// Replaces the current modal view with the completion screen.
		await navigationService.NavigateChangeModalViewAsync<ReservationCompletePageViewModel>();
	}

	/// <summary>
	/// QR申込完了画面（173画面）に遷移する処理
	/// </summary>
	/// <returns>QR申込完了画面（173画面）への遷移の非同期処理</returns>
	private async Task NavigateTo173()
	{
		await navigationService.NavigateChangeModalViewAsync<QRReservationCompletePageViewModel>();

	}
	#endregion
	#endregion Private Methods

	#region Event handling
	/// <summary>
	/// 詳細ボタン押下イベント
	/// </summary>
	private void ExpandDetailPointClicked(SectionEntity sec)
	{
		// Stores the tapped section before raising the event, because the registered handler reads
		// it from this field.
		_btnExpandDetailPointParamSectionEntity = sec;
		// Raises the ExpandDetailPointClicked entry, which the constructor maps to
		// ExpandDetailPointProcess.
		ViewModelSelfEvent(ButtonDefinition.ExpandDetailPointClicked);
	}

	/// <summary>
	/// 「戻る」ボタン押下 正常終了
	/// </summary>
	private async Task BackPreviousScreenClicked()
	{
		await BackPreviousScreenProcess();
	}

	/// <summary>
	/// 「QRでかんたん利用開始」ボタン押下 正常終了
	/// </summary>
	private async Task ConfirmApplicationClicked()
	{
		await ConfirmApplicationProcess();
	}
	#endregion
}
