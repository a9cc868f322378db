using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105
{
    /// <summary>
    /// 列車情報検索結果画面表示用エンティティ
    /// </summary>
    public class TrainInformationAreViewEntity : PHRsltSection, INotifyPropertyChanged
    {
        #region プロパティ

        /// <summary>
        /// Only IsVisibleDisCountText, IsShowSuperTicketlessText, GreatValueText and
        /// SuperTicketlessText raise this event. Every other property here is a plain
        /// auto-property, so it must be set before the view binds or the screen keeps the old
        /// value. That includes IsVisiableSetsubiEria, which is derived from IsShowSeatReserved and
        /// is not refreshed when that flag changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// INotifyPropertyChangedプロパティ
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscriber the event is null and this call does nothing. Handlers run
            // synchronously on the thread that assigned the property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// 指定席プロパティ
        /// </summary>
        public bool IsShowSeatReserved { get; set; } = false;

        /// <summary>
        /// こちらの席の空状況テキスト区間
        /// </summary>
        public string SeatReservedText { get; set; } = null!;
        /// <summary>
        /// 座席のイラスト区間Icon
        /// </summary>
        public Microsoft.Maui.Controls.ContentView SetsubiEriaView { get; set; } = null!;

        /// <summary>
        /// 「こちらの席の空状況」の座席の区間をアイコンを表示するための折り畳みプロパティ
        /// </summary>
        public bool IsVisiableSetsubiEria => !IsShowSeatReserved;
        /// <summary>
        /// グリーン席プロパティ
        /// </summary>
        public bool IsShowRoza { get; set; } = false;
        /// <summary>
        /// 乗務員扱い
        /// </summary>
        public bool IsShowRozaTrainDesk { get; set; } = false;
        /// <summary>
        /// ハンディキャップ席のプロパティ
        /// </summary>
        public bool IsShowHaza { get; set; } = false;
        /// <summary>
        /// 乗務員扱いのプロパティ
        /// </summary>
        public bool IsShowHazaTrainDesk { get; set; } = false;
        /// <summary>
        /// プレミアム グリーン席プロパティ
        /// </summary>
        public bool IsShowAza { get; set; } = false;
        /// <summary>
        /// 自由席プロパティ
        /// </summary>
        public bool IsShowUnreservedSeat { get; set; } = false;
        /// <summary>
        /// プレミアム グリーン席Iconプロパティ
        /// </summary>
        public string AzaIcon { get; set; } = null!;
        /// <summary>
        /// プレミアム グリーン席Titleプロパティ
        /// </summary>
        public string AzaTitle { get; set; } = null!;
        /// <summary>
        /// プレミアム グリーン席のCommentプロパティ
        /// </summary>
        public string AzaComment { get; set; } = null!;
        /// <summary>
        /// グリーン席の空席情報
        /// 空でない値の場合は「空" or "残" にする</summary>
        /// <remarks>
        /// ○	グリーン席の空席情報\nSD.9.1.2マスタ（医師作成：最新の在席管理マスタ）の型式に従った、グリーン席の空席情報が、空席のあとにセットされます。なお空席を含んでいない場合は、ブランクがセットされます。\n"1:空 2:残 4:－\n4桁のデータ\n左から順に、\n①空席あり＋満席\n②5～14席＋10席未満＋少ない\n③1～4席\n④空席なし、新幹線G受付正常"
        /// </remarks>
        public string RozaSeatAvailabilityIcon { get; set; } = null!;
        /// <summary>
        /// グリーン(乗務員扱い)の空席情報
        /// 空でない値の場合は「空" or "残" にする</summary>
        /// <remarks>
        /// ○	グリーン席の空席情報\nSD.9.1.2マスタ（医師作成：最新の在席管理マスタ）の型式に従った、グリーン席の空席情報が、空席のあとにセットされます。なお空席を含んでいない場合は、ブランクがセットされます。\n"1:空 2:残 4:－\n4桁のデータ\n左から順に、\n①空席あり＋満席\n②5～14席＋10席未満＋少ない\n③1～4席\n④空席なし、新幹線G受付正常"
        /// </remarks>
        public string RozaSeatAvailabilityIconOfficeSeat { get; set; } = null!;
        /// <summary>
        /// ハンディキャップ席の空席情報
        /// 空でない値の場合は「空" or "残" にする</summary>
        /// <remarks>
        /// ○	グリーン席の空席情報\nSD.9.1.2マスタ（医師作成：最新の在席管理マスタ）の型式に従った、グリーン席の空席情報が、空席のあとにセットされます。なお空席を含んでいない場合は、ブランクがセットされます。\n"1:空 2:残 4:－\n4桁のデータ\n左から順に、\n①空席あり＋満席\n②5～14席＋10席未満＋少ない\n③1～4席\n④空席なし、新幹線G受付正常"
        /// </remarks>
        public string HazaSeatAvailabilityIcon { get; set; } = null!;
        /// <summary>
        /// ハンディキャップ席(乗務員扱い)の空席情報
        /// 空でない値の場合は「空" or "残" にする</summary>
        /// <remarks>
        /// ○	グリーン席の空席情報\nSD.9.1.2マスタ（医師作成：最新の在席管理マスタ）の型式に従った、グリーン席の空席情報が、空席のあとにセットされます。なお空席を含んでいない場合は、ブランクがセットされます。\n"1:空 2:残 4:－\n4桁のデータ\n左から順に、\n①空席あり＋満席\n②5～14席＋10席未満＋少ない\n③1～4席\n④空席なし、新幹線G受付正常"
        /// </remarks>
        public string HazaSeatAvailabilityIconOfficeSeat { get; set; } = null!;
        /// <summary>
        /// プレミアム グリーン席の空席情報
        /// 空でない値の場合は「空" or "残" にする</summary>
        /// <remarks>
        /// ○	グリーン席の空席情報\nSD.9.1.2マスタ（医師作成：最新の在席管理マスタ）の型式に従った、グリーン席の空席情報が、空席のあとにセットされます。なお空席を含んでいない場合は、ブランクがセットされます。\n"1:空 2:残 4:－\n4桁のデータ\n左から順に、\n①空席あり＋満席\n②5～14席＋10席未満＋少ない\n③1～4席\n④空席なし、新幹線G受付正常"
        /// </remarks>
        public string AzaSeatAvailabilityIcon { get; set; } = null!;

        /// <summary>
        /// 自由席残の空席情報
        /// /// 空でない値の場合は「空" or "残" にする</summary>
        /// <remarks>
        /// ○自由席残の空席情報 SD.9.1.2 マスタ（在席管理マスタ）の型式に従った、自由席残の空席情報。空席のあとにセットされます。 なお、空席を含んでいない場合は、ブランクをセットされます。 "型式 … 1:空 2:残 4:－ "
        /// </remarks>
        public string UnreservedSeatIcon { get; set; } = null!;

        /// <summary>
        /// 空席ありの場合True
        /// </summary>
        public bool IsShowExistsFreeSeet { get; set; }

        /// <summary>
        /// 外部ブラウザで表示する場合True
        /// </summary>
        public bool IsLaunchBrowser { get; set; } = false;

        /// <summary>
        /// 指定席IsReservedプロパティ
        /// </summary>
        public bool IsReserved { get; set; } = false;
        /// <summary>
        /// グットバリュー区間のプロパティ
        /// </summary>
        public bool IsShowGreatValue { get; set; } = false;
        /// <summary>
        /// Disカウントの区間のプロパティ
        /// </summary>
        private bool _isVisibleDisCountText;
        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged, so assigning the same
        /// value again still re-evaluates the bound visibility.
        /// </summary>
        public bool IsVisibleDisCountText
        {
            get => _isVisibleDisCountText;
            set
            {
                _isVisibleDisCountText = value;
                // nameof keeps the raised name tied to the property through renames. The
                // CallerMemberName default would give the same name here.
                OnPropertyChanged(nameof(IsVisibleDisCountText));
            }
        }

        /// <summary>
        /// スーパーチャケのプロパティ
        /// </summary>
        public bool IsShowSuperTicketless { get; set; } = false;

        /// <summary>
        /// スーパーチャケ空席状態のテキストを表示している場合はtrue
        /// </summary>
        /// <remarks>
        /// IsShowSuperTicketlessを画面と同期させておくためのフラグ
        /// </remarks>
        private bool _isShowSuperTicketlessText;
        /// <summary>
        /// Per the remark, this notifying flag keeps the ticketless text in step with the screen,
        /// because IsShowSuperTicketless itself raises no change. Like the other notifying setters
        /// here, it raises on every assignment.
        /// </summary>
        public bool IsShowSuperTicketlessText
        {
            get => _isShowSuperTicketlessText;
            set
            {
                _isShowSuperTicketlessText = value;
                OnPropertyChanged(nameof(IsShowSuperTicketlessText));
            }
        }

        /// <summary>
        /// グットバリューのコメント
        /// </summary>
        private string _greatValueText = null!;
        /// <summary>
        /// The backing field starts as null despite the non-nullable type. Until it is assigned,
        /// bindings read null, and a null assignment is stored and announced as-is.
        /// </summary>
        public string GreatValueText
        {
            get => _greatValueText;
            set
            {
                _greatValueText = value;
                OnPropertyChanged(nameof(GreatValueText));
            }
        }

        /// <summary>
        /// スーパーチャケのコメント
        /// </summary>
        private string _superTicketlessText = null!;
        /// <summary>
        /// Same behaviour as GreatValueText: no equality check, and null is passed through to
        /// bindings unchanged.
        /// </summary>
        public string SuperTicketlessText
        {
            get => _superTicketlessText;
            set
            {
                _superTicketlessText = value;
                OnPropertyChanged(nameof(SuperTicketlessText));
            }
        }

        /// <summary>
        /// 区間番号を表示するかどうか
        /// </summary>
        public bool IsVisiableSectionNumber { get; set; } = false;

        /// <summary>
        /// 経路IDごとの情報を表示するか（保存欄の裏テーブルからの取得データ）
        /// </summary>
        public bool IsVisibleRouteInfomationDetailAreaView { get; set; } = true;

        /// <summary>
        /// ヘッドマーク、クルー愛称、座席数の表示
        /// </summary>
        public bool IsVisibleHcTrain { get; set; } = false;

        /// <summary>
        /// 区間輸送障害
        /// </summary>
        public bool IsSectionYusoshogai { get; set; } = false;
        /// <summary>
        /// 区間コード
        /// </summary>
        public string SectionYusoStatus { get; set; } = string.Empty;

        /// <summary>
        /// 出発時刻超過アイコンを表示する場合はTrue
        /// </summary>
        public bool IsVisibleDepartureTimeExceededIcon { get; set; } = false;

        #endregion。


        /// <summary>
        /// 設備一覧表示用エンティティ
        /// </summary>
        public class Setsubi
        {
            #region プロパティ

            /// <summary>
            /// アイコン
            /// </summary>
            public string Icon { get; set; } = null!;
            /// <summary>
            /// タイトル
            /// </summary>
            public string Title { get; set; } = null!;
            /// <summary>
            /// コメント
            /// </summary>
            public string Comment { get; set; } = null!;
            /// <summary>
            /// 表示できないアイコン
            /// </summary>
            public string IconValue { get; set; } = null!;

            #endregion
        }
    }
}
