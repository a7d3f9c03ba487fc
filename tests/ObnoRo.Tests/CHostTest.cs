using System;
using System.IO;
using System.Linq;
using System.Threading;

using Microsoft.Win32;
using Xunit;

using SolidWorks.Interop.swconst;
using SolidWorksStandIn;

// The tests share the registry, the temp folder and static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObnoRo.Tests
{
	/// <summary>
	/// What the example does: the converter stand-in installed, and the add-in loaded into the
	/// SolidWorks stand-in with a part template set.
	/// </summary>
	public class CHostTest : IDisposable
	{
		const string sConverterKey = @"Software\AlnoNor\AlnoNor FBX From SolidWorks 2017";
		protected static readonly string sTemp = Path.GetTempPath();
		protected CSldWorks mSwApp = new CSldWorks();
		protected SwAddin mAddin = new SwAddin();
		object mOldExeFile;

		public CHostTest()
		{
			RemoveTempFiles();
			using (RegistryKey pKey = Registry.CurrentUser.CreateSubKey(sConverterKey))
			{
				mOldExeFile = pKey.GetValue("ExeFileName");
				pKey.SetValue("ExeFileName", Sample("AlnoNorConverter.exe"));
			}
			mAddin.ConnectToSW(CComObject.Wrap(mSwApp), 1);
			mSwApp.SetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplatePart, "part.prtdot");
		}

		public void Dispose()
		{
			Disconnect();
			RemoveTempFiles();
			if (mOldExeFile == null)
				Registry.CurrentUser.DeleteSubKeyTree(sConverterKey);
			else
				Registry.CurrentUser.CreateSubKey(sConverterKey).SetValue("ExeFileName", mOldExeFile);
		}

		static void RemoveTempFiles()
		{
			foreach (string sPattern in new string[] { "AlnoNorSldWrks*", "ALNONOR_TEMP_JSON*", "AlnoNorConverter.log" })
				foreach (string sFile in Directory.GetFiles(sTemp, sPattern))
					File.Delete(sFile);
		}

		protected static string Sample(string sName)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sName);
		}

		protected CCommandManager CmdMgr
		{
			get { return mSwApp.GetCommandManager(1); }
		}

		protected Exception Disconnect()
		{
			return CSldWorks.Call("DisconnectFromSW", () => mAddin.DisconnectFromSW());
		}

		/// <summary>
		/// The converter runs on its own: the first line of its log that starts so.
		/// </summary>
		protected static string WaitForLog(string sStart)
		{
			string sLog = Path.Combine(sTemp, "AlnoNorConverter.log");
			for (int i = 0; i < 300; i++)
			{
				string sLine = File.Exists(sLog) ? File.ReadAllLines(sLog).FirstOrDefault(s => s.StartsWith(sStart)) : null;
				if (sLine != null)
					return sLine;
				Thread.Sleep(100);
			}
			throw new TimeoutException("The converter logged no line starting with " + sStart);
		}
	}
}
