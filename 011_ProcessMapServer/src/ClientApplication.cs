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
		Admin
	}
}
