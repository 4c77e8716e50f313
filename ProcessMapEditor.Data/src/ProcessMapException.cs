using System;

namespace ProcessMapEditor.Data
{
	/// <summary>
	/// An error of the ProcessMap data layer.
	/// </summary>
	[Serializable]
	public class ProcessMapException : Exception
	{
		public ProcessMapException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
