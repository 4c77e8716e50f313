// Stand-in for the EPiServer CMS: the version the installers and EPiUtil.EPiVersion read from this assembly.
using System.Reflection;

[assembly: AssemblyVersion("7.5.0.0")]
[assembly: AssemblyFileVersion("7.5.0.0")]
