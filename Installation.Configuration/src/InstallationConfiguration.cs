/*
 * Holds installer settings that are read from and written to an XML file with XmlSerializer. Most
 * wizard texts and flags are key/value entries in Values, exposed through read-only properties
 * that pass a fallback to the value list. LoadConfiguration builds an instance from a file, and
 * SaveConfiguration writes the current instance back to a file. Only public read/write members
 * round-trip through the XML: Values, VirtualDirectories, WebConfig, InstallerClasses, Folders and
 * DeleteItems. The get-only properties are computed on each read from Values and are never written
 * to the file.
 */
using System;
using System.Windows.Forms;
using System.IO;


using Beldavia.Installation;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Xml;
using Beldavia.Data;

namespace Installation.Configuration
{
/// <summary>
/// Implements IConfigurationList, so callers can look up settings by key through the two indexers
/// without knowing the concrete type.
/// </summary>
public class InstallationConfiguration : IConfigurationList
{
	/// <summary>
	/// Backing store for Values; it stays null until the getter first runs or the serializer
	/// assigns it.
	/// </summary>
	ApplicationConfigurationValueList _values = null;
	/// <summary>
	/// The getter creates an empty list when the field is null, so it never returns null, even
	/// after a caller sets it to null. Serialization goes through this getter, so a saved file
	/// always contains a Values element.
	/// </summary>
	public ApplicationConfigurationValueList Values
	{
		get
		{
			if(_values == null) _values = new ApplicationConfigurationValueList();
			return _values;
		}
		set{_values = value;}
	}
	/// <summary>
	/// Hands both the key and the fallback to the value list's indexer. XmlSerializer ignores
	/// indexers, so this adds nothing to the XML.
	/// </summary>
	public string this[string key, string defaultValue]
	{
		get
		{
			return Values[key, defaultValue];
		}
	}
	/// <summary>
	/// Delegates to the two-argument indexer with a null fallback, so callers get whatever the
	/// value list yields for a missing key with no default.
	/// </summary>
	public string this[string key]
	{
		get
		{
			return this[key, null];
		}
	}

	/// <summary>
	/// Uses the same lazy pattern as _values: null until first read or deserialization.
	/// </summary>
	VirtualDirectorySettingsList _virtualDirectories = null;
	/// <summary>
	/// The getter creates an empty list on demand, so code that adds entries never has to check for
	/// null.
	/// </summary>
	public VirtualDirectorySettingsList VirtualDirectories
	{
		get{if(_virtualDirectories == null) _virtualDirectories = new VirtualDirectorySettingsList(); return _virtualDirectories;}
		set{_virtualDirectories = value;}
	}

	/// <summary>
	/// Raw XML fragment carried through serialization as element content. Unlike the list
	/// properties it has no lazy default and stays null when the file has no WebConfig element.
	/// </summary>
	XmlElement _webConfig = null;
	public XmlElement WebConfig
	{
		set{_webConfig = value;}
		get
		{			
			return _webConfig;
		}
	}
	/// <summary>
	/// Serialized as a Folders element with one Folder child per string. The array stays null when
	/// it is absent from the file, so callers must check for null before iterating.
	/// </summary>
	[XmlArrayItem("Folder")]
	[XmlArray]
		public string[] Folders = null;
	/// <summary>
	/// Serialized as a DeleteItems wrapper with DeleteItem children. Like Folders, it is null
	/// rather than empty when the file omits it.
	/// </summary>
	[XmlArrayItem("DeleteItem")]
	[XmlArray]
		public string[] DeleteItems = null;

	/// <summary>
	/// Lazily created like the other lists, so a configuration without installer classes yields an
	/// empty list rather than null.
	/// </summary>
	InstallerClassList _installerClasses = null;
	public InstallerClassList InstallerClasses
	{
		get
		{
			if(_installerClasses == null)
			{
				_installerClasses = new InstallerClassList();
			}
			return _installerClasses;
		}
		set{_installerClasses = value;}
	}

	/// <summary>
	/// True only when the connection-string entry exists and is non-empty. For example, an entry
	/// with an empty string yields false, and a missing entry yields false through the null check.
	/// </summary>
	public bool InstallSettings_SelectCustomDatabase
	{
		get{return WebConfigKey_CustomDatabaseConnectionString!=null && WebConfigKey_CustomDatabaseConnectionString.Length > 0;}
	}


