/*
 * Drives each of the add-in's jobs the way the host does: registration, loading, unloading, and
 * the four menu commands called by name through RunCommand. Each test starts already connected
 * with cookie 1, with the temp files cleared and the converter's registry value set. Results are
 * read back from the command manager, the temp folder and the converter's log.
 */
using System;
using System.IO;
using System.Linq;

using Microsoft.Win32;
using Newtonsoft.Json;
using Xunit;

using JSONExporter;
using SolidWorksStandIn;

namespace ObnoRo.Tests
{
	/// <summary>
	/// One test for each job, as the host runs it.
	/// </summary>
	public class CJobTests : CHostTest
	{
		[Fact]
		public void RegisterWritesTheAddinKeysAndUnregisterRemovesThem()
		{
			// The add-in's description key lives under the machine hive and its start-up flag
			// under the user's, and unregistering must remove both.
			string sAddinKey = @"SOFTWARE\SolidWorks\Addins\{" + typeof(SwAddin).GUID + "}";
			string sStartupKey = @"Software\SolidWorks\AddInsStartup\{" + typeof(SwAddin).GUID + "}";

			SwAddin.RegisterFunction(typeof(SwAddin));
			using (RegistryKey pKey = Registry.LocalMachine.OpenSubKey(sAddinKey))
			{
				Assert.Equal("AlnoNor Solidworks FBX Exporter", pKey.GetValue("Description"));
				Assert.Equal("ObnoRo", pKey.GetValue("Title"));
			}
			Assert.Equal(1, Registry.CurrentUser.OpenSubKey(sStartupKey).GetValue(null));

			SwAddin.UnregisterFunction(typeof(SwAddin));
			Assert.Null(Registry.LocalMachine.OpenSubKey(sAddinKey));
			Assert.Null(Registry.CurrentUser.OpenSubKey(sStartupKey));
		}

		[Fact]
		public void LoadAddsTheCommandGroupAndItsTabs()
		{
			CCommandGroup pGroup = CmdMgr.mGroups.Values.Single();
			Assert.True(pGroup.mActive);
			// RunCommand finds an item by these menu names and invokes the callback method name
			// stored beside it, so the two lists must stay paired in order.
			Assert.Equal(new string[] { "Export to FBX", "Export Animation", "Register", "About" }, pGroup.mItems.Select(i => i.mName));
			Assert.Equal(new string[] { "ExportFBX", "ExportAnimation", "RegisterPlugin", "AboutPlugin" }, pGroup.mItems.Select(i => i.mCallback));
			Assert.All(Icons(pGroup), s => Assert.True(File.Exists(s)));

			// There is one tab for each of document types 1, 2 and 3 (part, assembly, drawing),
			// and each tab's single box lists every item's command ID in item order.
			Assert.Equal(new int[] { 1, 2, 3 }, CmdMgr.mTabs.Select(t => t.mDocumentType).OrderBy(n => n));
			foreach (CCommandTab pTab in CmdMgr.mTabs)
				Assert.Equal(pGroup.mItems.Select(i => i.mCommandID), pTab.mBoxes.Single().mCommandIDs);
		}

		[Fact]
		public void UnloadDeletesTheIconsAndRemovesTheGroup()
		{
			string[] pIcons = Icons(CmdMgr.mGroups.Values.Single());

			// RemoveCommandMgr runs before Marshal.ReleaseComObject throws on the stand-in's objects.
			Assert.IsType<ArgumentException>(Disconnect());
			Assert.All(pIcons, s => Assert.False(File.Exists(s)));
			Assert.Empty(CmdMgr.mGroups);
		}

		static string[] Icons(CCommandGroup pGroup)
		{
			return new string[] { pGroup.LargeMainIcon, pGroup.SmallMainIcon, pGroup.LargeIconList, pGroup.SmallIconList };
		}

		[Fact]
		public void ExportToFbxHandsACopyOfThePartToTheConverter()
		{
			// With no document open there is nothing to export.
			Assert.Null(mSwApp.RunCommand("Export to FBX"));
			mSwApp.OpenDoc(Sample("Bracket.sldprt"));

			Assert.Null(mSwApp.RunCommand("Export to FBX"));
			// The set-up removed the temp files, so the first free name is number 0.
			string sCopy = Path.Combine(sTemp, "AlnoNorSldWrks0.sldprt");
			Assert.Equal(File.ReadAllBytes(Sample("Bracket.sldprt")), File.ReadAllBytes(sCopy));
			// Plate has no material values of its own: the document's stand in.
			Assert.Equal("Plate\t0.8\t0.1\t0.1\t1\t1\t0.5\t0.3\t0\t0\r\nRib\t0.1\t0.8\t0.1\t1\t1\t0.5\t0.3\t0\t0\r\n", File.ReadAllText(Path.Combine(sTemp, "AlnoNorSldWrks0.Simlabattribs")));
			Assert.StartsWith("export: " + sCopy + " ", WaitForLog("export: "));
		}

		[Fact]
		public void ExportAnimationHandsTheVisibleSolidsToTheConverter()
		{
			mSwApp.OpenDoc(Sample("Gearbox.sldasm"));

			Assert.Null(mSwApp.RunCommand("Export Animation"));
			// The second space-separated word of the log line is the JSON path the add-in wrote.
			// Only visible solids are kept, since Cover is hidden and Gasket is not solid. IDs
			// count up again from 1, so Rod becomes 2.
			string sJson = WaitForLog("export: ").Split(' ')[1];
			Document pDocument = JsonConvert.DeserializeObject<Document>(File.ReadAllText(sJson));
			Assert.Equal(new string[] { "Shell 1", "Rod 2" }, pDocument.solids.Select(s => s.properties.name + " " + s.properties.id));
			Assert.Equal(Sample("Gearbox.sldasm"), pDocument.solids[0].properties.geometries.Single().file_name);
		}

		[Fact]
		public void RegisterIsRefusedByTheConverter()
		{
			Assert.Null(mSwApp.RunCommand("Register"));
			Assert.Contains("refused", WaitForLog("register: "));
		}

		[Fact]
		public void AboutAsksTheConverter()
		{
			Assert.Null(mSwApp.RunCommand("About"));
			Assert.Contains("AlnoNor", WaitForLog("about: "));
		}
	}
}
