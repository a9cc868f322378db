using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS106;

/// <summary>指定された予約可能な列車の設備情報を取得する</summary>
public class AdvanceSubscriptionGuidePageModel : BusinessCommon.Model.BusinessModel
{
	/// <summary>AI-006の通信成功時に実行するデリゲートメソッド</summary>
	private Action _sendCompletelytActionAI006;


	/// <summary>コンストラクタ</summary>
	/// <param name="aVm">呼出元ビューモデル</param>
	/// <param name="ModelId">モデル識別名（呼出元画面Id）</param>
	public AdvanceSubscriptionGuidePageModel(ViewModelBase aVm, string ModelId) : base(aVm, ModelId) { }

	/// <summary>指定された予約可能な列車の設備情報を取得する。</summary>
	/// <param name="aFanction">WebAPIからの戻りが成功時に実行するデリゲートメソッド</param>
	public void BusinessInitializationProcessing(Action aFanction)
	{
		// 通信を行う前にコールバック用変数にアクションを格納しておく
		this._sendCompletelytActionAI006 = aFanction;

		// プログレスバーを表示する
		this.DoShowPopUpActivityIndicator();

		// 指定された予約可能な列車の設備情報を取得する
		this.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackBusinessInitializationProcessing);
	}

	/// <summary>指定された予約可能な列車の設備情報を取得する通信試行完了時に実行するコールバックメソッド</summary>
	private void CallBackBusinessInitializationProcessing()
	{
		// 通信中と定期メンテナンス中に発生した停止状態確認
		if (this.CheckClosingTime()) return;

		// 緊急閉塞時間帯に発生した停止状態確認
		if (this.CheckEmergencyWebsiteDown()) return;

		// 通信中に発生した[後置決済時]停止状態確認
		if (this.CheckDtaScrsttConsistency()) return;

		// モデルはWebAPIからの戻りが成功時に実行するデリゲートメソッドを実行
		this._sendCompletelytActionAI006?.Invoke();

		// デリゲートメソッドにが保持してる_sendCompletelytActionをリセットする
		this._sendCompletelytActionAI006 = null;
	}
}