	/// <summary>
	/// bool.Parse accepts only "true" or "false" (case-insensitive, surrounding whitespace
	/// allowed). Any other stored text throws FormatException on every read, while a missing entry
	/// falls back to "false".
	/// </summary>
	public bool InstallSettings_PromptForLicenseFile
	{
		get{return bool.Parse(Values["InstallSettings_PromptForLicenseFile", "false"]);}
	}

	public string License_ProductName
	{
		get{return Values["License_ProductName", null];}
	}


	/// <summary>
	/// Returns the stored text with a null fallback; InstallSettings_SelectCustomDatabase is
	/// derived from this value.
	/// </summary>
	public string WebConfigKey_CustomDatabaseConnectionString
	{
		get{return Values["WebConfigKey_CustomDatabaseConnectionString", null];}
	}
	/// <summary>
	/// Returns the stored text with a null fallback, so callers must handle null when the file
	/// omits the key.
	/// </summary>
	public string WebConfigKey_CustomConfigPath
	{
		get{return Values["WebConfigKey_CustomConfigPath", null];}
	}

	public string ProductName
	{
		get{return Values["ProductName", "ImageVaultNET"];}
	}

	/// <summary>
	/// The "-1" fallback means a configuration without a CommandTimeout entry yields -1, for
	/// example to let callers tell that no timeout was configured.
	/// </summary>
	public int CommandTimeout
	{
		get
		{
			// The -1 initialisation only satisfies definite assignment, because TryParse always
			// writes ret through the out parameter.
			int ret = -1;
			int.TryParse(Values["CommandTimeout", "-1"], out ret);
			return ret;
		}
	}

	public string InstallProcedure_Welcome_TitleRow_1
	{
		get{return Values["InstallProcedure_Welcome_TitleRow_1", "Welcome to EPiServer module installation"];}
	}

	public string InstallProcedure_EnterSQLServer_TitleRow_2
	{
		get{return Values["InstallProcedure_EnterSQLServer_TitleRow_2", "Select the SQL server where you want to store the database."];}
	}

	public string InstallProcedure_EnterSQLServer_DefaultDatabaseName
	{
		// The fallback is an empty string rather than null, so the property yields "" when the key
		// is missing.
		get{return Values["InstallProcedure_EnterSQLServer_DefaultDatabaseName", ""];}
	}

	public string InstallProcedure_ReadyToInstall_TitleRow_2
	{
		get{return Values["InstallProcedure_ReadyToInstall_TitleRow_2", "Press finish to install ImageVault."];}
	}

	public string InstallProcedure_SelectWebServer_TitleRow_1
	{
		get{return Values["InstallProcedure_SelectWebServer_TitleRow_1", "EPiServer Installation"];}
	}

	public string InstallProcedure_SelectWebServer_TitleRow_2
	{
		get{return Values["InstallProcedure_SelectWebServer_TitleRow_2", "Select where the EPiServer installation is located."];}
	}

	public string Title
	{
		get{return Values["Title", "EPiServer module Installation"];}
	}

	/// <summary>
	/// The default message contains embedded newlines, so whatever shows it must render multi-line
	/// text.
	/// </summary>
	public string GreetingMessage
	{
		get{return Values["GreetingMessage", "This wizard will help you install ImageVaultNET for EPiServer 4.0.0.21 and above.\n\nPlease send an email to mailto:support@vendor.example if you have any problems with the installation.\n\nImageGlue.NET and Ghostscript will also be installed during the installation process.\n"];}
	}

