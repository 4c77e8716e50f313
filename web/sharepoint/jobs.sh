#!/bin/bash
# Runs the jobs of the SharePoint site with curl against the running site, on the maps it makes (Main links to Sub;
# Empty is never saved):
#   bash web/server.sh start && bash web/sharepoint/jobs.sh
# (Mono restarts a site the moment its web.config or App_GlobalResources change, killing the request that changed
# them; the feature activation writes both, so server.sh runs this site without file watching.)
# Settings: PM_SHAREPOINT_PORT (default 8081). Each step prints what the site answered.
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
SITE="http://127.0.0.1:${PM_SHAREPOINT_PORT:-8081}"
LAYOUTS="$SITE/_layouts/ProcessMap"
JAR="$(mktemp)"

step() { printf '\n== %s\n' "$*"; }

# soap METHOD XML-BODY: calls the SOAP service (ProcessMapService.asmx).
soap() {
	curl -sS -H 'Content-Type: text/xml; charset=utf-8' -H "SOAPAction: \"http://beldavia.se/ProcessMap/v3/ProcessMapService/$1\"" \
		--data-binary "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><$1 xmlns=\"http://beldavia.se/ProcessMap/v3/ProcessMapService/\">$2</$1></soap:Body></soap:Envelope>" \
		"$LAYOUTS/ProcessMapService.asmx"
}

# json METHOD JSON-ARGS: calls the viewer web service (ProcessMapViewerService.asmx, JSON as the web parts call it).
json() {
	curl -sS -H 'Content-Type: application/json; charset=utf-8' --data-binary "$2" "$LAYOUTS/ProcessMapViewerService.asmx/$1"
	echo
}

# postback URL FIELD=VALUE...: loads a page and posts its form back with its view state and the given fields (what
# the browser would post); follows the redirect that answers a save. repost does the same from the page that the
# last postback answered (a second step on one page).
LAST="$(mktemp)"
trap 'rm -f "$JAR" "$LAST"' EXIT
postback() {
	curl -sS -c "$JAR" -b "$JAR" -o "$LAST" "$1"
	repost "$@"
}
repost() {
	local url="$1" name value
	local args=()
	shift
	for name in __VIEWSTATE __VIEWSTATEGENERATOR __EVENTVALIDATION; do
		value="$(grep -o "name=\"$name\" id=\"$name\" value=\"[^\"]*\"" "$LAST" | sed 's/.*value="//;s/"$//' || true)"
		[ -n "$value" ] && args+=(--data-urlencode "$name=$value")
	done
	for value in "$@"; do args+=(--data-urlencode "$value"); done
	curl -sS -L -c "$JAR" -b "$JAR" "${args[@]}" -o "$LAST" "$url"
	cat "$LAST"
}

xml_escape() { sed -e 's/&/\&amp;/g' -e 's/</\&lt;/g' -e 's/>/\&gt;/g' -e 's/"/\&quot;/g'; }
field() { sed -n "s/.* $1=\([^ ]*\).*/\1/p"; }

step "set up the site collection, activate the feature, make the list and the maps Main and Sub"
curl -sS "$SITE/setup.aspx?activate=1&list=Process%20Maps&map=Sub&description=The%20sub%20process"
MAIN_LINE="$(curl -sS "$SITE/setup.aspx?list=Process%20Maps&map=Main&description=The%20main%20process" | grep "^map ")"
echo "$MAIN_LINE"
MAIN="$SITE/Lists/ProcessMaps/Main"
SUB="$SITE/Lists/ProcessMaps/Sub"
LIST_ID="$(echo "$MAIN_LINE" | field ListId)"
ITEM_ID="$(echo "$MAIN_LINE" | field ItemId)"
UNIQUE_ID="$(echo "$MAIN_LINE" | field UniqueId)"

step "save the maps through the SOAP service and load Main back"
soap SaveProcessMap "<identifier>$SUB</identifier><xmlDefinition>$(xml_escape < "$HERE/jobs/sub.xml")</xmlDefinition>" | grep -o '<SaveProcessMapResult>[^<]*'
soap SaveProcessMap "<identifier>$MAIN</identifier><xmlDefinition>$(sed "s|{site}|$SITE|g" "$HERE/jobs/main.xml" | xml_escape)</xmlDefinition>" | grep -o '<SaveProcessMapResult>[^<]*'
soap LoadProcessMap "<identifier>$MAIN</identifier>" | grep -o '&lt;Text&gt;[^&]*' | sed 's/&lt;Text&gt;/loaded link or symbol text: /'

step "the map's image, resized, and a document type icon"
curl -sS -o /dev/null -w 'image: %{http_code} %{content_type} %{size_download} bytes\n' "$MAIN/ProcessMapImage.axd"
curl -sS -o /dev/null -w 'resized: %{http_code} %{content_type} %{size_download} bytes\n' "$MAIN/ProcessMapImage.axd?width=60&height=60&keepProportions=true"
curl -sS -o /dev/null -w 'icon: %{http_code} %{content_type} %{size_download} bytes\n' "$LAYOUTS/ProcessMapImage.axd?documentType=Word"

