namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Pdf
{
    /// <summary>
    /// Writes PDF data to a file and opens it. The callback runs when that is done.
    /// </summary>
    public interface IPdfService
    {
        /// <summary>
        /// ファイルの作成、保存、展開を行う。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="binaryData">ファイル内容</param>
        void CreateFile(string fileName, byte[] binaryData, Action callBack);

        /// <summary>
        /// Pdfファイルのデータを返却する。
        /// </summary>
        byte[] GetPdfData();

        /// <summary>
        /// AndroidのIntentを起動し、システム画面から戻られた時の挙動を処理する。
        /// </summary>
        void DocumentProviderClosed();
    }
}