	/// <summary>
	/// The long default is used only when Values has no LicenseMessage entry; a value stored in the
	/// XML file replaces it completely.
	/// </summary>
	public string LicenseMessage
	{
		get{return Values["LicenseMessage", 
"LICENSVILLKOR FÖR IMAGEVAULT, EPiSERVER 4.0x PROFESSIONAL™ VERSIONENVIKTIGT. LÄS IGENOM DE ALLMÄNNA VILLKOREN FÖR LICENSAVTALET NEDAN INNAN DU INSTALLERAR OCH ANVÄNDER PROGRAMMET. GENOM ATT DU INSTALLERAR, FRAMSTÄLLER EXEMPLAR AV, LADDAR NED, HAR TILLGÅNG TILL ELLER PÅ ANNAT SÄTT ANVÄNDER PROGRAMVARAN, ACCEPTERAR DU NEDANSTÅENDE LICENSVILLKOR OCH DETTA LICENSAVTAL BLIR DÄRIGENOM BINDANDE. OM DU INTE ACCEPTERAR NÅGOT VILLKOR RETURNERAR DU PROGRAMMET TILL DET FÖRETAG DÄR DU FICK DET MOT FULL ERSÄTTNING FÖR LICENSAVGIFTEN OCH ÅTERGÅNG AV KÖPET.Detta slutanvändaravtal (\"Avtalet\") är ett bindande avtal mellan slutanvändaren (\"Licenstagaren\") och Exempelbolaget HB (\"Ägaren\"). Avtalet reglerar installation och bruk av mjukvara identifierad ovan och inkluderar därmed programvara och eventuellt tillhörande medier, skriftligt material och \"online-\" eller elektronisk dokumentation (\"Programvaran\"). Programvaran omfattar även eventuella uppdateringar och tillägg till den ursprungliga Programvaran som tillhandahållits av Ägaren.Programvaran kan anpassas och vidareutvecklas. Sådan vidareutveckling skall bara göras av en av Ägaren auktoriserad utvecklare. Sådan utvecklare benämns i detta avtal \"Licensgivare\". Vidareutveckling och anpassning som tillhandahålls tillsammans med eller i anslutning till Programvaran skall regleras i särskilt avtal.Licenstagarens rättigheter och skyldigheter specificeras nedan och omfattar endast installation och användning av Programvaran enligt detta Avtal. Programvaran säljs inte, den licensieras. Äganderätten och samtliga ej uttryckligen upplåtna rättigheter till Programvaran kvarstår hos Ägaren. Programvaran skyddas av upphovsrättslagstiftning och internationella upphovsrättskonventioner samt andra immaterialrättsliga lagar och konventioner\n\n1.LICENSENS OMFATTNING \n\nDenna licens ger Licenstagaren rätt att - installera, använda, ha tillgång till, visa, köra eller på annat sätt interaktivt arbeta med ett exemplar av Programvaran, på en enskild dator, nätverksserver eller arbetsstation.För det fall att Programvaran tillhandahållits utan att vara fixerad till ett media, får Licenstagaren skapa en säkerhetskopia för arkiveringsändamål. Ägaren förbehåller sig samtliga rättigheter som inte uttryckligen beviljas.Programvaran kan anpassas och vidareutvecklas av en av Ägaren auktoriseradutvecklare. Sådan utvecklare benämns i detta avtal \"Licensgivare\". Ansvar och rättigheter vid vidareutveckling och anpassning av Programvaran skall regleras i särskilt avtal mellan Licenstagare och Licensgivare. I händelse av att sådant avtal ej träffats eller kommit till stånd, gäller att Licenstagaren endast har rätt att installera och använda en sådan utveckling i enlighet med detta avtal.2.KORT BESKRIVNING AV RÄTTIGHETER + BEGRÄNSNINGAR- Licenstagaren får ej hyra ut, leasa ut, låna ut, distribuera, återförsälja, vidareförsälja eller annars tillhandahålla Programvaran till annan mot eller utan ersättning annat än som en del av en fullständig överlåtelse av Programvaran.- Licenstagaren har inte, förutom vad som är uttryckligen tillåtet enligt lag, rätt att förändra, dekompilera eller på annat sätt utnyttja koden till Programvaran. Den första Licenstagaren av Programvaran har rätt att endast en gång göra en permanent överlåtelse av detta Avtal och denna Programvara direkt till en slutanvändare. Denna överlåtelse måste innehålla hela Programvaran (inklusive samtliga komponenter, media och skriftligt material, eventuella uppgraderingar) och köparen måste uttryckligen och skriftligen acceptera detta Avtal. Programvaran kan innehålla teknologi som gör det möjligt att dela applikationer mellan två eller fler datorer, även om applikationen endast är installerad på en av datorerna. Licenstagaren har rätt att använda denna teknologi, i enlighet med licens, tillsammans med Ägarens och Microsofts applikationsprodukter för flerpartskonferenser. 3.UPPSÄGNINGDetta Avtal gäller tills det att det sägs upp. Licenstagaren kan säga upp Avtalet när som helst. Avtalet upphör automatiskt att gälla, utan underrättelse, om Licenstagaren bryter mot något av villkoren i detta Avtal. I båda fall måste Licenstagaren förstöra samtliga exemplar av Programvaran och samtliga dess komponenter. 4.UPPHOVSRÄTT & IMMATERIALRÄTTÄgande-, varumärkes- och upphovsrättigheter till Programvaran  (inklusive, men utan begränsning till, avbilder, animationer, text och tillbehörsprogram (\"applets\") som inarbetats i Programvaran), medföljande skriftligt material och eventuella exemplar av  Programvaran, tillkommer Ägaren. Äganderätten och immaterialrättigheterna till det innehåll som Licenstagaren kan få tillgång till genom användning av Programvaran, tillkommer respektive ägare av innehållet och kan vara skyddat av upphovsrättslig lagstiftning eller andra immaterialrättsliga lagar och konventioner. Detta Avtal beviljar Licenstagaren inte några rättigheter att använda sådant innehåll.5.ANMÄRKNING OM SÄKERHETVid användning av Internet bör Licenstagaren särskilt uppmärksamma säkerhetsaspekterna. Säkerhetshål kan finnas eller upptäckas i standardprogram. Detta är särskilt vanligt i marknadsdominerande applikationer och plattformar. Ägaren och Licensgivaren uppmanar därför Licenstagaren att noga följa upp och bevaka utvecklingen på området, för att kunna förebygga och säkerställa säkerheten vid användning av Programvaran.Små fel eller misstag vid konfigurering och/eller installation kan förorsaka eller resultera i säkerhetsproblem.INTE UNDER NÅGRA OMSTÄNDIGHETER, INKLUSIVE OAKTSAMHET, SKALL ÄGARE ELLER LICENSGIVARE ANSES ERSÄTTNINGSSKYLDIGA FÖR DIREKTA ELLER INDIREKTA SKADOR SOM FÖLJER FRÅN ANVÄNDANDE ELLER OFÖRMÅGA ATT KUNNA ANVÄNDA PROGRAMVARAN. DETTA GÄLLER ÄVEN OM ÄGAREN ELLER LICENSGIVAREN SKULLE HA INFORMERATS OM MÖJLIGHETEN TILL SÅDANA SAMBAND. Denna fördelning av risken reflekteras i priset för licensen. Inte i något fall ska ersättning kunna överstiga kostnaden för Programvaran.6.BEGRÄNSAD GARANTI Licenstagaren åtar sig att innan installation och användning av Programvaran genomföra kontroll av funktionalitet, prestanda och kvalitet. Fel och brister kan inte uteslutas i Programvaran, och Licenstagaren är införstådd med att all installationoch användning  sker på Licenstagarens risk. ÄGARE OCH LICENSGIVARE ÅTAR SIG INGA DIREKTA ELLER INDIREKTA GARANTIÅTAGANDEN BETRÄFFANDE SÄLJBARHET ELLER LÄMPLIGHET FÖR SÄRSKILDA ÄNDAMÅL. SKULLE PROGRAMVARAN VISA SIG HA DEFEKTER MÅSTE LICENSTAGAREN STÅ FÖR HELA KOSTNADEN FÖR NÖDVÄNDIG SERVICE, REPARATION OCH  KORRIGERING. ÄGARE, LICENSGIVARE, DISTRIBUTÖR OCH ÅTERFÖRSÄLJARE GARANTERAR DÄRMED INTE ATT PROGRAMVARAN KOMMER ATT SVARA UPP MOT LICENSTAGARENS ÖNSKEMÅL, ELLER ATT DET KOMMER ATTFUNGERA UTAN AVBROTT, SÄKERT ELLER FELFRITT ELLER ATT BRISTER KOMMERATT KORRIGERAS.Förtydligande: EPiServer installeras tillsammans med programvaror från Microsoft. ElektroPosts begränsade garanti motsvarar därför de garantier Microsoft har för sina programvaror.7.BEGRÄNSAD SKADESTÅNDSSKYLDIGHETINTE UNDER NÅGRA OMSTÄNDIGHETER SKALL ÄGARE, LICENSGIVARE ELLER LEVERANTÖR BLI ELLER ANSES ERSÄTTNINGSSKYLDIGA FÖR SKADOR, INKLUSIVE DIREKTA OCH INDIREKTA UTGIFTER, FÖRLORAD INTÄKT, KAPITALFÖRLUST ELLER ANDRA SKADOR SOM HAR UPPSTÅTT VID ANVÄNDNING AV ELLER OFÖRMÅGA ATT ANVÄNDA PROGRAMVARAN. Denna allokering av risk reflekteras i priset för licensen att använda Programvaran. Inte i något fall skall ersättningen kunna överstiga kostnaden för denna licens.8.SUPPORTIngen support, uppgraderingar eller uppdateringar tillhandahålls under detta avtal. Support av Programvaran tillhandahålls inte av Ägaren, eller bolag ingående eller relaterade till Ägaren. Licenstagaren hänvisas till dokumentation och till Licensgivarens support.9.LAGVAL + TVISTELÖSNINGTvist avseende giltighet, tolkning, tillämplighet eller tillämpning av detta avtal samt därur härflytande rättsförhållanden skall slutligt avgöras enligt förenklat skiljeförfarande. Skiljeförfarandet skall äga rum i Sverige. Vid tolkning av detta avtal skall svensk lag tillämpas. 10.ÖVRIGTDetta Avtal konstituerar hela avtalet och alla överenskommelser mellan parterna samt ersätter alla tidigare förhandlingar, åtaganden och skrivelser i anslutning därtill.Ändringar eller tillägg till detta avtal skall för att vara gällande mellan parterna ske i skriftlig form.Om Licenstagaren har frågor om detta Avtal eller i övrigt önskar kontakt med Ägaren ombeds denne kontakta Exempelbolaget HB/ Exempelgatan 1/ 000 00 Exempelstad/ Sweden, phone +46 (0)000 00 00 00, fax +46 (0)000 00 00 01, mailto:support@vendor.example."];}
	}

