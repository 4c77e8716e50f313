// Namespaces Program.cs imports; nothing is resolved from them.
namespace ProcessMap.Admin.Views { }
namespace ProcessMap.Admin.Models { }
namespace ProcessMap.Admin.Controllers { }
