// Plain stand-in for SolidWorks, the CAD system that hosts the add-in, which is not on this machine
// and is not rebuilt: the application and its command manager, with only the members the add-in
// calls, keeping what they are given. The add-in gets them through CComObject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SolidWorksStandIn
{
	public class CSldWorks
	{
		public object mCallbacks;
		public CModelDoc mActiveDoc;
		Dictionary<int, string> mPreferences = new Dictionary<int, string>();
		Dictionary<int, CCommandManager> mCmdMgrs = new Dictionary<int, CCommandManager>();

		public object ActiveDoc
		{
			get { return mActiveDoc; }
		}

		public object IActiveDoc2
		{
			get { return mActiveDoc; }
		}

		public string GetUserPreferenceStringValue(int UserPreference)
		{
			string sValue;
			return mPreferences.TryGetValue(UserPreference, out sValue) ? sValue : "";
		}

		public void SetUserPreferenceStringValue(int UserPreference, string Value)
		{
			mPreferences[UserPreference] = Value;
		}

		public bool SetAddinCallbackInfo(int ModuleHandle, object AddinCallbacks, int Cookie)
		{
			mCallbacks = AddinCallbacks;
			return true;
		}

		public CCommandManager GetCommandManager(int Cookie)
		{
			if (!mCmdMgrs.ContainsKey(Cookie))
				mCmdMgrs[Cookie] = new CCommandManager();
			return mCmdMgrs[Cookie];
		}

		/// <summary>
		/// Opening a file makes it the active document.
		/// </summary>
		public void OpenDoc(string sPathName)
		{
			mActiveDoc = new CModelDoc(sPathName);
		}

		/// <summary>
		/// The user picks a command by its menu name, and the host calls the item's callback method
		/// on the callback object.
		/// </summary>
		public Exception RunCommand(string sMenuName)
		{
			CCommandGroup.CItem pItem = mCmdMgrs.Values.SelectMany(m => m.mGroups.Values).SelectMany(g => g.mItems).FirstOrDefault(i => i.mName == sMenuName);
			if (pItem == null)
			{
				Console.WriteLine("No command named \"" + sMenuName + "\".");
				return null;
			}
			return Call(sMenuName, () => mCallbacks.GetType().GetMethod(pItem.mCallback).Invoke(mCallbacks, null));
		}

		/// <summary>
		/// A call into the add-in: a failure is reported in one line, as a COM host reports a failed
		/// call, and the host carries on. Returns the failure, or null.
		/// </summary>
		public static Exception Call(string sWhat, Action pCall)
		{
			try
			{
				pCall();
				return null;
			}
			catch (Exception e)
			{
				Exception pError = (e is TargetInvocationException) ? e.InnerException : e;
				Console.WriteLine(sWhat + " failed: " + pError.GetType().Name + ": " + pError.Message.Replace("\n", " "));
				return pError;
			}
		}
	}

	public class CCommandManager
	{
		public Dictionary<int, CCommandGroup> mGroups = new Dictionary<int, CCommandGroup>();
		/// <summary>
		/// The user IDs of each group's items, saved when the group is activated.
		/// </summary>
		public Dictionary<int, int[]> mStoredIDs = new Dictionary<int, int[]>();
		public List<CCommandTab> mTabs = new List<CCommandTab>();
		public int mLastCommandID = 0;

		public CCommandGroup CreateCommandGroup2(int UserID, string Title, string ToolTip, string Hint, int Position, bool IgnorePreviousVersion, ref int Errors)
		{
			Errors = 0;
			return mGroups[UserID] = new CCommandGroup { mCmdMgr = this, mUserID = UserID, mIgnorePreviousVersion = IgnorePreviousVersion };
		}

		public bool RemoveCommandGroup(int UserID)
		{
			return mGroups.Remove(UserID);
		}

		public bool GetGroupDataFromRegistry(int UserGroupId, out object UserIDs)
		{
			int[] pIDs;
			bool bFound = mStoredIDs.TryGetValue(UserGroupId, out pIDs);
			UserIDs = pIDs;
			return bFound;
		}

		public CCommandTab GetCommandTab(int DocumentType, string TabName)
		{
			return mTabs.Find(t => t.mDocumentType == DocumentType && t.mTitle == TabName);
		}

		public CCommandTab AddCommandTab(int DocumentType, string TabName)
		{
			CCommandTab pTab = new CCommandTab { mDocumentType = DocumentType, mTitle = TabName };
			mTabs.Add(pTab);
			return pTab;
		}

		public bool RemoveCommandTab(CCommandTab TabToRemove)
		{
			return mTabs.Remove(TabToRemove);
		}
	}

	public class CCommandGroup
	{
		public class CItem
		{
			public string mName;
			public string mCallback;
			public int mImageIndex;
			public int mUserID;
			public int mCommandID;
		}

		public CCommandManager mCmdMgr;
		public int mUserID;
		public bool mIgnorePreviousVersion;
		public bool mActive;
		public List<CItem> mItems = new List<CItem>();

		public string LargeMainIcon { get; set; }
		public string SmallMainIcon { get; set; }
		public string LargeIconList { get; set; }
		public string SmallIconList { get; set; }
		public bool HasToolbar { get; set; }
		public bool HasMenu { get; set; }

		public int AddCommandItem2(string Name, int Position, string HintString, string ToolTip, int ImageListIndex, string CallbackFunction, string EnableMethod, int UserID, int MenuTBOption)
		{
			mItems.Add(new CItem { mName = Name, mCallback = CallbackFunction, mImageIndex = ImageListIndex, mUserID = UserID, mCommandID = ++mCmdMgr.mLastCommandID });
			return mItems.Count - 1;
		}

		public bool Activate()
		{
			mActive = true;
			mCmdMgr.mStoredIDs[mUserID] = mItems.Select(i => i.mUserID).ToArray();
			return true;
		}

		public int get_CommandID(int CommandIndex)
		{
			return mItems[CommandIndex].mCommandID;
		}
	}

	public class CCommandTab
	{
		public int mDocumentType;
		public string mTitle;
		public List<CCommandTabBox> mBoxes = new List<CCommandTabBox>();

		public CCommandTabBox AddCommandTabBox()
		{
			CCommandTabBox pBox = new CCommandTabBox();
			mBoxes.Add(pBox);
			return pBox;
		}
	}

	public class CCommandTabBox
	{
		public int[] mCommandIDs;

		public bool AddCommands(object CommandIDs, object TextDisplayStyles)
		{
			mCommandIDs = (int[])CommandIDs;
			return true;
		}
	}
}