step "the start page: viewer, breadcrumb, description and link list web parts"
curl -sS "$SITE/default.aspx?map=$MAIN" | grep -o '<img id="Viewer_Image"[^>]*>\|<a href="javascript:[^"]*"\|ProcessMapViewer_Init([^)]*)\|<div id="[A-Za-z]*" class="pmWebPart">'

step "the viewer web service: the map, its links (all, and of symbol 0 with property Approved), descriptions"
json GetProcessMap "{\"mapUrl\":\"$MAIN\",\"clientID\":\"Viewer\",\"imageMapID\":\"Viewer_ImageMap\"}" | cut -c1-200
json GetProcessMapLinksForMap "{\"mapUrl\":\"$MAIN\",\"propertyList\":[]}"
json GetProcessMapLinksForSymbol "{\"mapUrl\":\"$MAIN\",\"symbolIndex\":0,\"propertyList\":[\"Approved\"]}"
json GetProcessMapOverviewDescription "{\"mapUrl\":\"$MAIN\"}"
json GetProcessMapLinkDescription "{\"mapUrl\":\"$MAIN\",\"symbolIndex\":0}"

step "administration: editor settings (templates 1 and 3, Bezier lines, grid 12)"
postback "$LAYOUTS/ProcessMapAdministration.aspx?section=EditorSettings" \
	'editorSettings$selSelectedTemplates=1' 'editorSettings$selSelectedTemplates=3' 'editorSettings$selSelectedLines=Bezier' \
	'editorSettings$selBackgroundColors=#FFFFFFFF' 'editorSettings$selTextColors=#FF000000' 'editorSettings$hf_lineColor=#FF0000FF' \
	'editorSettings$defaultLineType=Bezier' 'editorSettings$arrowSizeTextBox=7' 'editorSettings$gridModeDropDownBox=Hidden' \
	'editorSettings$gridSizeTextBox=12' 'editorSettings$allowedAdjustmentsCheckBoxList$1=ChangeFont' 'editorSettings$saveButton=OK' \
	| grep -o '<h2>[^<]*</h2>'

step "administration: viewer settings (always show the link menu)"
postback "$LAYOUTS/ProcessMapAdministration.aspx?section=ViewerSettings" \
	'viewerSettings$menuSettingsCheckBoxList$0=MenuAlwaysShow' 'viewerSettings$saveButton=OK' | grep -o '<h2>[^<]*</h2>'

step "administration: property settings (link properties Approved and Reviewed) and a property rule"
postback "$LAYOUTS/ProcessMapAdministration.aspx?section=PropertySettings" \
	'propertySettings$newPropertyTextBox=Approved' 'propertySettings$addPropertyButton=Add' > /dev/null
repost "$LAYOUTS/ProcessMapAdministration.aspx?section=PropertySettings" \
	'propertySettings$newPropertyTextBox=Reviewed' 'propertySettings$addPropertyButton=Add' | grep -o '<option[^>]*>[^<]*'
repost "$LAYOUTS/ProcessMapAdministration.aspx?section=PropertySettings" 'propertySettings$avaliablePropertiesListBox=Approved' \
	'propertySettings$avaliablePropertiesListBox=Reviewed' 'propertySettings$saveButton=OK' | grep -o '<h2>[^<]*</h2>'
postback "$LAYOUTS/ProcessMapAdministration.aspx?section=PropertyEditor" \
	"propertyEditor\$InputFormSection1\$InputFormControl1\$NameTextBox=Shadowed $(date +%H%M%S)" \
	'propertyEditor$InputFormSection1$InputFormControl1$ConditionTextBox=Approved' \
	'propertyEditor$InputFormSection1$InputFormControl1$ShadowCheckBox=on' 'propertyEditor$saveButton=OK' | grep -o '<td>Shadowed[^<]*</td>'

step "the saved configuration, read through the SOAP service"
soap GetConfiguration "" | grep -o '<\(ArrowSize\|GridSize\|GridMode\|DefaultLineType\|MenuAlwaysShow\|SelectedTemplates\|LinkProperties\|ChangeLineColor\|ChangeFont\)>.*</\(ArrowSize\|GridSize\|GridMode\|DefaultLineType\|MenuAlwaysShow\|SelectedTemplates\|LinkProperties\|ChangeLineColor\|ChangeFont\)>\|<Name>Shadowed[^<]*</Name>' | sed 's/></> </g'

step "the licence page (unlicensed)"
curl -sS "$LAYOUTS/ProcessMapAdministration.aspx?section=LicenseSettings" | grep -o 'The license could not be read[^<]*</br>[^<]*'

