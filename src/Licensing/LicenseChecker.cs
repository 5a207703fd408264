/*
 * Checks a machine-bound license kept as an encrypted file under the common application data
 * folder. CheckLicense makes sure the file exists, copying a default from the startup folder if
 * needed. It decrypts the file with TripleDES and derives an expected key from a stored field and
 * a volume serial number. It then compares that key with another field that has been decrypted
 * several times over. A match starts or resumes the main form; otherwise ShowLicenseDialog rereads
 * the same file and shows the purchase form. Most failures are rethrown as a new Exception built
 * from StringTable messages, and the original exception is dropped.
 */
#pragma warning disable

using System;
using System.Windows.Forms;


using System.IO;

using System.Text;

using System.Media;

using System.Data.OleDb;
using System.Data;

using System.Resources;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Web;

namespace Licensing
{
    class LicenseChecker
    {
		/// <summary>
		/// Win32 volume query; of its outputs only the serial number feeds the key below, the
		/// string buffers just satisfy the signature.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation")]
    	static extern long GetVolumeInformation(string rootPathName, StringBuilder volumeNameBuffer, uint volumeNameSize, ref uint volumeSerialNumber, ref uint maximumComponentLength, ref uint fileSystemFlags, StringBuilder fileSystemNameBuffer, uint fileSystemNameSize);
		public static string LicenseText = "";
		public static string LicenseKey = "";
		public static bool IsLicensed = false;
		/// <summary>
		/// When the check matches and no main form exists yet, this call blocks inside
		/// Application.Run until that form closes.
		/// </summary>
		public static void CheckLicense()
		{
			try
			{

				StreamReader file;
				string content = "";
				// The path used for the default copy drops the first character of the translated
				// name, while both readers use the full name.
				string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Localizer.Translate(StringTable.GetString(1)).Substring(1);
				string files_system = null;
				try
				{
					files_system = System.IO.File.ReadAllText(path);
				}
				catch (Exception)
				{
				}
				// A failed read leaves files_system null and triggers the copy; File.Copy does not
				// overwrite, so an existing but unreadable file makes it throw into the outer
				// handler.
				if (files_system == null)
				{
					System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + StringTable.GetString(32), path);
				}
				
				try
				{
					file = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Localizer.Translate(StringTable.GetString(1)));
					using (file)
					{
					content = file.ReadToEnd();
					}
				}
				catch (Exception)
				{
					throw new Exception(Localizer.Translate(StringTable.GetString(49)) + StringTable.GetString(74));
				}
				

				string strRootFolderPath = Localizer.Translate(StringTable.GetString(99));

				uint lpdwVolumeFlags = 0;
				uint lpMaxComponentLength = 0;
				StringBuilder sbFileSysName = new StringBuilder(256);
				uint lpdwSerialNumber = 0;
				StringBuilder sbVolName = new StringBuilder(256);
				// API call, Get volume information...
				long APICall = 0;

				try
				{
					APICall = GetVolumeInformation(strRootFolderPath, sbVolName, (uint)sbVolName.Capacity, ref lpdwSerialNumber, ref lpMaxComponentLength, ref lpdwVolumeFlags, sbFileSysName, (uint)sbFileSysName.Capacity);
				}
				catch
				{
					throw new Exception(Localizer.Translate(StringTable.GetString(49)) + StringTable.GetString(134));
				}

