// ProcessMap property: the functions that the image map of a rendered map calls. A symbol with one link calls
// OpenSingleLink (or, for a link to another map, {map}_LoadProcessMap); a symbol with several links calls
// OpenLayerById, which shows its link menu (the div "{map}_Layer{n}") where the user clicked.
var pmLastClick = { x: 0, y: 0 };

document.addEventListener('mousedown', function (e) {
    pmLastClick = { x: e.pageX, y: e.pageY };
    if (!e.target.closest || !e.target.closest('.pmLinkPopup, area')) {
        pmCloseLayers();
    }
});

document.addEventListener('DOMContentLoaded', function () {
    var maps = document.getElementsByTagName('map');
    for (var i = 0; i < maps.length; i++) {
        var name = maps[i].name || maps[i].id;
        if (/_Map$/.test(name)) {
            window[name.replace(/_Map$/, '_LoadProcessMap')] = function (url, target) {
                OpenSingleLink(decodeURIComponent(url.replace(/\+/g, ' ')), target);
            };
        }
    }
});

function OpenSingleLink(url, target) {
    window.open(url, target || '_self');
}

function OpenLayerById(layerId, symbolIndex) {
    pmCloseLayers();
    var layer = document.getElementById(layerId);
    if (layer) {
        layer.className = 'pmLinkPopup';
        layer.style.left = pmLastClick.x + 'px';
        layer.style.top = pmLastClick.y + 'px';
    }
}

function pmCloseLayers() {
    var open = document.querySelectorAll('.pmLinkPopup');
    for (var i = 0; i < open.length; i++) {
        open[i].className = 'pmLinkPopupHidden';
    }
}
