// Stand-in for SolidWorks' SolidWorksTools library, which is not on this machine: only the members
// the add-in calls, written from those callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SolidWorksTools
{
	/// <summary>
	/// What registration writes for the add-in: its description and title, and whether it loads at start-up.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class SwAddinAttribute : Attribute
	{
		public string Description { get; set; }
		public string Title { get; set; }
		public bool LoadAtStartup { get; set; }
	}
}

namespace SolidWorksTools.File
{
	/// <summary>
	/// Writes embedded bitmaps out to files the host can load, and deletes them all on Dispose.
	/// </summary>
	public class BitmapHandler : IDisposable
	{
		List<string> mFiles = new List<string>();

		public string CreateFileFromResourceBitmap(string name, Assembly assembly)
		{
			string sPath = Path.GetTempFileName();
			using (Stream pResource = assembly.GetManifestResourceStream(name))
			using (Stream pFile = System.IO.File.Create(sPath))
			{
				pResource.CopyTo(pFile);
			}
			mFiles.Add(sPath);
			return sPath;
		}

		public void Dispose()
		{
			foreach (string sPath in mFiles)
				System.IO.File.Delete(sPath);
			mFiles.Clear();
		}
	}
}
