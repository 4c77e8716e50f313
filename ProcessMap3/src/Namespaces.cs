// Namespaces the editor's files import without using any of their types. An empty namespace only
// exists for the assembly that declares it, so they are declared here.
namespace ProcessMap3.Model { }
namespace ProcessMap3.Services { }
namespace ProcessMap3.ExtensionMethods { }
namespace ProcessMap3.AppTheme { }
namespace ProcessMap.Client.Services { }
namespace ProcessMap.Client.Models { }
namespace ProcessMap.Client.Dtos { }
namespace ProcessMapEditor.Data.Entities { }
namespace Beldavia.Core.Http { }
namespace Beldavia.Core.Diagnostics { }
namespace MindFusion.Common { }
namespace MindFusion.Diagramming.Layout { }
namespace DevComponents.DotNetBar.SuperGrid { }
