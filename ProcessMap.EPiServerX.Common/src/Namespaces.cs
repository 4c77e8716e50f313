// Namespaces that files of this part import without using anything from them.
namespace ProcessMap.Server.Communication { }
