using System;

namespace ProcessMap.Server
{

	/// <summary>
	/// Interface to create all data service instances
	/// </summary>
	public interface IServerDataServiceFactory
	{
		/// <summary>
		/// Creates a <see cref="IServerDataService"/> instance
		/// </summary>
		/// <param name="serviceUrl">Url to the service</param>
		/// <returns>A initialized <see cref="IServerDataService"/></returns>
		/// <exception cref="ArgumentNullException">If <paramref name="serviceUrl"/> is null</exception>
		IServerDataService GetService(string serviceUrl);
	}
}
