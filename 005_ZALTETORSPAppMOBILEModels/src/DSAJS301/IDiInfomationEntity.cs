/*
 * Holds the input state for one IDi entry: the IC card item list, the chosen item, the typed card
 * number and Aisho for a new registration, and per-field error flags and messages, reported to
 * bindings through PropertyChanged. Errors are merged in ErrorMessage, which is rebuilt on each
 * read from IDiInfoErrorMessage and the selected item's own message. Setting the selection
 * re-evaluates IsErrorICCardList from that merged text and re-raises it. GetSelectICCardNo and
 * GetAisho read either the selected item or, for the new-registration item, this entity's input
 * fields, so SelectedICCardItem must be set before calling them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS301
{
    /// <summary>
    /// IDi情報クラス
    /// </summary>
    public class IDiInfomationEntity : INotifyPropertyChanged
    {
        /// <summary>選択したICカード値</summary>
        string _selectedICCardItemValue;
        /// <summary>選択したICカード</summary>
        ICCardComboItemEntity _selectedICCardItem;
        /// <summary>IC カードリストチェック結果</summary>
        bool _isErrorICCardList;
        /// <summary>IDi情報エラーメッセージ</summary>
        string _idiInfoErrorMessage;
        /// <summary>IDi登録済みメッセージ</summary>
        string _idiRegistedMessage;
        /// <summary>交通系ICチップ番号</summary>
        string _icCardNo;
        /// <summary>交通系ICチップ番号エラーメッセージ</summary>
        string _icCardNoErrorMessage;
        /// <summary>交通系ICチップ番号チェック結果</summary>
        bool _isErrorICCardNo;
        /// <summary>ICカード登録チェックボックスの状態</summary>
        bool _doSaveICCrad;
        /// <summary>ICカード登録チェックボックスチェック結果</summary>
        bool _isErrorDoSaveICCrad;
        /// <summary>交通系ICカード符号</summary>
        string _aisho;
        /// <summary>交通系ICカード符号エラーメッセージ</summary>
        string _aishoErrorMessage;
        /// <summary>符号チェック結果</summary>
        bool _isErrorAisho;
        /// <summary>モバイルSuica情報</summary>
        System.Collections.ObjectModel.ObservableCollection<MobileSuicaInfo> _mobileSuica;
        /// <summary>モバイルSuica選択状態エラーメッセージの表示可否</summary>
        bool _isVisibleMobileSuicaErrorMessage;

        /// <summary>プロパティ変更イベント</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Every custom setter calls this after storing its field, so handlers already see the
            // new value when they read the property.
            PropertyChanged?.Invoke(
                this,
                new PropertyChangedEventArgs(propertyName)
                );
        }

        /// <summary>
        /// 連れフラグ(DoNotUseの時用)
        /// </summary>
        public string ChildFlag { get; set; }

        /// <summary>
        /// 並び順(DoNotUseの時用)
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// ICカードリスト
        /// </summary>
        public ObservableCollection<ICCardComboItemEntity> ICCardList { get; set; }

        /// <summary>
        /// 選択したICカード値プロパティ
        /// </summary>
        public string SelectedICCardItemValue
        {
            get { return _selectedICCardItemValue; }
            set
            {
                // Setting the same value again does nothing. A real change also clears
                // IDiInfoErrorMessage, which raises ErrorMessage, so an earlier server error
                // disappears once another card is chosen. This value is independent of
                // SelectedICCardItem; neither setter updates the other.
                if (_selectedICCardItemValue != value)
                {
                    _selectedICCardItemValue = value;
                    OnPropertyChanged();
                    IDiInfoErrorMessage = string.Empty;
                }
            }
        }

        /// <summary>
        /// 選択したICカードプロパティ
        /// </summary>
        public ICCardComboItemEntity SelectedICCardItem
        {
            get { return _selectedICCardItem; }
            set
            {
                // Reference comparison: re-assigning the same item object raises nothing.
                // SelectValueText is raised as well because it is derived from the selection.
                if (value != _selectedICCardItem)
                {
                    _selectedICCardItem = value;
                    OnPropertyChanged();
                    OnPropertyChanged("SelectValueText");

                    // 「エラーが存在する」状態として以下を判定する
                    // ・入力チェックエラー
                    // ・IDiエラー
                    // ・回線廃止エラー
                    if (!string.IsNullOrEmpty(ErrorMessage))
                    {
                        // Evaluated after the field is assigned, so ErrorMessage already includes
                        // the new item's message; the flag is true when either the IDi message or
                        // that item's message is non-empty.
                        IsErrorICCardList = true;
                    }
                    else
                    {
                        IsErrorICCardList = false;
                    }

                    // Raised last, so the view reads the merged text for the newly selected item.
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }
        /// <summary>
        /// ICカード一覧リストの選択index
        /// </summary>
        public int SelectedICCardItemIndex
        {
            get
            {
                // An empty value is taken to mean the mobile Suica entry, expected last in the
                // list, so with 4 items this returns 3. A null value does not match here and falls
                // through to the search below.
                if (SelectedICCardItemValue == string.Empty)
                {
                    // モバイルSuicaの場合、IcCardList件数-1を設定
                    return ICCardList.Count - 1;
                }

                // Returns the position of the first item whose ICCardNo equals the value, for
                // example 1 when the second item matches; -1 when none match or ICCardList is
                // null.
                return ICCardList?.ToList().FindIndex(x => x.ICCardNo == SelectedICCardItemValue) ?? -1;
            }
        }

        /// <summary>
        /// 関連性確認選択IC表示テキスト
        /// </summary>
        public string SelectValueText => SelectedICCardItem?.DisplayText;

        /// <summary>
        /// IC カードリストチェック結果プロパティ
        /// </summary>
        public bool IsErrorICCardList
        {
            get { return _isErrorICCardList; }
            set
            {
                if (_isErrorICCardList != value)
                {
                    _isErrorICCardList = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// IDi情報エラーメッセージプロパティ
        /// </summary>
        public string IDiInfoErrorMessage
        {
            get { return _idiInfoErrorMessage; }
            set
            {
                if (_idiInfoErrorMessage != value)
                {
                    _idiInfoErrorMessage = value;
                    // Only ErrorMessage is raised, not this property's own name, and
                    // IsErrorICCardList is not recomputed here; that flag changes only when the
                    // selection changes or it is set directly.
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }
        /// <summary>
        /// エラーメッセージリスト
        /// </summary>
        private List<string> _errMsgList = new List<string>();
        /// <summary>
        /// エラーメッセージプロパティ
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                // The list is cleared and refilled on each read, so the result always reflects the
                // current messages. The server-side IDi error comes first, then the selected
                // item's message; with neither, the result is an empty string.
                _errMsgList.Clear();
                // IDiのサーバに対する処理で発生したエラーの場合は、エラーメッセージを設定
                if (!string.IsNullOrEmpty(IDiInfoErrorMessage))
                {
                    _errMsgList.Add(IDiInfoErrorMessage);
                }
                // ICカード選択時のエラー（未選択等）の場合は、エラーメッセージを設定
                if (!string.IsNullOrEmpty(SelectedICCardItem?.ErrorMessage))
                { 
                    _errMsgList.Add(SelectedICCardItem?.ErrorMessage);
                }
                // For example, an IDi message A and an item message B give A, a line break, then
                // B.
                return string.Join(Environment.NewLine, _errMsgList);
            }
        }

        /// <summary>
        /// IDi使用開始メッセージプロパティ
        /// </summary>
        public string IDiRegistedMessage
        {
            get { return _idiRegistedMessage; }
            set
            {
                if (_idiRegistedMessage != value)
                {
                    _idiRegistedMessage = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// ListViewの高さプロパティ
        /// </summary>
        public double ICCardListHeight
        {
            get
            {
                // Each row is counted as 50 units, so 3 items give 150; with no list the height is
                // 0. No PropertyChanged is raised for this property, so bindings are not told when
                // items are added or the list is replaced.
                if(ICCardList != null)
                {
                    /// アイテム数×アイテムの細さ(=50)
                    /// 固定必須
                    return ICCardList.Count * 50;
                }
                return 0;
            }
        }

        /// <summary>
        /// 交通系ICチップ番号プロパティ
        /// </summary>
        public string ICCardNo
        {
            get { return _icCardNo; }
            set
            {
                if (_icCardNo != value)
                {
                    _icCardNo = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// 交通系ICチップ番号エラーメッセージプロパティ
        /// </summary>
        public string ICCardNoErrorMessage
        {
            get { return _icCardNoErrorMessage; }
            set
            {
                if (_icCardNoErrorMessage != value)
                {
                    _icCardNoErrorMessage = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// 交通系ICチップ番号チェック結果プロパティ
        /// </summary>
        public bool IsErrorICCardNo
        {
            get { return _isErrorICCardNo; }
            set
            {
                if (_isErrorICCardNo != value)
                {
                    _isErrorICCardNo = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// ICカード登録チェックボックスの状態プロパティ
        /// </summary>
        public bool DoSaveICCrad
        {
            get { return _doSaveICCrad; }
            set
            {
                if (_doSaveICCrad != value)
                {
                    _doSaveICCrad = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// ICカード登録チェックボックスチェック結果プロパティ
        /// </summary>
        public bool IsErrorDoSaveICCrad
        {
            get { return _isErrorDoSaveICCrad; }
            set
            {
                if (_isErrorDoSaveICCrad != value)
                {
                    _isErrorDoSaveICCrad = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// 交通系ICカード符号プロパティ
        /// </summary>
        public string Aisho
        {
            get { return _aisho; }
            set
            {
                if (_aisho != value)
                {
                    _aisho = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// 交通系ICカード符号エラーメッセージプロパティ
        /// </summary>
        public string AishoErrorMessage
        {
            get { return _aishoErrorMessage; }
            set
            {
                if (_aishoErrorMessage != value)
                {
                    _aishoErrorMessage = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// 符号チェック結果プロパティ
        /// </summary>
        public bool IsErrorAisho
        {
            get { return _isErrorAisho; }
            set
            {
                if (_isErrorAisho != value)
                {
                    _isErrorAisho = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// モバイルSuica情報プロパティ
        /// </summary>
        public ObservableCollection<MobileSuicaInfo> SuicaCardList
        {
            get { return _mobileSuica; }
            set
            {
                // Replacing the list also raises IsVisibleMobileSuicaErrorMessage, even though
                // that value is stored separately and is not changed here.
                if (value != _mobileSuica)
                {
                    _mobileSuica = value;
                    OnPropertyChanged();
                    OnPropertyChanged("IsVisibleMobileSuicaErrorMessage");
                }
            }
        }

        /// <summary>
        /// モバイルSuica選択状態エラーメッセージの表示可否
        /// </summary>
        public bool IsVisibleMobileSuicaErrorMessage
        {
            get { return _isVisibleMobileSuicaErrorMessage; }
            set
            {
                if (_isVisibleMobileSuicaErrorMessage != value)
                {
                    _isVisibleMobileSuicaErrorMessage = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// ICカード一覧リストの選択状態に応じた交通系ICカード番号を取得
        /// </summary>
        public string GetSelectICCardNo()
        {
            // For the new-registration item the number typed into ICCardNo is returned; for any
            // other item, that item's own ICCardNo is returned.
            string retValue = string.Empty;

            /// ICカードリストの新規登録が選択されている場合、交通系ICカード番号を再取得
            if (SelectedICCardItem.IsNewRegistItem)
            {
                retValue = ICCardNo;
            }
            else
            {
                retValue = SelectedICCardItem.ICCardNo;
            }

            return retValue;
        }

        /// <summary>
        /// ICカード一覧リストの選択状態に応じた交通系ICカードの符号を取得
        /// </summary>
        /// <param name="isGetIcCardAisho">[番号連携有効時]true:IC符号を必ず取得する、false:選択値によって処理を行う</param>
        /// <returns>ICカードの符号</returns>
        public string GetAisho(bool isGetIcCardAisho = false)
        {
            // For the new-registration item, the typed Aisho is returned only when the save check
            // box is on or isGetIcCardAisho is true. With both false the result is an empty
            // string. Any other item always returns its own Aisho, whatever the argument.
            string retValue = string.Empty;

            /// ICカードリストの新規登録が選択されている場合、入力された符号を取得
            if (SelectedICCardItem.IsNewRegistItem)
            {
                /// ICカード登録チェックボックスにチェックあり場合、符号を取得
                if (DoSaveICCrad || isGetIcCardAisho)
                {
                    retValue = Aisho;
                }
            }
            else
            {
                retValue = SelectedICCardItem.Aisho;
            }
            
            return retValue;
        }
        /// <summary>
        /// エラー情報クリア
        /// </summary>
        public void ClearErrorInfo()
        {
            // Clearing IDiInfoErrorMessage raises ErrorMessage. The selected item's own
            // ErrorMessage, IsErrorDoSaveICCrad and IsVisibleMobileSuicaErrorMessage are left as
            // they are, so ErrorMessage can still be non-empty afterwards. Each setter raises only
            // when its value actually changes.
            IDiInfoErrorMessage = string.Empty;
            IsErrorICCardList = false;
            ICCardNoErrorMessage = string.Empty;
            IsErrorICCardNo = false;
            AishoErrorMessage = string.Empty;
            IsErrorAisho = false;
            IDiRegistedMessage = string.Empty;
        }

        /// <summary>IC カード一覧リスト活性化フラグ</summary>
        public bool IsEnabledICCardList { get; set; } = true;

        /// <summary>ICカード登録チェックボックス表示フラグ</summary>
        public bool IsVisibleICCardRegistCheckBox { get; set; } = true;
    }
}
