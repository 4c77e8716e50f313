// Namespaces that the editor imports without using any of their types.
namespace ProcessMap.Client.Services { }
namespace ProcessMap.Client.Models { }
namespace ProcessMap.Client.Dtos { }
