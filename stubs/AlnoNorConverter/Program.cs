// Plain stand-in for AlnoNor's FBX converter program and its licence server, which are not on this
// machine: it converts nothing, registers nothing, and prints and logs what it was handed to
// AlnoNorConverter.log in the temp folder.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

using Microsoft.Win32;

namespace AlnoNorConverter
{
	class CProgram
	{
		static int Main(string[] args)
		{
			string sArgument = (args.Length > 0) ? args[0] : "";
			string sExeFile = Assembly.GetExecutingAssembly().Location;
			int nResult = 0;
			string sLine;

			if (sArgument == "/install")
			{
				using (RegistryKey pKey = Registry.CurrentUser.CreateSubKey(@"Software\AlnoNor\AlnoNor FBX From SolidWorks 2017"))
					pKey.SetValue("ExeFileName", sExeFile);
				sLine = "installed: " + sExeFile;
			}
			else if (sArgument == "/register")
			{
				sLine = "register: refused, the licence server accepts no registration";
				nResult = 1;
			}
			else if (sArgument == "/about")
			{
				sLine = "about: AlnoNor FBX Converter stand-in " + Assembly.GetExecutingAssembly().GetName().Version;
			}
			else if (File.Exists(sArgument))
			{
				sLine = "export: " + sArgument + " " + new FileInfo(sArgument).Length + " bytes";
			}
			else
			{
				sLine = "export: " + sArgument + " missing";
				nResult = 1;
			}

			Console.WriteLine(sLine);
			// Converters started together take turns at the log.
			using (FileStream pLog = new FileStream(Path.Combine(Path.GetTempPath(), "AlnoNorConverter.log"), FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
			{
				for (bool bLocked = false; !bLocked; )
				{
					try
					{
						pLog.Lock(0, long.MaxValue);
						bLocked = true;
					}
					catch (IOException)
					{
						Thread.Sleep(10);
					}
				}
				byte[] pBytes = Encoding.UTF8.GetBytes(sLine + Environment.NewLine);
				pLog.Seek(0, SeekOrigin.End);
				pLog.Write(pBytes, 0, pBytes.Length);
			}
			return nResult;
		}
	}
}
