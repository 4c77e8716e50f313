// Namespaces that files of this part import without using anything from them.
namespace ProcessMap.Server.BuildingBlocks { }
namespace EPiServer.Framework.Configuration { }
namespace EPiServer.Util { }
