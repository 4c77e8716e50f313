// Namespaces that the code imports without using any of their types.
namespace ProcessMapEditor.Data.Entities { }
namespace ProcessMapEditor.ApplicationProtocol { }
