namespace Beldavia.Core { }
