namespace Beldavia.DirectoryServices.IIs
{
    /// <summary>
    /// An IIS 6 web server as the installer host lists it: its root virtual folder.
    /// </summary>
    public class IIsWebServer
    {
        public IIsWebServer(IIsWebFolder rootVirtualDir)
        {
            RootVirtualDir = rootVirtualDir;
        }

        public IIsWebFolder RootVirtualDir { get; private set; }
    }

    /// <summary>
    /// An IIS 6 web folder: its folder on disk and its direct child web folders.
    /// </summary>
    public class IIsWebFolder
    {
        public IIsWebFolder(string physicalPath, params IIsWebFolder[] webFolders)
        {
            PhysicalPath = physicalPath;
            WebFolders = webFolders;
        }

        public string PhysicalPath { get; private set; }

        public IIsWebFolder[] WebFolders { get; private set; }
    }
}
