 
 namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC
 {
     /// <summary>
     /// レスポンスステータスのコードの定義
     /// </summary>
     public enum APIStatusCode
     {
         /// <summary>
         /// エラー無し
         /// </summary>
         OK = 0,
         /// <summary>
         /// データ端末での処理に誤りあり
         /// </summary>
         ErrorDataTerminal = 1,
         /// <summary>
         /// システムエラー
         /// </summary>
         ErrorSystem = 2,
         /// <summary>
         /// サービス（ビジネス）エラー
         /// </summary>
         ErrorService = 200,
         /// <summary>
         /// データエラー（ビジネス）
         /// </summary>
         ErrorDataService = 299,
         /// <summary>
         /// 登録済み列車・経路情報エラー
         /// </summary>
         BussinesErrorFavorite = 56,
         /// <summary>
         /// 座席の配置管理基本情報エラー
         /// </summary>
         BussinesErrorBasicCon = 57,
         /// <summary>
         /// 機種チェックエラー
         /// </summary>
         BussinesErrorModel = 22,
         /// <summary>
         /// OSチェックエラー
         /// </summary>
         BussinesErrorOS = 23,
         /// <summary>
         /// バージョンチェックエラー
         /// </summary>
         BussinesErrorVersion = 24,
         /// <summary>
         /// マスター同期チェックエラー
         /// </summary>
         BussinesErrorMasterSync = 21,
         /// <summary>
         /// マスター同期不一致エラー
         /// </summary>
         BussinesErrorMasterUnmatch = 25,
         /// <summary>
         /// Web互換中スピードオーバーエラー
         /// </summary>
         BussinesErrorWebCheckInSpeedOver = 58,
         /// <summary>
         /// 該当端末にて当該予約が発行されていないため、券面ロック解除できません
         /// </summary>
         BussinesErrorCantUnlockQrTikectNoEmpty = 59,
         /// <summary>
         /// パスワード有効期限切れ
         /// </summary>
         TabletUserPasswordExpired = 60,
         /// <summary>
         /// パスワード有効期限切れ間近
         /// </summary>
         TabletUserPasswordExpiredSoon = 61,
         /// <summary>
         /// パスワード不一致
         /// </summary>
         TabletUserPasswordNotMatched = 62,
         /// <summary>
         /// 設定パスワード使用済みエラー
         /// </summary>
         TabletUserPasswordUsed = 63,
         /// <summary>
         /// 災害・雪害・輸送障害等対応不可契約無効化・夜間閉局中
         /// </summary>
         ClosingNow = 100,
         /// <summary>
         /// WEBサービス停止中
         /// </summary>
         WebStopNow = 101,
     }
 }
