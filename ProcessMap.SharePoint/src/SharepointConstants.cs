/*
 * Holds the type name "ProcessMap" as a shared constant.
 */
using System;

namespace ProcessMap.SharePoint
{
    class SharepointConstants
    {
        public const String ProcessmapType = "ProcessMap";
    }
}
