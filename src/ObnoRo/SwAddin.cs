/*
 * Registers a COM add-in with SolidWorks, builds its toolbar, menu and command tabs, and routes
 * four button callbacks to export, register and about actions. At COM registration,
 * RegisterFunction writes two registry keys from the SwAddin attribute; the host then creates the
 * object and calls ConnectToSW, which stores the application and cookie, shares the application
 * with the JSON exporter, and calls AddCommandMgr. The host calls callbacks by the method-name
 * strings given to AddCommandItem2. DisconnectFromSW removes the command group and releases the
 * COM references, so the callbacks only work between connect and disconnect.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Win32;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;
using SolidWorksTools;
using SolidWorksTools.File;
using System.Reflection;

using System.Text;
using System.IO;

namespace ObnoRo
{

	[Guid("E92FF07E-4036-4C81-A541-F1B329375D36"), ComVisible(true)]
	[SwAddin(
		Description = "AlnoNor Solidworks FBX Exporter",
		Title = "ObnoRo",
		LoadAtStartup = true
		)]
	public class SwAddin : ISwAddin
	{
		#region Local Variables
		/// <summary>
		/// Set in ConnectToSW and nulled in DisconnectFromSW; the callbacks dereference it without
		/// a check.
		/// </summary>
		ISldWorks iSwApp = null;
		ICommandManager iCmdMgr = null;
		/// <summary>
		/// Cookie the host passes to ConnectToSW; SetAddinCallbackInfo needs it to tie callbacks to
		/// this add-in.
		/// </summary>
		int addinID = 0;

		/// <summary>
		/// Created lazily in AddCommandMgr and disposed in RemoveCommandMgr; it turns embedded
		/// bitmap resources into files for the icon properties.
		/// </summary>
		BitmapHandler iBmp;

		/// <summary>
		/// The same group ID must be used in CreateCommandGroup2, GetGroupDataFromRegistry and
		/// RemoveCommandGroup, or the host treats them as different groups.
		/// </summary>
		public const int mainCmdGroupID = 4;

		/// <summary>
		/// User IDs of the four commands; AddCommandMgr compares them with the IDs stored by the
		/// host, and get_CommandID maps them to host command IDs.
		/// </summary>
		public const int mainItemID1 = 0;
		public const int mainItemID2 = 1;
		public const int mainItemID3 = 2;
		public const int mainItemID4 = 3;
		#endregion

		#region Properties
		public ISldWorks SwApp
		{
			get { return iSwApp; }
		}

		public ICommandManager CmdMgr
		{
			get { return iCmdMgr; }
		}
		#endregion

		#region SolidWorks Registration

		/// <summary>
		/// Reads the attribute from SwAddin itself rather than from t; if it is absent, SWattr
		/// stays null and the first SWattr access throws, which the NullReferenceException handler
		/// reports.
		/// </summary>
		[ComRegisterFunction]
		public static void RegisterFunction(Type t)
		{
			#region Get Custom Attribute: SwAddinAttribute
			SwAddinAttribute SWattr = null;
			Type type = typeof(SwAddin);

			foreach (System.Attribute attr in type.GetCustomAttributes(false))
			{
				if (attr is SwAddinAttribute)
				{
					SWattr = attr as SwAddinAttribute;
					break;
				}
			}

			#endregion

			try
			{

				Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey hkcu = Microsoft.Win32.Registry.CurrentUser;

				string keyname = "SOFTWARE\\SolidWorks\\Addins\\{" + t.GUID.ToString() + "}";
				// Key name is the class GUID in braces. A failure here, such as no write access to
				// the machine hive, goes to the generic catch and only shows a message.
				Microsoft.Win32.RegistryKey addinkey = hklm.CreateSubKey(keyname);
				addinkey.SetValue(null, 0);

				addinkey.SetValue("Description", SWattr.Description);
				addinkey.SetValue("Title", SWattr.Title);

				keyname = "Software\\SolidWorks\\AddInsStartup\\{" + t.GUID.ToString() + "}";
				addinkey = hkcu.CreateSubKey(keyname);
				// Convert.ToInt32 maps LoadAtStartup true to 1 and false to 0, stored as a DWord;
				// with the attribute above the value is 1.
				addinkey.SetValue(null, Convert.ToInt32(SWattr.LoadAtStartup), Microsoft.Win32.RegistryValueKind.DWord);
			}
			catch (System.NullReferenceException nl)
			{
				Console.WriteLine("There was a problem registering this dll: SWattr is null. \n\"" + nl.Message + "\"");
				System.Windows.Forms.MessageBox.Show("There was a problem registering this dll: SWattr is null.\n\"" + nl.Message + "\"");
			}

			catch (Exception e)
			{
				Console.WriteLine(e.Message);

				System.Windows.Forms.MessageBox.Show("There was a problem registering the function: \n\"" + e.Message + "\"");
			}
		}

		/// <summary>
		/// DeleteSubKey throws when the key does not exist, so if the machine key is already gone,
		/// the user key below is not deleted either.
		/// </summary>
		[ComUnregisterFunction]
		public static void UnregisterFunction(Type t)
		{
			try
			{
				Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey hkcu = Microsoft.Win32.Registry.CurrentUser;

				string keyname = "SOFTWARE\\SolidWorks\\Addins\\{" + t.GUID.ToString() + "}";
				hklm.DeleteSubKey(keyname);

				keyname = "Software\\SolidWorks\\AddInsStartup\\{" + t.GUID.ToString() + "}";
				hkcu.DeleteSubKey(keyname);
			}
			catch (System.NullReferenceException nl)
			{
				Console.WriteLine("There was a problem unregistering this dll: " + nl.Message);
				System.Windows.Forms.MessageBox.Show("There was a problem unregistering this dll: \n\"" + nl.Message + "\"");
			}
			catch (Exception e)
			{
				Console.WriteLine("There was a problem unregistering this dll: " + e.Message);
				System.Windows.Forms.MessageBox.Show("There was a problem unregistering this dll: \n\"" + e.Message + "\"");
			}
		}

		/// <summary>
		/// Runs for every instance the host creates, so the shared utilities know their registry
		/// location before any command runs.
		/// </summary>
		public SwAddin()
		{
			AlnoNorPluginUtils.CAlnoNorPluginUtils.getInstance().SetRegistryKeyLocation(@"Software\AlnoNor\AlnoNor FBX From SolidWorks 2017", "ExeFileName");
		}

		#endregion

		#region ISwAddin Implementation

		public bool ConnectToSW(object ThisSW, int cookie)
		{
			iSwApp = (ISldWorks)ThisSW;
			addinID = cookie;

			// The JSON exporter reads this static field in ExtractAttributes and exportFile, so it
			// must be set before any callback fires.
			JSONExporter.CJSONExporter.mSWApplication = iSwApp;

			//Setup callbacks
			iSwApp.SetAddinCallbackInfo(0, this, addinID);

			// AddCommandMgr dereferences iCmdMgr, so it must be fetched first.
			iCmdMgr = iSwApp.GetCommandManager(cookie);
			AddCommandMgr();


			return true;
		}

		public bool DisconnectFromSW()
		{
			// RemoveCommandMgr still uses iCmdMgr, so it must run before the manager is released.
			RemoveCommandMgr();
			System.Runtime.InteropServices.Marshal.ReleaseComObject(iCmdMgr);
			iCmdMgr = null;
			System.Runtime.InteropServices.Marshal.ReleaseComObject(iSwApp);
			iSwApp = null;

			//The addin _must_ call GC.Collect() here in order to retrieve all managed code pointers 
			GC.Collect();
			// The second collect-and-wait round reclaims objects that became unreachable only
			// after finalizers ran in the first round.
			GC.WaitForPendingFinalizers();

			GC.Collect();
			GC.WaitForPendingFinalizers();

			return true;
		}

		public void AddCommandMgr()
		{
			if (iBmp == null)
				iBmp = new BitmapHandler();

			string title = "AlnoNor FBX Exporter";
			string tooltip = "AlnoNor FBX Exporter";
			int[] docTypes = new int[3];
			docTypes[0] = (int)swDocumentTypes_e.swDocASSEMBLY;
			docTypes[1] = (int)swDocumentTypes_e.swDocDRAWING;
			docTypes[2] = (int)swDocumentTypes_e.swDocPART;

			int cmdGroupErr = 0;
			bool ignorePreviousVersion = false;

			object registryIDs;
			// Returns true with the item IDs the host stored for this group in an earlier session.
			bool getDataResult = iCmdMgr.GetGroupDataFromRegistry(mainCmdGroupID, out registryIDs);

			int[] knownIDs = new int[4] { mainItemID1, mainItemID2, mainItemID3, mainItemID4 };

			// Example: stored {0,1,2} against known {0,1,2,3} differ in count, so
			// ignorePreviousVersion becomes true and CreateCommandGroup2 is told to ignore the
			// earlier version of the group.
			if (getDataResult)
			{
				if (!CompareIDs((int[])registryIDs, knownIDs))
				{
					ignorePreviousVersion = true;
				}
			}

			CommandGroup cmdGroup = iCmdMgr.CreateCommandGroup2(mainCmdGroupID, title, tooltip, "", -1, ignorePreviousVersion, ref cmdGroupErr);

			Assembly thisAssembly;
			thisAssembly = System.Reflection.Assembly.GetAssembly(this.GetType());
			// Resource names must match the embedded bitmaps; the ImageListIndex values 0 to 3
			// below select images from these strips.
			cmdGroup.LargeIconList = iBmp.CreateFileFromResourceBitmap("ObnoRo.ToolbarLarge.bmp", thisAssembly);
			cmdGroup.SmallIconList = iBmp.CreateFileFromResourceBitmap("ObnoRo.ToolbarSmall.bmp", thisAssembly);

			cmdGroup.LargeMainIcon = iBmp.CreateFileFromResourceBitmap("ObnoRo.MainIconLarge.bmp", thisAssembly);
			cmdGroup.SmallMainIcon = iBmp.CreateFileFromResourceBitmap("ObnoRo.MainIconSmall.bmp", thisAssembly);

			int menuToolbarOption = (int)(swCommandItemType_e.swMenuItem | swCommandItemType_e.swToolbarItem);

			// The callback strings must match public method names on this class exactly, because
			// the host resolves them through the object given to SetAddinCallbackInfo.
			int cmdIndex0 = cmdGroup.AddCommandItem2("Export to FBX", -1, "Export current model to FBX", "Export to FBX", 0, "ExportFBX", "", mainItemID1, menuToolbarOption);
			int cmdIndex1 = cmdGroup.AddCommandItem2("Export Animation", -1, "Export current model to FBX with Animation", "Export Animation", 1, "ExportAnimation", "", mainItemID2, menuToolbarOption);
			int cmdIndex2 = cmdGroup.AddCommandItem2("Register", -1, "Register AlnoNor FBX Exporter", "Register", 2, "RegisterPlugin", "", mainItemID3, menuToolbarOption);
			int cmdIndex3 = cmdGroup.AddCommandItem2("About", -1, "About AlnoNor FBX Exporter", "About", 3, "AboutPlugin", "", mainItemID4, menuToolbarOption);
			cmdGroup.HasToolbar = true;
			cmdGroup.HasMenu = true;
			cmdGroup.Activate();

			foreach (int type in docTypes)
			{
				// Because cmdTab is set to null right after removal, the branch below always runs
				// and a fresh tab is built for every document type on each call.
				CommandTab cmdTab = iCmdMgr.GetCommandTab(type, title);

				iCmdMgr.RemoveCommandTab(cmdTab);
				cmdTab = null;

				if (cmdTab == null)
				{
					cmdTab = iCmdMgr.AddCommandTab(type, title);
					CommandTabBox cmdBox = cmdTab.AddCommandTabBox();

					int[] cmdIDs = new int[4];
					int[] textDisplayStyles = new int[4];

					// Or use swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextBelow to put the text below the icon.
					textDisplayStyles[0] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextHorizontal;
					// The two arrays are parallel: textDisplayStyles[i] applies to the command in
					// cmdIDs[i].
					cmdIDs[0] = cmdGroup.get_CommandID(mainItemID1);

					textDisplayStyles[1] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextHorizontal;
					cmdIDs[1] = cmdGroup.get_CommandID(mainItemID2);

					textDisplayStyles[2] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextHorizontal;
					cmdIDs[2] = cmdGroup.get_CommandID(mainItemID3);

					textDisplayStyles[3] = (int)swCommandTabButtonTextDisplayStyle_e.swCommandTabButton_TextHorizontal;
					cmdIDs[3] = cmdGroup.get_CommandID(mainItemID4);

					cmdBox.AddCommands(cmdIDs, textDisplayStyles);
				}
			}
			thisAssembly = null;
		}

		public void RemoveCommandMgr()
		{
			// Assumes AddCommandMgr ran, since iBmp is only created there.
			iBmp.Dispose();

			iCmdMgr.RemoveCommandGroup(mainCmdGroupID);
		}

		/// <summary>
		/// Sorts copies, so order does not matter and the caller's arrays are untouched. Example:
		/// {3,1,0,2} equals {0,1,2,3}, but {0,0,1,2} differs at index 1.
		/// </summary>
		public bool CompareIDs(int[] storedIDs, int[] addinIDs)
		{
			List<int> storedList = new List<int>(storedIDs);
			List<int> addinList = new List<int>(addinIDs);

			addinList.Sort();
			storedList.Sort();

			if (addinList.Count != storedList.Count)
			{
				return false;
			}
			else
			{

				for (int i = 0; i < addinList.Count; i++)
				{
					if (addinList[i] != storedList[i])
					{
						return false;
					}
				}
			}

			return true;
		}
		#endregion
		#region UI Callbacks

		public void ExportFBX()
		{
			string sPartTemplate = iSwApp.GetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplatePart);

			string sName;

			// With no default part template nothing is exported and only the message is shown.
			if (sPartTemplate == null || sPartTemplate == "")
			{
				MessageBox.Show("There is no part template available. Please check your options and make sure there is a part template selected, or select a new part template.");
			}
			else
			{
				// IActiveDoc2 is null with no document open: there is nothing to export.
				IModelDoc2 pModelDoc = iSwApp.IActiveDoc2;
				if (pModelDoc == null)
					return;

				// pModelDoc is typed as the interface, so this calls its int-returning GetType,
				// not object.GetType.
				int modelType = pModelDoc.GetType();

				string extension = "";

				switch (modelType)
				{
					case (int)swDocumentTypes_e.swDocPART:
						extension = "sldprt";
						break;
					case (int)swDocumentTypes_e.swDocASSEMBLY:
						extension = "sldasm";
						break;
					// Drawings and other document types leave the extension empty, and the
					// temporary name is built without one.
					default:
						break;
				}


				sName = GetValidTempFileName("AlnoNorSldWrks", extension);
				string thefilepath = System.IO.Path.GetTempPath() + sName;

				/* save the file.  */
				if (pModelDoc.SaveAs3(thefilepath, (int)swSaveAsVersion_e.swSaveAsCurrentVersion, (int)(swSaveAsOptions_e.swSaveAsOptions_Silent | swSaveAsOptions_e.swSaveAsOptions_Copy | swSaveAsOptions_e.swSaveAsOptions_AvoidRebuildOnSave)) != 0)
				{
					MessageBox.Show("Export Failed.");
					return;
				}

				/* write in attributes */
				string sStrBuffer = "";

				/* create the attribute records */
				JSONExporter.CJSONExporter.ExtractAttributes(ref sStrBuffer);

				// The attribute file gets its own temporary name; only the model path is handed to
				// CallExportFile below.
				string rootname = GetValidTempFileName("AlnoNorSldWrks", "Simlabattribs");
				string attribfile = System.IO.Path.GetTempPath() + rootname;

				/* write the strings out to the txt file */
				byte[] byteArray = Encoding.UTF8.GetBytes(sStrBuffer);
				MemoryStream stream = new MemoryStream(byteArray);
				// FileMode.Create truncates any existing file of that name.
				Stream outFile = System.IO.File.Open(attribfile, FileMode.Create);

				stream.Position = 0;
				stream.WriteTo(outFile);
				outFile.Close();

				AlnoNorPluginUtils.CAlnoNorPluginUtils.getInstance().CallExportFile(thefilepath);
			}

		}

		public void ExportAnimation()
		{
			string sPartTemplate = iSwApp.GetUserPreferenceStringValue((int)swUserPreferenceStringValue_e.swDefaultTemplatePart);

			string sName;

			if (sPartTemplate == null || sPartTemplate == "")
			{
				MessageBox.Show("There is no part template available. Please check your options and make sure there is a part template selected, or select a new part template.");
			}
			else
			{
				string path = "";

				string extension = "json";

				sName = GetValidTempFileName("ALNONOR_TEMP_JSON", extension);
				path = System.IO.Path.GetTempPath() + sName;

				// Unlike ExportFBX, no active document is checked here; a false return only shows
				// a failure message.
				if (JSONExporter.CJSONExporter.exportFile(path, true, true))
				{
					AlnoNorPluginUtils.CAlnoNorPluginUtils.getInstance().CallExportFile(path);
				}
				else
				{
					MessageBox.Show("Export Failed.");
				}
			}
		}

		/// <summary>
		/// Delegates to the shared utilities singleton so both exports name temp files the same
		/// way.
		/// </summary>
		public string GetValidTempFileName(string baseName, string fileExt)
		{
			return AlnoNorPluginUtils.CAlnoNorPluginUtils.getInstance().GetValidTempFileName(baseName, fileExt);
		}

		public void RegisterPlugin()
		{
			AlnoNorPluginUtils.CAlnoNorPluginUtils.getInstance().CallRegister();
		}

		public void AboutPlugin()
		{
			AlnoNorPluginUtils.CAlnoNorPluginUtils.getInstance().CallAbout();
		}
		#endregion
	}
}
