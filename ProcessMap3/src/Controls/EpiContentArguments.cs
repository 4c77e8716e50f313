/*
 * Plain data holder pairing a content link type, page language and ID.
 */
using ProcessMapEditor.Data;

namespace ProcessMap3.Controls
{
    public class EpiContentArguments
    {
        public ContentLinkType Type;
        public string PageLanguage;
        public string Id;
    }
}
