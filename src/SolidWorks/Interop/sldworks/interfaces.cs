/*
 * Declares the parts of the SolidWorks object model that the add-in calls: the application, model
 * and part documents, configurations, components, bodies, command-manager UI objects, and the
 * ISwAddin interface the host calls. Each I-prefixed interface holds the members, and an
 * unprefixed interface with the same Guid inherits it, so code can use names such as CommandGroup
 * that CreateCommandGroup2 returns. ComImport with TypeIdentifier lets the runtime treat these
 * declarations as the host's own types by Guid. DispId values bind each member to the host's
 * dispatch number, so members are matched by that number, not by name or order. MarshalAs marks
 * strings as BStr, objects as IDispatch or Interface, and arrays as variants (Struct).
 */
namespace SolidWorks.Interop.sldworks
{
	using System;
	using System.Runtime.InteropServices;

	using SolidWorks.Interop;

	using SolidWorks.Interop.swconst;



	/// <summary>
	/// Struct-marshaled results arrive as variants typed object, so callers must cast them to the
	/// expected array type.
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
		/// Declaring GetType on the interface means a call through an IBody2 reference returns the
		/// host's int type code instead of object.GetType.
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

	/// <summary>
	/// Shares ICommandManager's Guid; GetCommandManager returns this type, and SwAddin stores it in
	/// an ICommandManager field.
	/// </summary>
	[ComImport]
	[Guid("F61069CF-2E42-4AC4-A517-6A95B79E45EE")]
	[TypeIdentifier]
	public interface CommandManager : ICommandManager
	{
	}

