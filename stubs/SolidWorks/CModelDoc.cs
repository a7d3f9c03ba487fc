// Plain stand-in for SolidWorks' documents, which is not on this machine: a document is a small
// text file that describes its bodies, one a line (see the README), and the members the add-in
// calls answer from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SolidWorksStandIn
{
	/// <summary>
	/// A part, assembly or drawing: it answers as the document, as a part and as its active configuration.
	/// </summary>
	public class CModelDoc
	{
		string mPathName;
		/// <summary>
		/// The host's document types: 1 part, 2 assembly, 3 drawing, 0 none.
		/// </summary>
		int mType;
		CComponent mRoot = new CComponent();

		public object MaterialPropertyValues { get; set; }

		public CModelDoc(string sPathName)
		{
			mPathName = Path.GetFullPath(sPathName);
			mType = Array.IndexOf(new string[] { ".sldprt", ".sldasm", ".slddrw" }, Path.GetExtension(sPathName).ToLowerInvariant()) + 1;

			foreach (string sLine in File.ReadAllLines(mPathName))
			{
				List<string> pWords = sLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).ToList();
				if (pWords.Count == 0 || pWords[0].StartsWith("#"))
					continue;
				if (pWords[0] == "material")
				{
					MaterialPropertyValues = Values(pWords.Skip(1));
					continue;
				}

				CComponent pComponent = mRoot;
				if (mType == 2)
				{
					pComponent = mRoot.mChildren.Find(c => c.mName == pWords[0]);
					if (pComponent == null)
						mRoot.mChildren.Add(pComponent = new CComponent { mName = pWords[0] });
					pWords.RemoveAt(0);
				}
				pComponent.mBodies.Add(new CBody
				{
					Name = pWords[0],
					mType = (pWords[1] == "solid") ? 0 : 1,
					Visible = pWords[2] == "shown",
					MaterialPropertyValues = (pWords.Count > 3) ? Values(pWords.Skip(3)) : null
				});
			}
		}

		static double[] Values(IEnumerable<string> pWords)
		{
			return pWords.Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}

		public string GetPathName()
		{
			return mPathName;
		}

		public new int GetType()
		{
			return mType;
		}

		public object GetActiveConfiguration()
		{
			return this;
		}

		public CComponent GetRootComponent3(bool Resolve)
		{
			return mRoot;
		}

		public object GetBodies2(int BodyType, bool BVisibleOnly)
		{
			return mRoot.Bodies(BodyType).Where(b => b.Visible || !BVisibleOnly).ToArray<object>();
		}

		/// <summary>
		/// Writes a copy of the file under the new name: 0, or 1 (a generic save error) when it cannot.
		/// </summary>
		public int SaveAs3(string NewName, int SaveAsVersion, int Options)
		{
			try
			{
				File.Copy(mPathName, NewName, true);
				return 0;
			}
			catch (Exception)
			{
				return 1;
			}
		}
	}

	public class CComponent
	{
		public string mName;
		public List<CComponent> mChildren = new List<CComponent>();
		public List<CBody> mBodies = new List<CBody>();

		public object GetChildren()
		{
			return mChildren.ToArray<object>();
		}

		public IEnumerable<CBody> Bodies(int BodyType)
		{
			return mBodies.Where(b => BodyType == -1 || b.mType == BodyType);
		}

		public object GetBodies2(int BodyType)
		{
			return Bodies(BodyType).ToArray<object>();
		}
	}

	public class CBody
	{
		/// <summary>
		/// The host's body types: 0 solid, 1 sheet; -1 asks for all of them.
		/// </summary>
		public int mType;

		public string Name { get; set; }
		public bool Visible { get; set; }
		public object MaterialPropertyValues { get; set; }

		public new int GetType()
		{
			return mType;
		}
	}
}
