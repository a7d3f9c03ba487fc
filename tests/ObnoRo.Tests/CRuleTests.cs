/*
 * Checks one at a time the rules the jobs rest on: command ID matching, reuse of a stored command
 * layout, the body filters of the JSON export, and the choice of temp file names.
 */
using System.IO;
using System.Linq;

using Newtonsoft.Json;
using Xunit;

using JSONExporter;
using SolidWorksStandIn;

namespace ObnoRo.Tests
{
	/// <summary>
	/// The rules and branches the jobs rest on.
	/// </summary>
	public class CRuleTests : CHostTest
	{
		[Fact]
		public void CompareIDsMatchesOnlyTheSameIDsInAnyOrder()
		{
			int[] pKnownIDs = new int[] { 0, 1, 2, 3 };
			Assert.True(mAddin.CompareIDs(new int[] { 2, 0, 3, 1 }, pKnownIDs));
			Assert.False(mAddin.CompareIDs(new int[] { 0, 1, 2 }, pKnownIDs));
			Assert.False(mAddin.CompareIDs(new int[] { 0, 1, 2, 5 }, pKnownIDs));
		}

		[Fact]
		public void ReconnectingIgnoresOnlyAStoredLayoutWithOtherIDs()
		{
			// Disconnecting leaves the user IDs saved by Activate in mStoredIDs, so the reconnect
			// finds a matching layout and keeps it.
			Disconnect();
			mAddin.ConnectToSW(CComObject.Wrap(mSwApp), 1);
			Assert.False(CmdMgr.mGroups[SwAddin.mainCmdGroupID].mIgnorePreviousVersion);

			Disconnect();
			// A stored list that differs from the items' user IDs makes the next connect ignore
			// the previous layout.
			CmdMgr.mStoredIDs[SwAddin.mainCmdGroupID] = new int[] { 0, 1, 2, 5 };
			mAddin.ConnectToSW(CComObject.Wrap(mSwApp), 1);
			Assert.True(CmdMgr.mGroups[SwAddin.mainCmdGroupID].mIgnorePreviousVersion);
		}

		[Fact]
		public void ExportFileLeavesOutBodiesByItsFlagsAndFailsWithNoDocument()
		{
			string sJson = Path.Combine(sTemp, "ALNONOR_TEMP_JSON0.json");
			Assert.False(CJSONExporter.exportFile(sJson, true, true));
			Assert.False(File.Exists(sJson));

			mSwApp.OpenDoc(Sample("Gearbox.sldasm"));
			// Cover is hidden and Gasket is not solid. IDs are renumbered from 1 on each export,
			// in the order the bodies are found.
			Assert.Equal(new string[] { "Shell 1", "Cover 2", "Gasket 3", "Rod 4" }, Solids(sJson, false, false));
			Assert.Equal(new string[] { "Shell 1", "Gasket 2", "Rod 3" }, Solids(sJson, true, false));
			Assert.Equal(new string[] { "Shell 1", "Cover 2", "Rod 3" }, Solids(sJson, false, true));
		}

		static string[] Solids(string sJson, bool bVisibleOnly, bool bSolidOnly)
		{
			Assert.True(CJSONExporter.exportFile(sJson, bVisibleOnly, bSolidOnly));
			return JsonConvert.DeserializeObject<Document>(File.ReadAllText(sJson)).solids.Select(s => s.properties.name + " " + s.properties.id).ToArray();
		}

		[Fact]
		public void TempFileNamesSkipTakenNumbersAndTakeNoDotWithoutExtension()
		{
			File.WriteAllText(Path.Combine(sTemp, "AlnoNorSldWrks0.sldprt"), "");
			// Number 0 is taken by the file just written, so 1 is next. With no extension the name
			// gets no dot, and plain number 0 is still free.
			Assert.Equal("AlnoNorSldWrks1.sldprt", mAddin.GetValidTempFileName("AlnoNorSldWrks", "sldprt"));
			Assert.Equal("AlnoNorSldWrks0", mAddin.GetValidTempFileName("AlnoNorSldWrks", ""));
		}
	}
}
