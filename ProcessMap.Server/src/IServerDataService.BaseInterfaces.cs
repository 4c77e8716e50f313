using ProcessMapEditor.Data;

namespace ProcessMap.Server
{
	/// <summary>
	/// Interface for ProcessMap web services.
	/// </summary>
	public partial interface IServerDataService : IDataService, IContentLinkProvider
	{
	}
}
