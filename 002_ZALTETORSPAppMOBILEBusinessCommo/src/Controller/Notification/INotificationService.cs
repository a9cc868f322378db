using ZALTETOR.SPApp.MOBILE.Common.DB.Table;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification
{
    /// <summary>
    /// Schedules and cancels local notifications. Notifications are keyed by the geofence request
    /// ID so they can be removed later.
    /// </summary>
    public interface INotificationService
    {
        #region Notificationの登録と取り消し
        /// <summary>
        /// 通知処理初期化
        /// </summary>
        Task Initialize();

        /// <summary>
        /// 自動チェックイン可時刻になった際のローカルプッシュ通知
        /// </summary>
        void SetBoardingInfoNotification(string title, string message, string? pnrRef, string hckbn, string? requestIdKey = null, long addTime = -1);

        /// <summary>
        /// 機能拡張(実装5)
        /// アプリ起動時にデバイストークン情報更新成功/失敗の結果をサーバーに送信
        /// バックグラウンド処理
        /// </summary>
        Task InitializeCloseQR();

        /// <summary>
        /// 利用規約、改訂情報をチェック後、自動チェックイン不可能エリアスタート時およびその１分後に通知する
        /// LocalNotificationManager.NotificationActionTappedメソッドで検知できる
        /// <pre>
        /// 1.NotificationRequestで通知するときに、Tapしたときにもう一度振りかえってくることを期待するかどうかを決められる。
        /// 2.NotificationRequestで通知するときに、Tap以外の通知に対しての挙動も記載出来る）
        /// </pre>
        /// </summary>
        void SetBoardingInfoImmediateNotification(string title, string message, string pnrRef);

        /// <summary>
        /// 【セッション】【自動チェックイン】イベント通知の登録とタイムイベントを実装する
        ///【自己位置】【ジオチェックイン】イベント通知の登録とタイムイベントを実装する
        ///【ジオフェンス】【QRの画像切替】イベント通知の登録とタイムイベントを実装する
        /// <br />
        /// ●自動チェックイン可能時刻になった際のローカルプッシュ通知で使用
        ///【領域監視】進入登録要求、降車位置付近領域監視
        ///【領域監視】解除要求があった状態時刻がダイヤ改正前の旧ダイヤの場合、自己位置付近再参加、自己解除処理を行う。
        /// <p>
        /// iOSの「利用規約」から約束手形するのと同じ動作をする。push通知が必要なので、外してはならない。
        /// </p>
        /// <p>訂正点として前回は「UNTimeIntervalNotificationTrigger」を使用してた(特定の時間後に通知)</p>
        /// <p>今回は「LocalNotificationTimerTrigger」を使用して端末決め決められた時間、追加時間帯で設定する</p>
        /// </summary>
        /// <param name="param">QR情報から取得した情報,ジオフェンス情報(チェックイン用)データ要求ID</param>
        /// <param name="requestIdKey">ジオフェンス情報(チェックイン用)データ要求ID</param>
        /// <param name="addTime">加算する時間</param>
        void SetBoardingInfoCheckinNotification(Dictionary<string, string> param, string? requestIdKey = null, long addTime = -1);

        /// <summary>
        /// 【セッション】【自動チェックアウト】イベント通知の登録とタイムイベントを実装する
        ///【自己位置】【ジオチェックアウト】イベント通知の登録とタイムイベントを実装する
        /// <br />
        /// ●ここから先はご利用になれません（改札口通過前）時のローカルプッシュ通知で使用
        /// <p>
        ///【領域監視】設定された時刻になったら受送信用音波発信ユニット予定地から離脱されたと判定する
        /// </p>
        /// <p>利用規約から約束手形するのと同じ動作をする。push通知が必要なので外してはならない。</p>
        /// <p>訂正点として前回は「UNTimeIntervalNotificationTrigger」を使用してた(特定の時間後に通知)</p>
        /// <p>今回は「LocalNotificationTimerTrigger」を使用して端末決め決められた時間、追加時間帯で設定する</p>
        /// </summary>
        /// <param name="param">QR情報から取得した情報,ジオフェンス情報(チェックアウト用)データ要求ID</param>
        /// <param name="requestIdKey">ジオフェンス情報(チェックアウト用)データ要求ID</param>
        /// <param name="addTime">加算する時間</param>
        void SetBoardingInfoCheckoutNotification(Dictionary<string, string> param, string? requestIdKey = null, long addTime = -1);

        /// <summary>
        /// ローカルプッシュ通知情報を指定して削除。
        /// </summary>
        /// <param name="requestIdKey">通知情報ID「ジオフェンス情報(チェックイン or チェックアウト用)データ要求ID」</param>
        void UnRegisterLocalNotification(string requestIdKey);

        /// <summary>
        /// 通知情報名と通知情報名が一致するプッシュ通知が対象となる。
        /// 通知情報を時刻ではなく、通知情報名称で指定して削除。ローカルプッシュ通知の削除は行わない。
        /// </summary>
        /// <param name="keys">ローカルプッシュ通知のKeyを格納したList</param>
        void CancelNotificationWithKey(List<string> keys);

        /// <summary>
        /// 通知情報のキーを指定して削除して、チャンネルに渡った通知情報を常時再取得。
        /// </summary>
        /// <param name="channelId">チャンネルID</param>
        void CancelNotificationWithChannleId(string channelId);

        /// <summary>
        /// Sets the app icon badge count.
        /// </summary>
        void SetApplicationBadgeNum(int badgeNum);
        #endregion
    }
}
