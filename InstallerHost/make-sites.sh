#!/bin/bash
# Makes the sample IIS sites for the installer host in ./sites beside this script (the host's
# "Microsoft.Web.Administration.SitesFile" setting points at sites/sites.xml): each a folder with a
# web.config and a bin/episerver.dll carrying the EPiServer version. Site4 (4.61) lies below the
# configured version range, Site52 (5.2 R2, UI and theme providers) and Site75 (7.5) inside it.
set -euo pipefail
cd "$(dirname "$0")"
rm -rf sites
mkdir -p sites
sites="$PWD/sites"
DB='Data Source=127.0.0.1;Initial Catalog=dbEPiServer;User ID=episerver;Password=episerver;Connect Timeout=3'

make_site() { # name version web.config-body
  mkdir -p "$sites/$1/bin"
  echo "[assembly: System.Reflection.AssemblyVersion(\"$2\")]" > "$sites/$1/bin/version.cs"
  mcs -nologo -target:library -out:"$sites/$1/bin/episerver.dll" "$sites/$1/bin/version.cs"
  rm "$sites/$1/bin/version.cs"
  printf '<?xml version="1.0" encoding="utf-8"?>\n<configuration>\n%s\n</configuration>\n' "$3" > "$sites/$1/web.config"
}

make_site Site4 4.61.0.0 '  <appSettings><add key="EPsConnection" value="'"$DB"'" /></appSettings>'

make_site Site52 5.2.375.236 '  <appSettings><add key="EPsConnection" value="'"$DB"'" /></appSettings>
  <episerver xmlns="http://EPiServer.Configuration.EPiServerSection">
    <sites><site siteId="Site52"><siteSettings uiUrl="http://127.0.0.1/ui/" /></site></sites>
    <virtualPath>
      <providers>
        <add name="UI" physicalPath="'"$sites"'/Site52/UI" />
        <add name="App_Themes_Default" physicalPath="'"$sites"'/Site52/App_Themes/Blue" />
      </providers>
    </virtualPath>
  </episerver>
  <runtime>
    <assemblyBinding xmlns="urn:schemas-microsoft-com:asm.v1">
      <dependentAssembly>
        <assemblyIdentity name="log4net" publicKeyToken="669e0ddf0bb1aa2a" culture="neutral" />
        <bindingRedirect oldVersion="1.2.0.0-1.2.10.0" newVersion="1.2.10.0" />
      </dependentAssembly>
      <dependentAssembly>
        <assemblyIdentity name="EPiServer" publicKeyToken="8fe83dea738b45b7" culture="neutral" />
        <bindingRedirect oldVersion="4.0.0.0-4.65535.65535.65535" newVersion="5.1.422.4" />
      </dependentAssembly>
    </assemblyBinding>
  </runtime>'

make_site Site75 7.5.394.2 '  <configSections>
    <section name="episerver" type="EPiServer.Configuration.EPiServerSection, EPiServer" />
    <section name="episerver.framework" type="EPiServer.Framework.Configuration.EPiServerFrameworkSection, EPiServer" />
  </configSections>
  <connectionStrings><add name="EPiServerDB" connectionString="'"$DB"'" /></connectionStrings>
  <episerver xmlns="http://EPiServer.Configuration.EPiServerSection">
    <sites><site siteId="Site75"><siteSettings uiUrl="http://127.0.0.1/EPiServer/CMS/" /></site></sites>
  </episerver>
  <episerver.framework>
    <appData basePath="App_Data" />
    <virtualPathProviders>
      <add name="ProtectedAddons" type="EPiServer.Web.Hosting.VirtualPathNonUnifiedProvider, EPiServer" physicalPath="[appDataPath]\Modules\_Protected" />
    </virtualPathProviders>
  </episerver.framework>'
mkdir -p "$sites/Site75/App_Data/Modules/_Protected"

cat > sites/sites.xml <<'EOF'
<sites>
  <site name="Site4"><application path="/"><virtualDirectory path="/" physicalPath="Site4" /></application></site>
  <site name="Site52"><application path="/"><virtualDirectory path="/" physicalPath="Site52" /></application></site>
  <site name="Site75"><application path="/"><virtualDirectory path="/" physicalPath="Site75" /></application></site>
</sites>
EOF
echo "Sample sites made in $sites"
