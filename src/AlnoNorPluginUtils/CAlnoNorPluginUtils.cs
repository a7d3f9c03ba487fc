using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

namespace AlnoNorPluginUtils
{
	/// <summary>
	/// Finds the converter program through the registry and hands it the exported files and the
	/// Register and About requests.
	/// </summary>
	public class CAlnoNorPluginUtils
	{
		static CAlnoNorPluginUtils mInstance = new CAlnoNorPluginUtils();

		string mKeyName;
		string mValueName;

		public static CAlnoNorPluginUtils getInstance()
		{
			return mInstance;
		}

		/// <summary>
		/// The converter keeps its program path in valueName under HKEY_CURRENT_USER\keyName.
		/// </summary>
		public void SetRegistryKeyLocation(string keyName, string valueName)
		{
			mKeyName = keyName;
			mValueName = valueName;
		}

		/// <summary>
		/// A file name, without the folder, that is not yet taken in the temp folder.
		/// </summary>
		public string GetValidTempFileName(string baseName, string fileExt)
		{
			string sExt = (fileExt == "") ? "" : "." + fileExt;
			for (int i = 0; ; i++)
			{
				string sName = baseName + i + sExt;
				if (!File.Exists(Path.Combine(Path.GetTempPath(), sName)))
					return sName;
			}
		}

		public void CallExportFile(string fileName)
		{
			CallConverter("\"" + fileName + "\"");
		}

		public void CallRegister()
		{
			CallConverter("/register");
		}

		public void CallAbout()
		{
			CallConverter("/about");
		}

		void CallConverter(string sArguments)
		{
			string sExeFile = null;
			using (RegistryKey pKey = Registry.CurrentUser.OpenSubKey(mKeyName))
			{
				if (pKey != null)
					sExeFile = pKey.GetValue(mValueName) as string;
			}

			if (sExeFile == null || !File.Exists(sExeFile))
			{
				MessageBox.Show("The AlnoNor FBX converter is not installed. Please install it and try again.");
				return;
			}
			Process.Start(new ProcessStartInfo(sExeFile, sArguments) { UseShellExecute = false });
		}
	}
}
