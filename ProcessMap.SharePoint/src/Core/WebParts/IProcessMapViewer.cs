/*
 * Contract for a map viewer: a settable map URL, a script reference ID, and string lists for map
 * load and symbol events.
 */
using System.Collections.Generic;

namespace ProcessMap.SharePoint.Core.WebParts
{
    public interface IProcessMapViewer
    {
        IList<string> OnMapLoad { get; }
        IList<string> OnSymbolClick { get; }
        IList<string> OnSymbolLostFocus { get; }
        
        string MapUrl { get; set; }
        string JavascriptReferenceID { get; }
    }
}
