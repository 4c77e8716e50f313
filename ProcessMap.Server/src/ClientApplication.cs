namespace ProcessMap.Server
{
	/// <summary>
	/// Contains the defined client applications that can use the ProcessMap Web Service.
	/// </summary>
	public enum ClientApplication
	{
		/// <summary>
		/// Refers to the ProcessMap Editor Windows Forms Application.
		/// </summary>
		Editor,
		/// <summary>
		/// Refers to the ProcessMap Administration Web Application.
		/// </summary>
		Admin,
		/// <summary>
		/// Refers to the ProcessMap Editor Windows Forms Application (the name the SharePoint launcher uses).
		/// </summary>
		ProcessMapEditor = Editor,
		/// <summary>
		/// Refers to the editor that opens by default (the ProcessMap Editor).
		/// </summary>
		DefaultEditor = Editor
	}
}
