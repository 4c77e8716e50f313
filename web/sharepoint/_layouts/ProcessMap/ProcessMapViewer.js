// Client side of the ProcessMap web parts. The viewer web part calls ProcessMapViewer_Init; the image map of a map
// calls {viewer}_LoadProcessMap (drill-down), OpenLayerById (a symbol's link menu) and OpenSingleLink. Connected web
// parts registered their function names with the viewer: onMapLoad(viewerId, mapUrl, title),
// onSymbolClick(viewerId, mapUrl, symbolIndex) and onSymbolLostFocus(viewerId, mapUrl, symbolIndex).
var ProcessMapViewers = {};
var ProcessMapViewer_OpenLayer = null;

// Calls a method of the viewer web service (JSON) and hands its answer to done.
function ProcessMapViewer_Call(method, args, done) {
    var xhr = new XMLHttpRequest();
    xhr.open('POST', '/_layouts/ProcessMap/ProcessMapViewerService.asmx/' + method, true);
    xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
    xhr.onreadystatechange = function () {
        if (xhr.readyState == 4 && xhr.status == 200 && done) {
            done(JSON.parse(xhr.responseText).d);
        }
    };
    xhr.send(JSON.stringify(args));
}

function ProcessMapViewer_Fire(names, args) {
    for (var i = 0; i < names.length; i++) {
        var f = window[names[i]];
        if (typeof f == 'function') {
            f.apply(null, args);
        }
    }
}

function ProcessMapViewer_Init(id, s) {
    ProcessMapViewers[id] = s;
    window[id + '_LoadProcessMap'] = function (url) {
        url = decodeURIComponent(url.replace(/\+/g, ' '));
        ProcessMapViewer_Call('GetProcessMap', { mapUrl: url, clientID: id, imageMapID: id + '_ImageMap' }, function (m) {
            ProcessMapViewer_CloseLayer();
            s.title = m[0];
            s.mapUrl = m[3];
            document.getElementById(id + '_Title').textContent = m[0];
            document.getElementById(id + '_Map').innerHTML = '<img id="' + id + '_Image" src="' + m[1] + '" usemap="#' + id + '_ImageMap" border="0" />' + m[2];
            ProcessMapViewer_Fire(s.onMapLoad, [id, s.mapUrl, s.title]);
        });
    };
    // The editor part's browse button: the browser dialog answers through the callback named in its query.
    window[s.editorPartID + '_browseProcessMap'] = function (textBoxId) {
        window[s.editorPartID + '_selected'] = function (title, url) {
            document.getElementById(textBoxId).value = url;
        };
        window.open('/_layouts/ProcessMap/ProcessMapBrowserDialog.aspx?Callback=' + s.editorPartID + '_selected&url=' +
            encodeURIComponent(document.getElementById(textBoxId).value), '_blank', 'width=500,height=550,resizable=yes');
    };
    if (s.mapUrl) {
        window.addEventListener('load', function () {
            ProcessMapViewer_Fire(s.onMapLoad, [id, s.mapUrl, s.title]);
        });
    }
}

function OpenSingleLink(url, target) {
    window.open(url, target || '_self');
}

// Shows the link menu of a symbol (layer ids are "{viewer}_Layer{n}") and tells the connected parts.
function OpenLayerById(layerId, symbolIndex) {
    ProcessMapViewer_CloseLayer();
    var id = layerId.substring(0, layerId.lastIndexOf('_Layer'));
    var layer = document.getElementById(layerId);
    if (layer) {
        layer.className = 'pmLinkPopup';
    }
    ProcessMapViewer_OpenLayer = { id: id, layer: layer, symbolIndex: symbolIndex };
    ProcessMapViewer_Fire(ProcessMapViewers[id].onSymbolClick, [id, ProcessMapViewers[id].mapUrl, symbolIndex]);
}

function ProcessMapViewer_CloseLayer() {
    var open = ProcessMapViewer_OpenLayer;
    if (!open) {
        return;
    }
    ProcessMapViewer_OpenLayer = null;
    if (open.layer) {
        open.layer.className = 'pmLinkPopupHidden';
    }
    ProcessMapViewer_Fire(ProcessMapViewers[open.id].onSymbolLostFocus, [open.id, ProcessMapViewers[open.id].mapUrl, open.symbolIndex]);
}

document.addEventListener('click', function (e) {
    var open = ProcessMapViewer_OpenLayer;
    if (open && e.target.tagName != 'AREA' && !(open.layer && open.layer.contains(e.target))) {
        ProcessMapViewer_CloseLayer();
    }
});
