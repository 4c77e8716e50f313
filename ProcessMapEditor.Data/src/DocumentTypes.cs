namespace ProcessMapEditor.Data
{
	/// <summary>
	/// The kind of document a link points to. The names are also the base names of the
	/// document type images (e.g. Word.png).
	/// </summary>
	public enum DocumentTypes
	{
		Default,
		ProcessMap,
		PluginLink,
		Word,
		Excel,
		PowerPoint,
		Pdf,
		Other
	}
}
