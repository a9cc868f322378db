/*
 * Writes a PDF byte array to the app data folder and keeps the same bytes in memory. A viewer can
 * read them through GetPdfData until DocumentProviderClosed drops them.
 */
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Pdf
{
    /// <summary>
    /// PDF（領収書など）をアプリのデータフォルダに保存し、表示用に保持する
    /// </summary>
    public class PdfService : IPdfService
    {
        private byte[] _pdfData;

        /// <summary>
        /// PDFを保存して、保存後にコールバックを呼ぶ
        /// </summary>
        public void CreateFile(string fileName, byte[] binaryData, Action callBack)
        {
            // The bytes are kept before the write, so GetPdfData returns them even if the write
            // that follows throws.
            _pdfData = binaryData;
            // Only the file-name part is kept, so "docs/receipt.pdf" is written as receipt.pdf
            // directly in AppDataDirectory.
            string path = Path.Combine(FileSystem.AppDataDirectory, Path.GetFileName(fileName));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // A null array writes an empty file, while _pdfData stays null and GetPdfData then
            // returns an empty array.
            File.WriteAllBytes(path, binaryData ?? Array.Empty<byte>());
            ConsoleLog.WriteLine("PdfService CreateFile [" + path + "]");
            callBack?.Invoke();
        }

        /// <summary>
        /// 最後に保存したPDF
        /// </summary>
        public byte[] GetPdfData()
        {
            return _pdfData ?? Array.Empty<byte>();
        }

        /// <summary>
        /// PDFの表示を閉じたら保持しているデータを捨てる
        /// </summary>
        public void DocumentProviderClosed()
        {
            _pdfData = null;
        }
    }
}