step "preview: set the preview page, then preview Main"
postback "$LAYOUTS/ProcessMapAdministration.aspx?section=OtherSettings" \
	'otherSettings$previewPageTextBox=default.aspx' 'otherSettings$saveButton=OK' | grep -o '<h2>[^<]*</h2>'
curl -sS -o /dev/null -w 'preview: %{http_code} -> %{redirect_url}\n' "$LAYOUTS/Preview.aspx?ListId=$LIST_ID&ItemId=$ITEM_ID"
curl -sS -L "$LAYOUTS/Preview.aspx?ListId=$LIST_ID&ItemId=$ITEM_ID" | grep -o '<img id="Viewer_Image"[^>]*>'

step "the editor and admin launchers (the client launch URL)"
curl -sS -o /dev/null -w 'editor: %{http_code} -> %{redirect_url}\n' "$LAYOUTS/ProcessMapEditor.aspx?ListId=$LIST_ID&ItemId=$ITEM_ID"
curl -sS -o /dev/null -w 'admin: %{http_code} -> %{redirect_url}\n' "$LAYOUTS/ProcessMapAdminClient.aspx"

step "short map link: resolve, then rewrite the maps' links to short links"
curl -sS -o /dev/null -w 'short link: %{http_code} -> %{redirect_url}\n' "$SITE/ProcessMap/$UNIQUE_ID/ProcessMapLink.axd"
curl -sS "$SITE/ProcessMap/RewriteUrls/ProcessMapLink.axd" | grep -o '<h1>[^<]*</h1>'
soap LoadProcessMap "<identifier>$MAIN</identifier>" | grep -o '&lt;Url&gt;[^&]*' | sed 's/&lt;Url&gt;/link of Main now: /'

step "edit mode of the start page: the editor parts as SyncChanges fills them; OK with Main and both link properties"
curl -sS "$SITE/default.aspx?edit=1" | grep -o '<input[^>]*\(MapToDisplayTextBox\|PropertyCheckBoxList\)[^>]*>'
postback "$SITE/default.aspx?edit=1" "Viewer_editorPart\$ctl00\$MapToDisplayTextBox=$MAIN" 'OkButton=OK' \
	'LinkList_ctl00_editorPart$ctl00$PropertyCheckBoxList$0=Approved' 'LinkList_ctl00_editorPart$ctl00$PropertyCheckBoxList$1=Reviewed' > /dev/null
echo "the next plain view:"
curl -sS "$SITE/default.aspx" | grep -o '<img id="Viewer_Image"[^>]*>\|<input type="hidden" id="LinkList_ctl00_Properties"[^>]*>'
echo "the links that the link list asks for (Main's links with one of these properties):"
json GetProcessMapLinksForMap "{\"mapUrl\":\"$MAIN\",\"propertyList\":[\"Approved\",\"Reviewed\"]}"

step "the link editor host (stand-in): the plug-ins' tabs, and what their ValidateURL answers"
curl -sS "$SITE/linkeditor.aspx" | grep -o '<h2>[^<]*</h2>\|<input type="text"[^>]*>\|<b>Path:</b>'
validate() { printf '%s %s: ' "$1" "${3:-(empty)}"; curl -sS -G "$SITE/linkeditor.aspx" --data-urlencode "plugin=$1" --data-urlencode "$2=$3" | grep -o '</button> [a-z]*' | cut -c11-; }
validate SharePointBeldaviaLinkEditorPlugin SharePointValueInputID "$MAIN"
validate SharePointBeldaviaLinkEditorPlugin SharePointValueInputID "http://example.com/Lists/ProcessMaps/Main"
validate CustomRelativeLinkPlugin SpRelativeLinkPluginInput "/relative"
validate CustomRelativeLinkPlugin SpRelativeLinkPluginInput ""

step "the item forms (stand-in for SharePoint's list forms): the map column of Main, and of a map not yet saved"
EMPTY_ID="$(curl -sS "$SITE/setup.aspx?list=Process%20Maps&map=Empty" | grep "^map " | field ItemId)"
IMG="$(curl -sS "$SITE/Lists/ProcessMaps/DispForm.aspx?ID=$ITEM_ID" | grep -o '<img[^>]*>')"
echo "$IMG"
curl -sS -o /dev/null -w 'its image: %{http_code} %{content_type} %{size_download} bytes\n' "$(echo "$IMG" | sed 's/.*src="\([^"]*\)".*/\1/')"
curl -sS "$SITE/Lists/ProcessMaps/EditForm.aspx?ID=$EMPTY_ID" | grep -o '<img[^>]*>'

step "feature deactivation takes the feature's web.config entries out; a new activation writes them back"
cp "$HERE/web.config" "$LAST"
curl -sS "$SITE/setup.aspx?deactivate=1" | grep "^feature"
echo "web.config lines taken out: $(diff "$LAST" "$HERE/web.config" | grep -c '^<')"
curl -sS "$SITE/setup.aspx?activate=1" | grep "^feature"
diff "$LAST" "$HERE/web.config" && echo "web.config is as before"