	[ComImport]
	[Guid("FF545450-B559-400D-964C-A3811F209148")]
	[TypeIdentifier]
	public interface ICommandGroup
	{
		[DispId(4)]
		bool Activate();
		/// <summary>
		/// Setter-only properties taking file paths; SwAddin assigns paths produced from its
		/// embedded bitmaps.
		/// </summary>
		[DispId(5)]
		string LargeMainIcon
		{
			[DispId(5)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(6)]
		string SmallMainIcon
		{
			[DispId(6)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(7)]
		string LargeIconList
		{
			[DispId(7)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(8)]
		string SmallIconList
		{
			[DispId(8)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(13)]
		bool HasToolbar
		{
			[DispId(13)]
			[param: In]
			set;
		}
		[DispId(14)]
		bool HasMenu
		{
			[DispId(14)]
			[param: In]
			set;
		}
		/// <summary>
		/// CallbackFunction and EnableMethod are method-name strings resolved on the callback
		/// object; UserID is the value later passed to get_CommandID.
		/// </summary>
		[DispId(18)]
		int AddCommandItem2([In][MarshalAs(UnmanagedType.BStr)] string Name, [In] int Position, [In][MarshalAs(UnmanagedType.BStr)] string HintString, [In][MarshalAs(UnmanagedType.BStr)] string ToolTip, [In] int ImageListIndex, [In][MarshalAs(UnmanagedType.BStr)] string CallbackFunction, [In][MarshalAs(UnmanagedType.BStr)] string EnableMethod, [In] int UserID, [In] int MenuTBOption);
		/// <summary>
		/// SwAddin passes the UserID values from AddCommandItem2 here and gets the host command IDs
		/// that AddCommands needs.
		/// </summary>
		[DispId(20)]
		int get_CommandID([In] int CommandIndex);
	}

	[ComImport]
	[Guid("FF545450-B559-400D-964C-A3811F209148")]
	[TypeIdentifier]
	public interface CommandGroup : ICommandGroup
	{
	}

	[ComImport]
	[Guid("FC248E07-607D-4429-960B-E4CE20AB55AB")]
	[TypeIdentifier]
	public interface ICommandTab
	{
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CommandTabBox AddCommandTabBox();
	}

	[ComImport]
	[Guid("FC248E07-607D-4429-960B-E4CE20AB55AB")]
	[TypeIdentifier]
	public interface CommandTab : ICommandTab
	{
	}

	[ComImport]
	[Guid("1DBAAB20-9626-4CB8-A275-C346AC425362")]
	[TypeIdentifier]
	public interface ICommandTabBox
	{
		/// <summary>
		/// Both arguments are marshaled as variants; SwAddin passes int arrays of equal length,
		/// paired by index.
		/// </summary>
		[DispId(1)]
		bool AddCommands([In][MarshalAs(UnmanagedType.Struct)] object CommandIDs, [In][MarshalAs(UnmanagedType.Struct)] object TextDisplayStyles);
	}

	[ComImport]
	[Guid("1DBAAB20-9626-4CB8-A275-C346AC425362")]
	[TypeIdentifier]
	public interface CommandTabBox : ICommandTabBox
	{
	}

	[ComImport]
	[Guid("655D6F2A-5441-45D1-8CBA-D35FB26988E4")]
	[TypeIdentifier]
	public interface IComponent2
	{
		/// <summary>
		/// Returns a variant array of child components, typed object, for the caller to cast.
		/// </summary>
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetChildren();
		[DispId(105)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetBodies2([In] int BodyType);
	}

	[ComImport]
	[Guid("655D6F2A-5441-45D1-8CBA-D35FB26988E4")]
	[TypeIdentifier]
	public interface Component2 : IComponent2
	{
	}

	[ComImport]
	[Guid("83A33D98-27C5-11CE-BFD4-00400513BB57")]
	[TypeIdentifier]
	public interface IConfiguration
	{
		/// <summary>
		/// Resolve is passed through to the host; the result is typed Component2, so no cast is
		/// needed.
		/// </summary>
		[DispId(54)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Component2 GetRootComponent3([In] bool Resolve);
	}

	[ComImport]
	[Guid("83A33D98-27C5-11CE-BFD4-00400513BB57")]
	[TypeIdentifier]
	public interface Configuration : IConfiguration
	{
	}

	[ComImport]
	[Guid("8DB64337-F36E-47CC-BBBC-B4B979D31505")]
	[TypeIdentifier]
	public interface IConfigurationManager
	{
	}

	[ComImport]
	[Guid("8DB64337-F36E-47CC-BBBC-B4B979D31505")]
	[TypeIdentifier]
	public interface ConfigurationManager : IConfigurationManager
	{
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
		/// <summary>
		/// Errors is in/out, so the caller must initialize it; SwAddin passes 0 and does not read
		/// it afterwards.
		/// </summary>
		[DispId(14)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CommandGroup CreateCommandGroup2([In] int UserID, [In][MarshalAs(UnmanagedType.BStr)] string Title, [In][MarshalAs(UnmanagedType.BStr)] string ToolTip, [In][MarshalAs(UnmanagedType.BStr)] string Hint, [In] int Position, [In] bool IgnorePreviousVersion, [In][Out] ref int Errors);
		/// <summary>
		/// UserIDs comes back as a variant; SwAddin reads it only when the call returns true and
		/// casts it to int[].
		/// </summary>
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
		/// <summary>
		/// Returns the document type code that SwAddin compares with swDocumentTypes_e to choose
		/// the save extension.
		/// </summary>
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
		/// Returns the host's error code, 0 when the save succeeds.
		/// </summary>
		[DispId(66222)]
		int SaveAs3([In][MarshalAs(UnmanagedType.BStr)] string NewName, [In] int SaveAsVersion, [In] int Options);
		/// <summary>
		/// Typed property, so callers get ModelDocExtension without casting from IDispatch.
		/// </summary>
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
	[Guid("B90793FB-EF3D-4B80-A5C4-99959CDB6CEB")]
	[TypeIdentifier]
	public interface ModelDoc2 : IModelDoc2
	{
	}

	[ComImport]
	[Guid("99F4D4AF-F268-4EE1-8C55-041F7BECF879")]
	[TypeIdentifier]
	public interface IModelDocExtension
	{
	}

	[ComImport]
	[Guid("99F4D4AF-F268-4EE1-8C55-041F7BECF879")]
	[TypeIdentifier]
	public interface ModelDocExtension : IModelDocExtension
	{
	}

	[ComImport]
	[Guid("83A33D32-27C5-11CE-BFD4-00400513BB57")]
	[TypeIdentifier]
	public interface IPartDoc
	{
		/// <summary>
		/// Unlike the component version, this takes a flag for visible bodies only; the result is a
		/// variant array.
		/// </summary>
		[DispId(132)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetBodies2([In] int BodyType, [In] bool BVisibleOnly);
	}

	[ComImport]
	[Guid("83A33D32-27C5-11CE-BFD4-00400513BB57")]
	[TypeIdentifier]
	public interface PartDoc : IPartDoc
	{
	}

	[ComImport]
	[Guid("83A33D22-27C5-11CE-BFD4-00400513BB57")]
	[TypeIdentifier]
	public interface ISldWorks
	{
		/// <summary>
		/// Untyped IDispatch view of the active document; IActiveDoc2 below returns the same kind
		/// of document already typed as ModelDoc2.
		/// </summary>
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
		/// <summary>
		/// The cookie must be the one ConnectToSW received, as SwAddin passes it.
		/// </summary>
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

	/// <summary>
	/// InterfaceIsIUnknown means the host calls these methods through the vtable, so their
	/// declaration order must match the host's definition, and they carry no DispIds.
	/// </summary>
	[ComImport]
	[Guid("DA306A0D-EAC5-4406-8610-B1DA805D9270")]
	[TypeIdentifier]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISwAddin
	{
		/// <summary>
		/// ThisSW arrives as IDispatch; SwAddin casts it to ISldWorks and keeps Cookie for later
		/// calls.
		/// </summary>
		bool ConnectToSW([In][MarshalAs(UnmanagedType.IDispatch)] object ThisSW, [In] int Cookie);
		bool DisconnectFromSW();
	}
}
