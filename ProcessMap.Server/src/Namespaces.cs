// Namespaces that files of this part import without using anything from them.
namespace Beldavia.Configuration { }
namespace Beldavia.Extensions.Collections { }