				// The file is base64 text, decrypted with TripleDES in CBC mode with zero padding,
				// so the plaintext can end in NUL bytes.
				try
				{
					// Read system file
					byte[] encryptedBytes = Convert.FromBase64String(content); //Convert base64 to byte array
					content = System.Text.Encoding.ASCII.GetString(encryptedBytes);  //Put back ASCII

					byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(157)));
					byte[] ivBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(186)));
					byte[] inputBytes = encryptedBytes;
					byte[] outputBytes = new byte[] { };
					TripleDES tripleDes = TripleDES.Create();
					tripleDes.IV = ivBytes;
					tripleDes.Key = keyBytes;
					tripleDes.Mode = CipherMode.CBC;
					tripleDes.Padding = PaddingMode.Zeros;
					ICryptoTransform transform = tripleDes.CreateDecryptor();
					outputBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
					content = System.Text.Encoding.ASCII.GetString(outputBytes);
				}
				catch (Exception ex)
				{
					// Decoding Error
					throw new Exception(Localizer.Translate(StringTable.GetString(49)) + StringTable.GetString(231));
				}
				// Success reading system file
				string[] parts = content.Split(new string[] { Localizer.Translate(StringTable.GetString(254)) }, StringSplitOptions.None);
				string fileKey = "";
				string ext_vol_key = parts[0];
				// This is set before the license is verified, so frmAbout.LDT holds the stored
				// value even when the check fails.
				BatchHTMLValidator.frmAbout.LDT = ext_vol_key;
				fileKey = parts[1];
				string storedCheck = parts[4];
				string out_vol_id = Convert.ToString(lpdwSerialNumber);
				int seedLow = -230;
				int seedHigh = 42;
				// Layout: separator, stored field, volume serial in decimal, a fixed StringTable
				// part, separator, with the separator also between each pair.
				string volumeKey = Localizer.Translate(StringTable.GetString(293)) + ext_vol_key + Localizer.Translate(StringTable.GetString(293)) + out_vol_id + Localizer.Translate(StringTable.GetString(293)) + Localizer.Translate(StringTable.GetString(318)) + Localizer.Translate(StringTable.GetString(293));
				string volumeKeyEncrypted = "";
				try
				{
					byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(349)));
					byte[] ivBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(386)));
					byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(volumeKey);
					byte[] outputBytes = new byte[] { };
					TripleDES tripleDes = TripleDES.Create();
					tripleDes.IV = ivBytes;
					tripleDes.Key = keyBytes;
					tripleDes.Mode = CipherMode.CBC;
					tripleDes.Padding = PaddingMode.Zeros;
					ICryptoTransform transform = tripleDes.CreateEncryptor();
					outputBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
					// The expected key is encrypted with a second key and IV pair, then base64
					// encoded.
					volumeKeyEncrypted = Convert.ToBase64String(outputBytes);
				}
				catch (Exception ex)
				{
					throw new Exception(Localizer.Translate(StringTable.GetString(419)));
				}
				// seedLow + seedHigh is -188; negated and halved gives 94, plus 6 gives 100 slots.
				// The upper bound is therefore 99, so the match test needs a score of 100.
				string[] licenseSlots = new string[-(seedLow + seedHigh) / 2 + 6];
				// Characters come from indices 3 and 12 and from 3rd and 12th from the end; a
				// string shorter than 13 characters makes Substring throw.
				int firstChar = char.Parse(volumeKeyEncrypted.Substring(3, 1));
				int secondChar = char.Parse(volumeKeyEncrypted.Substring(12, 1));
				int thirdChar = char.Parse(volumeKeyEncrypted.Substring(volumeKeyEncrypted.Length - 3, 1));
				int fourthChar = char.Parse(volumeKeyEncrypted.Substring(volumeKeyEncrypted.Length - 12, 1));
				// % binds tighter than ^, so this is third ^ (first % 5), and the result always
				// lies in 3..14. Example with codes first 65, third 66, fourth 67: 66 ^ 0 = 66, 66
				// % 24 = 18, 67 % 12 = 7, 25 % 12 = 1, plus 3 gives 4 rounds.
				int rounds = ((thirdChar ^ firstChar % 5) % 24 + fourthChar % 12) % 12 + 3;
				byte[] decryptedBytes = new byte[] { };
				// Each pass base64-decodes fileKey, decrypts it with a third key and IV pair,
				// trims NULs and feeds the text back in. The stored field must therefore be nested
				// once per round, and any bad input sends control to the license dialog.
				while (true)
				{
					try
					{
						byte[] file_key_decrypted_temp;
						file_key_decrypted_temp = null;
						file_key_decrypted_temp = Convert.FromBase64String(fileKey);
						byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(458)));
						byte[] ivBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(497)));
						TripleDES tripleDes = TripleDES.Create();
						tripleDes.IV = ivBytes;
						tripleDes.Key = keyBytes;
						tripleDes.Mode = CipherMode.CBC;
						tripleDes.Padding = PaddingMode.Zeros;
						ICryptoTransform transform = tripleDes.CreateDecryptor();
						decryptedBytes = transform.TransformFinalBlock(file_key_decrypted_temp, 0, file_key_decrypted_temp.Length);
						fileKey = System.Text.Encoding.ASCII.GetString(decryptedBytes).Trim(new char[] { '\0' });
						decryptedBytes = System.Text.Encoding.ASCII.GetBytes(fileKey);
					}
					catch (Exception ex)
					{
						// Decoding Error
						ShowLicenseDialog();
						return;
					}
					// Math.Min gives 1 and Math.Sin(0) is 0, so rounds counts down by one and the
					// loop stops at zero; with 4 rounds the body runs four times.
					rounds -= Math.Min(115600, 1);
					if (rounds <= (int)Math.Sin(0))
					{
						break;
					}
				}
				var levenshtein = new BatchHTMLValidator.Levenshtein();
				// With the upper bound at 99, score - 1 == 99 only when iLD returns 0 for the
				// expected key plus suffix 530 against the unwrapped field.
				int score = 100 - levenshtein.iLD(volumeKeyEncrypted + Localizer.Translate(StringTable.GetString(530)), fileKey);

				if (score - 1 == licenseSlots.GetUpperBound(0))
				{
					//Checked
					if (BatchHTMLValidator.frmMain.Instance == null)
					{
						BatchHTMLValidator.frmMain mainForm = new BatchHTMLValidator.frmMain();
						// With score 100, 200 - 350 + 50 is -100, negated and multiplied by 10
						// this gives a 1000 ms interval.
						mainForm.timer1.Interval = -((score << 1) - 350 + 50) * 10;
				    	mainForm.timer1.Enabled = true;
						Application.Run(mainForm);
					}
					else
					{
						// Main form's handle is created, dont create a new form
						BatchHTMLValidator.frmMain.Instance.timer1.Interval = 1;
				    	BatchHTMLValidator.frmMain.Instance.timer1.Enabled = true;
					}
					
				}
				else
				{
					if (BatchHTMLValidator.frmMain.Instance == null)
					{
						// No main form and no match: the dialog decides whether the main form
						// starts.
						ShowLicenseDialog();
						return;
					}
					else
					{
						// Main form's handle is created, dont create a new form
						BatchHTMLValidator.frmMain.Instance.timer1.Interval = 1;
				    	BatchHTMLValidator.frmMain.Instance.timer1.Enabled = true;
					}
				}
			}
			catch (Exception e)
			{
				// Everything above is rewrapped, including exceptions raised by ShowLicenseDialog
				// and by the main form's Application.Run.
				throw new Exception(Localizer.Translate(StringTable.GetString(575)) + StringTable.GetString(590));
			}
		}

		/// <summary>
		/// Uses the same file and the same first-stage key and IV as CheckLicense, and chooses the
		/// purchase-form mode from the fifth field.
		/// </summary>
		public static void ShowLicenseDialog()
		{
			try
			{
				int drc = -400;
				string sz_drc = StringTable.GetString(615);
				int lenDRC = sz_drc.Length * 100;
				// slotCount is 800 - 100 × (length of entry 615) - 101; a 3-character entry gives
				// 399. A length of 7 or more makes it negative, so the array allocation throws
				// into the outer handler.
				int slotCount = -drc * 2 - lenDRC - 101;
				string[] licenseSlots;
				
				StreamReader file;
				string content = "";
				try
				{
					file = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Localizer.Translate(StringTable.GetString(1)));
					using (file)
					{
						content = file.ReadToEnd();
					}
				}
				catch (Exception)
				{
					throw new Exception(Localizer.Translate(StringTable.GetString(575)) + StringTable.GetString(74));
				}
				
				try
				{
					// Read system file
					byte[] encryptedBytes = Convert.FromBase64String(content); //Convert base64 to byte array
					content = System.Text.Encoding.ASCII.GetString(encryptedBytes);  //Put back ASCII
					byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(157)));
					byte[] ivBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(186)));
					byte[] inputBytes = encryptedBytes;
					byte[] outputBytes = new byte[] { };
					TripleDES tripleDes = TripleDES.Create();
					tripleDes.IV = ivBytes;
					tripleDes.Key = keyBytes;
					tripleDes.Mode = CipherMode.CBC;
					tripleDes.Padding = PaddingMode.Zeros;
					ICryptoTransform transform = tripleDes.CreateDecryptor();
					outputBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
					content = System.Text.Encoding.ASCII.GetString(outputBytes);
				}
				catch (Exception)
				{
					// Decoding Error
					throw new Exception(Localizer.Translate(StringTable.GetString(575)) + StringTable.GetString(231));
				}
				licenseSlots = new string[slotCount];
				// Success reading system file
				string[] parts = content.Split(new string[] { Localizer.Translate(StringTable.GetString(254)) }, StringSplitOptions.None);
				string out_vol_id = parts[2];
				string expiryText = parts[3];
				string file_key_decrypted = parts[4];
				var levenshtein = new BatchHTMLValidator.Levenshtein();
				int score = 100 - levenshtein.iLD(file_key_decrypted, Localizer.Translate(StringTable.GetString(628)));
				// The upper bound is slotCount - 1, so this branch runs when iLD returns 100 -
				// slotCount.
				if (score - 1 == licenseSlots.GetUpperBound(0))
				{
					// Show Term ends message
					BatchHTMLValidator.frmPurchase purchaseForm = new BatchHTMLValidator.frmPurchase
						(BatchHTMLValidator.DisplayMessageType1.License_Expired, out_vol_id, expiryText);
					// The dialog result is ignored and no main form is started, so CheckLicense
					// returns right after this.
					DialogResult Dialog_res = purchaseForm.ShowDialog();
				}
				else
				{
					BatchHTMLValidator.frmPurchase purchaseForm =
						new BatchHTMLValidator.frmPurchase(BatchHTMLValidator.DisplayMessageType1.License_N_Days_Remaining, out_vol_id, expiryText);
					// If the purchase form disposed itself while being built, the process exits at
					// once with code 0.
					if (!purchaseForm.IsDisposed)
					{
						DialogResult Dialog_res = purchaseForm.ShowDialog();
						// After the dialog closes a message loop starts on a new or the existing
						// main form; an existing form that is already disposed is skipped.
						if (BatchHTMLValidator.frmMain.Instance == null)
						{
							Application.Run(new BatchHTMLValidator.frmMain());
						}
						else
						{
							if (!BatchHTMLValidator.frmMain.Instance.IsDisposed)
							{
								Application.Run(BatchHTMLValidator.frmMain.Instance);
							}
						}
					}
					else
					{
						Environment.Exit(0);
					}
				}
			}
			catch
			{
				// Covers a missing file, failed decryption, too few fields and a negative slot
				// count alike, with message 575 + 669.
				throw new Exception(Localizer.Translate(StringTable.GetString(575)) + StringTable.GetString(669));
			}
		}

		/// <summary>
		/// Builds four fixed StringTable fields, each opened and closed by the separator, so a
		/// non-empty separator splits them to indices 1..4 with empty ends. The text is encrypted
		/// with the readers' first-stage key and IV and written as base64. StreamWriter replaces
		/// any existing file, and write errors propagate unwrapped.
		/// </summary>
		public static void SaveLicense()
		{
			string key = Localizer.Translate(StringTable.GetString(254)) + StringTable.GetString(694) + Localizer.Translate(StringTable.GetString(254)) + StringTable.GetString(715) + Localizer.Translate(StringTable.GetString(254)) + StringTable.GetString(740) + Localizer.Translate(StringTable.GetString(254)) + StringTable.GetString(759) + Localizer.Translate(StringTable.GetString(254));
			try
			{
				byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(157)));
				byte[] ivBytes = System.Text.Encoding.ASCII.GetBytes(Localizer.Translate(StringTable.GetString(186)));
				byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(key);
				byte[] outputBytes = new byte[] { };
				TripleDES tripleDes = TripleDES.Create();
				tripleDes.IV = ivBytes;
				tripleDes.Key = keyBytes;
				tripleDes.Mode = CipherMode.CBC;
				tripleDes.Padding = PaddingMode.Zeros;
				ICryptoTransform transform = tripleDes.CreateEncryptor();
				outputBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
				key = Convert.ToBase64String(outputBytes);
			}
			catch (Exception ex)
			{
				throw new Exception(Localizer.Translate(StringTable.GetString(788)) + StringTable.GetString(803));
			}
			// Save Key on location
			StreamWriter str_wr = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) 
			+ Localizer.Translate(StringTable.GetString(1)));
			using (str_wr)
			{
				str_wr.Write(key);
			}
		}
		
		/// <summary>
		/// Reads fixed-width yyyyMMddHHmmss text; it needs at least 14 digits, ignores anything
		/// after them and throws on short, non-numeric or out-of-range input.
		/// </summary>
		public static DateTime ParseDate(string value)
    	{
        	return new DateTime(int.Parse(value.Substring(0, 4)), int.Parse(value.Substring(4, 2)), int.Parse(value.Substring(6, 2)), int.Parse(value.Substring(8, 2)), int.Parse(value.Substring(10, 2)), int.Parse(value.Substring(12, 2)));
    	}

    }
}
