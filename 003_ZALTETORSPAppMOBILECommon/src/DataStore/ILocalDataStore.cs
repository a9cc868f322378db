namespace ZALTETOR.SPApp.MOBILE.Common.DataStore
{
    /// <summary>
    /// ローカルデータストア（型ごとに1インスタンスを保持する）
    /// </summary>
    public interface ILocalDataStore
    {
        /// <summary>
        /// 型のデータを取得する（無ければ新規作成して登録する）
        /// </summary>
        T GetDataStore<T>() where T : class;

        /// <summary>
        /// データをその型で登録する（既存は置き換え）
        /// </summary>
        void SetDataStore(object data);

        /// <summary>
        /// データをその型で登録する（既存は置き換え）
        /// </summary>
        void SetDataStore<T>(T data) where T : class;

        /// <summary>
        /// データを登録する（キー無し）
        /// </summary>
        void AddDataStore<T>(T data) where T : class;

        /// <summary>
        /// データを登録し、型名のキーでも引けるようにする
        /// </summary>
        void AddDataAndKeyStore<T>(T data) where T : class;

        /// <summary>
        /// キーに対応する型を取得する（未登録は null）
        /// </summary>
        Type GetTypeKeyStore(string aKey);

        /// <summary>
        /// キーに対応するデータを取得する（未登録は null）
        /// </summary>
        object GetObjectKeyStore(string aKey);

        /// <summary>
        /// キーに対応する型でデータを登録する
        /// </summary>
        void SetObjectKeyStore(string aKey, object aObj);

        /// <summary>
        /// 現在のデータストアを退避する
        /// </summary>
        void BackupDataStore();

        /// <summary>
        /// 退避したデータストアに戻す
        /// </summary>
        void RollBackDataStore();

        /// <summary>
        /// 退避したデータを破棄する
        /// </summary>
        void BackUpDataClear();
    }
}
