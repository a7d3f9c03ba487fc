namespace SolidWorks.Interop.sldworks
{
	using System;
	using System.Runtime.InteropServices;

	using SolidWorks.Interop;

	using SolidWorks.Interop.swconst;



	/// <summary>
	/// Embedded interop type: only the members listed here exist. DispIds and member order must
	/// match the host's type library, or calls go to the wrong slot.
	/// </summary>
	[ComImport]
	[Guid("3A075BFD-9962-4431-8321-7AF4903C55AD")]
	[TypeIdentifier]
	public interface IBody2
	{
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetFirstFace();
		[DispId(67)]
		object MaterialPropertyValues
		{
			[DispId(67)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(67)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		/// <summary>
		/// Named GetType, so it hides object.GetType; calls through this interface return the
		/// host's body type code.
		/// </summary>
		[DispId(102)]
		int GetType();
		[DispId(115)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetTessellation([In][MarshalAs(UnmanagedType.Struct)] object FaceList);
		[DispId(117)]
		bool Visible
		{
			[DispId(117)]
			get;
		}
		[DispId(163)]
		string Name
		{
			[DispId(163)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(163)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}

	[ComImport]
	[Guid("F61069CF-2E42-4AC4-A517-6A95B79E45EE")]
	[TypeIdentifier]
	public interface ICommandManager
	{
		[DispId(2)]
		bool RemoveCommandGroup([In] int UserID);
		[DispId(11)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CommandTab GetCommandTab([In] int DocumentType, [In][MarshalAs(UnmanagedType.BStr)] string TabName);
		[DispId(12)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CommandTab AddCommandTab([In] int DocumentType, [In][MarshalAs(UnmanagedType.BStr)] string TabName);
		[DispId(13)]
		bool RemoveCommandTab([In][MarshalAs(UnmanagedType.Interface)] CommandTab TabToRemove);
		[DispId(14)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CommandGroup CreateCommandGroup2([In] int UserID, [In][MarshalAs(UnmanagedType.BStr)] string Title, [In][MarshalAs(UnmanagedType.BStr)] string ToolTip, [In][MarshalAs(UnmanagedType.BStr)] string Hint, [In] int Position, [In] bool IgnorePreviousVersion, [In][Out] ref int Errors);
		[DispId(21)]
		bool GetGroupDataFromRegistry([In] int UserGroupId, [MarshalAs(UnmanagedType.Struct)] out object UserIDs);
	}

	[ComImport]
	[Guid("B90793FB-EF3D-4B80-A5C4-99959CDB6CEB")]
	[TypeIdentifier]
	public interface IModelDoc2
	{
		[DispId(65608)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPathName();
		[DispId(65609)]
		int GetType();
		[DispId(65841)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetActiveConfiguration();
		[DispId(65856)]
		object MaterialPropertyValues
		{
			[DispId(65856)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(65856)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		/// <summary>
		/// Returns the host's error code; the caller ignores it, so a failed save goes unnoticed.
		/// </summary>
		[DispId(66222)]
		int SaveAs3([In][MarshalAs(UnmanagedType.BStr)] string NewName, [In] int SaveAsVersion, [In] int Options);
		[DispId(66306)]
		ModelDocExtension Extension
		{
			[DispId(66306)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(66307)]
		ConfigurationManager ConfigurationManager
		{
			[DispId(66307)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport]
	[Guid("83A33D22-27C5-11CE-BFD4-00400513BB57")]
	[TypeIdentifier]
	public interface ISldWorks
	{
		[DispId(1)]
		object ActiveDoc
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		[DispId(119)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUserPreferenceStringValue([In] int UserPreference);
		[DispId(146)]
		bool SetAddinCallbackInfo([In] int ModuleHandle, [In][MarshalAs(UnmanagedType.IDispatch)] object AddinCallbacks, [In] int Cookie);
		[DispId(156)]
		ModelDoc2 IActiveDoc2
		{
			[DispId(156)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(220)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CommandManager GetCommandManager([In] int Cookie);
	}
}

namespace SolidWorks.Interop.swpublished
{
	using SolidWorks.Interop.sldworks;
	using System;
	using System.Runtime.InteropServices;

	[ComImport]
	[Guid("DA306A0D-EAC5-4406-8610-B1DA805D9270")]
	[TypeIdentifier]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISwAddin
	{
		bool ConnectToSW([In][MarshalAs(UnmanagedType.IDispatch)] object ThisSW, [In] int Cookie);
		bool DisconnectFromSW();
	}
}
