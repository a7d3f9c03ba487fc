// The host's part, done with the SolidWorks stand-in: registers the add-in, loads it as SolidWorks
// does at start-up, runs the commands named, then unloads and unregisters it.
// Host.exe [-template:PATH] [document] [menu name ...]
using System;
using System.Collections.Generic;

using Microsoft.Win32;

using ObnoRo;
using SolidWorks.Interop.swconst;
using SolidWorksStandIn;

namespace Host
{
	class CProgram
	{
		static void Main(string[] args)
		{
			SwAddin.RegisterFunction(typeof(SwAddin));

			CSldWorks pSwApp = new CSldWorks();
			SwAddin pAddin = null;
			string sStartupKey = @"Software\SolidWorks\AddInsStartup\{" + typeof(SwAddin).GUID + "}";
			if (Equals(Registry.CurrentUser.OpenSubKey(sStartupKey)?.GetValue(null), 1))
			{
				pAddin = new SwAddin();
				CSldWorks.Call("ConnectToSW", () => pAddin.ConnectToSW(CComObject.Wrap(pSwApp), 1));
			}

			List<string> pArgs = new List<string>(args);
			if (pArgs.Count > 0 && pArgs[0].StartsWith("-template:"))
			{
				pSwApp.SetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplatePart, pArgs[0].Substring(10));
				pArgs.RemoveAt(0);
			}
			if (pArgs.Count > 0 && System.IO.File.Exists(pArgs[0]))
			{
				pSwApp.OpenDoc(pArgs[0]);
				pArgs.RemoveAt(0);
			}
			foreach (string sMenuName in pArgs)
				pSwApp.RunCommand(sMenuName);

			if (pAddin != null)
				CSldWorks.Call("DisconnectFromSW", () => pAddin.DisconnectFromSW());
			SwAddin.UnregisterFunction(typeof(SwAddin));
		}
	}
}
