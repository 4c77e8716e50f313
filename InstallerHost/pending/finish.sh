#!/bin/bash
# Lands the installer parts of issue 14 once Beldavia may reference the IIS stand-in and stubs/EPiServer may take
# EPiServer.Framework's configuration section. Run from the repository root: bash InstallerHost/pending/finish.sh
set -euo pipefail
P="$(dirname "$0")"
grep -q Microsoft.Web.Administration Beldavia/Beldavia.csproj || sed -i '0,/<\/Project>/s|</Project>|  <ItemGroup>\n    <ProjectReference Include="..\\stubs\\Microsoft.Web.Administration\\Microsoft.Web.Administration.csproj" />\n  </ItemGroup>\n</Project>|' Beldavia/Beldavia.csproj
mv "$P/InstallationBaseClass.cs" Beldavia/src/Installation/
if grep -rq 'class EPiServerFrameworkSection' stubs/EPiServer/src; then rm "$P/EPiServerFrameworkSection.cs"; else mv "$P/EPiServerFrameworkSection.cs" stubs/EPiServer/src/; fi
mkdir -p tests/ProcessMap.Tests/Installers && mv "$P/InstallerHostTests.cs" tests/ProcessMap.Tests/Installers/
grep -q InstallerHost.csproj tests/ProcessMap.Tests/ProcessMap.Tests.csproj || sed -i '0,/<ProjectReference /s|    <ProjectReference |    <ProjectReference Include="..\\..\\InstallerHost\\InstallerHost.csproj" />\n&|' tests/ProcessMap.Tests/ProcessMap.Tests.csproj
rm -r "$P"
dotnet sln ProcessMap.sln add 001_EPiServerInstallation/EPiServerInstallation.csproj 002_EPiServer75Installation/EPiServer75Installation.csproj InstallerHost/InstallerHost.csproj
