using System.Web.UI;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.Server
{
	/// <summary>
	/// Interface for custom processmap links.
	/// </summary>
	public interface ILinkPlugin
	{
		/// <summary>
		/// Gets the Name of the plugin.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Creates the Uri that will be the specific url for this type of link. Must be located on the form ${}. The plugin is responsible for adding whole uri including the ${}
		/// </summary>
		/// <param name="link">The link</param>
		/// <returns>The final url to use.</returns>
		string CreateLink(ProcessItemLink link);
		
		void CreateChildControls(Control control);

	}


}
