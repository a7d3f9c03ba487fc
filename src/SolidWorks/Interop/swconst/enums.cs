namespace SolidWorks.Interop.swconst
{
	/// <summary>
	/// Embedded constants of the host's type library: only the members the add-in uses, with the
	/// host's values.
	/// </summary>
	public enum swBodyType_e
	{
		swAllBodies = -1,
		swSolidBody = 0
	}

	public enum swCommandItemType_e
	{
		swMenuItem = 1,
		swToolbarItem = 2
	}

	public enum swCommandTabButtonTextDisplayStyle_e
	{
		swCommandTabButton_TextHorizontal = 4
	}

	public enum swDocumentTypes_e
	{
		swDocPART = 1,
		swDocASSEMBLY = 2,
		swDocDRAWING = 3
	}

	public enum swSaveAsOptions_e
	{
		swSaveAsOptions_Silent = 1,
		swSaveAsOptions_Copy = 2,
		swSaveAsOptions_AvoidRebuildOnSave = 8
	}

	public enum swSaveAsVersion_e
	{
		swSaveAsCurrentVersion = 0
	}

	public enum swUserPreferenceStringValue_e
	{
		swDefaultTemplatePart = 8
	}
}