	public string LicenseFileMessage
	{
		// Falls back to an empty string, so the property yields "" rather than null when the entry
		// is missing.
		get{return Values["LicenseFileMessage", ""];}
	}

	/// <summary>
	/// Reads the key InstallSettings_AllowCreateNewWebSite, which differs from the property name; a
	/// stored entry must use that key. bool.Parse throws on text other than true/false.
	/// </summary>
	public bool AllowCreateNewWebSite
	{
		get{return bool.Parse(Values["InstallSettings_AllowCreateNewWebSite", "false"]);}
	}

	/// <summary>
	/// XmlSerializer needs a public parameterless constructor to create instances during
	/// Deserialize. All lists start null and are created lazily by their getters.
	/// </summary>
	public InstallationConfiguration()
	{

	}

	/// <summary>
	/// Returns null, not an empty configuration, when the file does not exist, so callers must
	/// check the result. Deserialization or I/O exceptions are not caught here and propagate to the
	/// caller.
	/// </summary>
	public static InstallationConfiguration LoadConfiguration(string path)
	{
		// Builds the serializer for this type up front, even when the file turns out to be
		// missing.
		XmlSerializer ser = new XmlSerializer(typeof(InstallationConfiguration));
		InstallationConfiguration config = null;
		if(File.Exists(path))
		{		
			FileStream fs = null;		
			try
			{
				// Opened read-only, so loading never alters the file.
				fs= new FileStream(path, FileMode.Open, FileAccess.Read);
				config = (InstallationConfiguration)ser.Deserialize(fs);
			}
			finally
			{
				// Closes the stream in finally, so the file handle is released even when
				// Deserialize throws on malformed XML.
				if(fs!=null)fs.Close();
			}
		}		
		return config;
	}
	/// <summary>
	/// Writes this instance as XML, overwriting any existing file. Failures are logged rather than
	/// thrown, so the caller gets no signal that the save did not happen.
	/// </summary>
	public void SaveConfiguration(string path)
	{
		try
		{
			XmlSerializer ser = new XmlSerializer(typeof(InstallationConfiguration));
			FileStream fs = null;
			try
			{
				// FileMode.Create truncates an existing file, so a failure during Serialize can
				// leave a partly written or empty file behind.
				fs= new FileStream(path, FileMode.Create, FileAccess.Write);
				// Serialization reads every public getter; the lazy getters create empty lists
				// here, so the saved XML includes empty Values, VirtualDirectories and
				// InstallerClasses elements.
				ser.Serialize(fs, this);
			}
			finally
			{
				// Closes the stream even when Serialize fails, so the outer catch does not leave
				// the file locked.
				if(fs!=null)
					fs.Close();
			}
		}
		catch(Exception err)
		{
			// Any exception from creating the serializer, opening the file or writing is passed to
			// Log.Warn with its details and then swallowed.
			Log.Warn("Failed saving configuration", err);
		}
	}

}
}
