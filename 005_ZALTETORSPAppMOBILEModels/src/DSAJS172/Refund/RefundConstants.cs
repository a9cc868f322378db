/*
 * Collects internal string constants for a refund information screen: screen IDs, command names
 * matched against XAML CommandParameter values, ticket-kind codes and app-setting keys. All of
 * them are declared at top level under one file-scoped namespace.
 */
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Refund;

// 払戻情報画面（DSAJS172-007）が参照する定数。値は同画面の兄弟ビュー（NormalApply等）と同じ。

/// <summary>
/// 画面ID
/// </summary>
internal static class ScreenId
{
	/// <summary>
	/// The value keeps the hyphen of the screen ID, while the name uses underscores because C#
	/// identifiers cannot contain a hyphen.
	/// </summary>
	public const string DSAJS_172_007 = "DSAJS172-007";
	public const string DSAJS_113 = "DSAJS113";
	public const string DSAJS_173 = "DSAJS173";
}

/// <summary>
/// ボタン定義（XAMLのCommandParameter）
/// </summary>
internal static class ButtonDefinition
{
	/// <summary>
	/// Each value is its own name, so a CommandParameter in XAML must spell it exactly for a string
	/// comparison to match.
	/// </summary>
	public const string ExpandDetailPointClicked = "ExpandDetailPointClicked";
	public const string BackPreviousScreenClicked = "BackPreviousScreenClicked";
	public const string ConfirmApplicationClicked = "ConfirmApplicationClicked";
}

/// <summary>
/// 既定値
/// </summary>
internal static class DefaultConstant
{
	public const string Value_1 = "1";
	public const string Value_2 = "2";
	public const string JininKbnValue1 = "1";
	/// <summary>
	/// Because these are const, the referenced members must themselves be compile-time constants,
	/// and their values are inlined here when this assembly is compiled.
	/// </summary>
	public const string JininKbn_Adult = QRConfirmSubscriptionPageViewModel.JININKBN_ADULT;
	public const string JininKbn_Child = QRConfirmSubscriptionPageViewModel.JININKBN_CHILD;
}

/// <summary>
/// 切符区分（2:新幹線eチケット、3:在来線チケットレス、4:QRチケット）
/// </summary>
internal static class KippuKbn
{
	public const string KippuKbn_Eticket = "2";
	public const string KippuKbn_Ticketless = "3";
	public const string KippuKbn_QrTicket = "4";
}

/// <summary>
/// 設備種別
/// </summary>
internal static class FacilitySt
{
	/// <summary>自由席</summary>
	public const string Free = "9";
}

/// <summary>
/// 券種名称のアプリ設定キー
/// </summary>
internal static class Label
{
	public const string TicketKindUnreservedETicket = "TicketKindUnreservedETicket";
	public const string TicketKindReservedETicket = "TicketKindReservedETicket";
	public const string TicketKindTicketless = "TicketKindTicketless";
	public const string TicketKindUnreservedQRTicket = "TicketKindUnreservedQRTicket";
	public const string TicketKindReservedQRTicket = "TicketKindReservedQRTicket";
	public const string TicketKindQRConventionalTicket = "TicketKindQRConventionalTicket";
	public const string TicketKindBasicFareTicket = "TicketKindBasicFareTicket";
}
