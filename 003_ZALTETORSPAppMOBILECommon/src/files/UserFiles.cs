/*
 * Wraps device-local file storage and preference access behind static helpers, delegating every
 * path lookup, encryption step and preference read or write to platform implementations obtained
 * through DependencyService. Two folders are used: a user folder for small .txt values such as the
 * named constants, and a document folder for report files. Each folder has matching save, read and
 * delete helpers that create the folder on save and return an empty string when the folder or file
 * is missing on read. Plain saves write the content plus a newline and plain reads strip newlines,
 * so a single-line value round-trips unchanged. Encrypted saves pass the text through ICrypto,
 * then ASCII bytes, then Base64, and ReadDecryptUserFiles undoes those steps in the opposite
 * order.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Maui.Controls;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Common.files
{
    /// <summary>
    /// Control files relative to device local Storage
    /// </summary>
    public static class UserFiles
    {
        /// <summary>
        /// File names under the user folder; each ends in .txt, so calling DeleteUserFiles with no
        /// name removes all of them.
        /// </summary>
        public const string UUID_TEXT_NAME = "UUID.txt";
        public const string BIOMETRY_TEXT_NAME = "BIOMETRICS.txt";
		public const string ENCRYPTION_TEXT_NAME = "ENCRYPTION.txt";
		public const string INSTRATIONID_TEXT_NAME = "INSTRATIONID.txt";
        public const string PUSHDEVICETOKEN_TEXT_NAME = "PUSHDEVICETOKEN.txt";
		/// <summary>
		/// 全てのファイル
		/// </summary>
		public const string DOCMENTS_ALLFILES = "*.*";
		/// <summary>
		/// Gets the Local Storage path file to section of the running the app
		/// </summary>
		/// <returns>Storage Path file</returns>
		private static string GetUserFolder_Path()
		{
			// The platform implementation is resolved again on each call rather than cached, and
			// every helper below does the same.
			return DependencyService.Get<IUserFiles>().GetUserFolder_Path();
		}
        /// <summary>
        /// 帳票ファイル保存するPath
        /// </summary>
        /// <returns></returns>
	    public static string GetDocumentFolder_Path()
        {
            return DependencyService.Get<IUserFiles>().GetDocumentFolder_Path();
        }
        /// <summary>
        /// Save the file in the local storage to section of the running the app
        /// </summary>
        /// <param name="aFilename">Filename</param>
        /// <param name="aContent">Content</param>
        public static void SaveOrCreateUserFiles(string aFilename, string aContent)
		{
			string userFolder = GetUserFolder_Path();

			if (!Directory.Exists(userFolder))
			{
				Directory.CreateDirectory(userFolder);
			}

			// Removing an existing file first means the new content replaces it rather than being
			// added to it.
			if (File.Exists(Path.Combine(userFolder, aFilename)))
			{
				File.Delete(Path.Combine(userFolder, aFilename));
			}

			using(StreamWriter outputFile = new StreamWriter(Path.Combine(userFolder, aFilename)))
			{
				// WriteLine appends Environment.NewLine after the content; ReadUserFiles strips it
				// again on read.
				outputFile.WriteLine(aContent);
			}
		}

		/// <summary>
		/// Read files from local storage running the app
		/// </summary>
		/// <param name="aFilename">Filename</param>
		/// <returns>Content when the file exist, Empty string when does not exist</returns>
		public static string ReadUserFiles(string aFilename)
		{
			string userFolder = GetUserFolder_Path();

			// A missing folder and a missing file both yield String.Empty. Saving "" writes only a
			// newline, which also reads back as "", so callers cannot tell an absent value from a
			// stored empty one.
			if (!Directory.Exists(userFolder))
			{
				return String.Empty;
			}

			string strHash;

			if (File.Exists(Path.Combine(userFolder, aFilename)))
			{

				using (StreamReader outputFile = new StreamReader(Path.Combine(userFolder, aFilename)))
				{
					strHash = outputFile.ReadToEnd();
					// Removes every newline, not only the trailing one, so content saved as "a",
					// newline, "b" reads back as "ab".
					strHash = strHash.Replace(Environment.NewLine, "");
				}
			}
			else
			{
				return String.Empty;
			}

			return strHash;
		}
		/// <summary>
		/// Delete files from local storage running the app
		/// </summary>
		/// <param name="aFilename">Filename</param>
		public static void DeleteUserFiles(string aFilename = "")
		{
			string userFolder = GetUserFolder_Path();

			// An empty name means delete all: every file whose path ends with the case-sensitive
			// suffix ".txt" is removed, and other files stay. Unlike the save and read helpers,
			// the folder is not checked first, so Directory.GetFiles throws
			// DirectoryNotFoundException if it does not exist.
			if (aFilename == "")
			{
				foreach (string filePath in Directory.GetFiles(userFolder).Where(d => d.EndsWith(".txt")))
				{
					File.Delete(filePath);
				}

			}
			else if (File.Exists(Path.Combine(userFolder, aFilename)))
			{
				// A named file that does not exist is ignored without error.
				File.Delete(Path.Combine(userFolder, aFilename));
			}
		}

        /// <summary>
        /// 帳票ファイルをすべて削除する。
        /// </summary>
        /// <param name="aFilename"></param>
        /// <param name="aExtension"></param>
        public static void DeleteDocumentFiles(string aFilename = "", string aExtension ="*.*")
        {
            string userFolder = GetDocumentFolder_Path();

            if (aFilename == "")
            {
                // aExtension is a plain suffix, not a search pattern. The default "*.*" is a
                // sentinel meaning every file. ".pdf" deletes "a.pdf" but keeps "a.txt", while
                // "*.pdf" would match only names literally ending in "*.pdf".
                foreach (string filePath in Directory.GetFiles(userFolder).Where(d => aExtension == DOCMENTS_ALLFILES || d.EndsWith(aExtension)))
                {
                    File.Delete(filePath);
                }
            }
            else if (File.Exists(Path.Combine(userFolder, aFilename)))
            {
                File.Delete(Path.Combine(userFolder, aFilename));
            }
        }

        /// <summary>
        /// Save the file in the local storage to section of the running the app
        /// </summary>
        /// <param name="aFilename">Filename</param>
        /// <param name="aContent">Content</param>
        public static void SaveDocumentFiles(string aFilename, string aContent)
        {
            string userFolder = GetDocumentFolder_Path();

            if (!Directory.Exists(userFolder))
            {
                Directory.CreateDirectory(userFolder);
            }

            if (File.Exists(Path.Combine(userFolder, aFilename)))
            {
                File.Delete(Path.Combine(userFolder, aFilename));
            }

            using (StreamWriter outputFile = new StreamWriter(Path.Combine(userFolder, aFilename)))
            {
                // Same format as SaveOrCreateUserFiles: content plus a trailing newline that
                // ReadDocumentFiles strips.
                outputFile.WriteLine(aContent);
            }
        }

		/// <summary>
		/// Read files from local storage running the app
		/// </summary>
		/// <param name="aFilename">Filename</param>
		/// <returns>Content when the file exist, Empty string when does not exist</returns>
		public static string ReadDocumentFiles(string aFilename)
        {
            string userFolder = GetDocumentFolder_Path();

            if (!Directory.Exists(userFolder))
            {
                return String.Empty;
            }

            string strHash;

            if (File.Exists(Path.Combine(userFolder, aFilename)))
            {

                using (StreamReader outputFile = new StreamReader(Path.Combine(userFolder, aFilename)))
                {
                    strHash = outputFile.ReadToEnd();
					// Same newline stripping as ReadUserFiles, so multi-line report text comes
					// back joined on one line.
					strHash = strHash.Replace(Environment.NewLine, "");
                }
            }
            else
            {
                return String.Empty;
            }

            return strHash;
        }

        /// <summary>
        /// Save encripted file in the local storage to section of the running the app
        /// </summary>
        /// <param name="aFilename">Filename</param>
        /// <param name="aBody">Content</param>
        public static void SaveEncriptUserFiles(string aFilename, string aBody)
        {
            string userFolder = GetUserFolder_Path();

            if (!Directory.Exists(userFolder))
            {
                Directory.CreateDirectory(userFolder);
            }

            // Order matters: the ICrypto result becomes ASCII bytes and then Base64, and
            // ReadDecryptUserFiles must undo Base64 first, then ASCII, then decrypt. ASCII
            // encoding turns other characters into '?', so the round trip holds only when the
            // cipher text is ASCII.
            string crypto = DependencyService.Get<ICrypto>().EncryptString(aBody);

			string bs64 = Convert.ToBase64String(Encoding.ASCII.GetBytes(crypto));

			ConsoleLog.WriteLine("Encryped OK \n crypto:" + crypto +  "\n base64:" + bs64);

            // This StreamWriter constructor overwrites an existing file. Write adds no newline, so
            // the file holds only the Base64 text.
            using (StreamWriter outputFile = new StreamWriter(Path.Combine(userFolder, aFilename)))
            {
                outputFile.Write(bs64);
            }
        }
        /// <summary>
        /// Reverses SaveEncriptUserFiles by reading the whole file, decoding Base64 to the ASCII
        /// cipher text and passing it to ICrypto.DecryptString. Returns String.Empty when the
        /// folder or file is missing. Content that is not valid Base64 makes
        /// Convert.FromBase64String throw FormatException.
        /// </summary>
        public static string ReadDecryptUserFiles(string aFilename)
        {
            string userFolder = GetUserFolder_Path();

            if (!Directory.Exists(userFolder))
            {
                return String.Empty;
            }

			string strHash;
            string decrypto;
			
			if (File.Exists(Path.Combine(userFolder, aFilename)))
            {

                using (StreamReader outputFile = new StreamReader(Path.Combine(userFolder, aFilename)))
                {
                    // Newlines are not stripped here, unlike in the plain readers; the encrypted
                    // writer stores none.
                    strHash = outputFile.ReadToEnd();
	
					byte[] encbase64 = Convert.FromBase64String(strHash);
					string enc = Encoding.ASCII.GetString(encbase64);

					decrypto = DependencyService.Get<ICrypto>().DecryptString(enc);

					ConsoleLog.WriteLine("Decrypt OK \nReadText:" + strHash + "\n crypto:" + enc);
                }
            }
            else
            {
                return String.Empty;
            }

            return decrypto;
        }
        public static string GetApplicationFolder_Path()
        {
            return DependencyService.Get<IUserFiles>().GetApplicationFolder_Path();
        }
        /// <summary>
        /// Reads and sets the initial-start flag through IUserFiles. SetInitialStartInfo takes no
        /// value, and this class offers no way to clear the flag.
        /// </summary>
        public static Boolean GetInitialStartInfo()
        {
            return DependencyService.Get<IUserFiles>().GetInitialState();
        }
        public static void SetInitialStartInfo()
        {
            DependencyService.Get<IUserFiles>().SetInitialState();
        }
        /// <summary>
        /// Each SetPreferenceData overload forwards to the IUserFiles overload for the same value
        /// type. The GetPreferenceData overload whose out parameter has that type reads the value
        /// back.
        /// </summary>
        public static void SetPreferenceData(string key, string value)
        {
            DependencyService.Get<IUserFiles>().SetPreferenceData(key, value);
        }
        public static void SetPreferenceData(string key, int value)
        {
            DependencyService.Get<IUserFiles>().SetPreferenceData(key, value);
        }
        public static void SetPreferenceData(string key, float value)
        {
            DependencyService.Get<IUserFiles>().SetPreferenceData(key, value);
        }

        public static void SetPreferenceData(string key, Boolean value)
        {
            DependencyService.Get<IUserFiles>().SetPreferenceData(key, value);
        }

        public static void GetPreferenceData(string key, out string value)
        {
            DependencyService.Get<IUserFiles>().GetPreferenceData(key, out value);
        }

        public static void GetPreferenceData(string key, out int value)
        {
            DependencyService.Get<IUserFiles>().GetPreferenceData(key, out value);
        }

        public static void GetPreferenceData(string key, out float value)
        {
            DependencyService.Get<IUserFiles>().GetPreferenceData(key, out value);
        }

        public static void GetPreferenceData(string key, out Boolean value)
        {
            DependencyService.Get<IUserFiles>().GetPreferenceData(key, out value);
        }
        /// <summary>
        /// Both members pass the hashed user number through unchanged as the key and the date as a
        /// string, leaving the storage format to the platform implementation.
        /// </summary>
        public static string GetLastConfirmDateShogaishaGuidance(string hashedUserNumber) => DependencyService.Get<IUserFiles>().GetLastConfirmDateShogaishaGuidance(hashedUserNumber);
        public static void SetLastConfirmDateShogaishaGuidance(string hashedUserNumber, string svDate) => DependencyService.Get<IUserFiles>().SetLastConfirmDateShogaishaGuidance(hashedUserNumber, svDate);
    }

}
