using System;
using System.Windows.Forms;
using Beldavia.Windows.Forms.Mvc;
using MindFusion.Diagramming;
using ProcessMap.Client;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;
using ProcessMapData = ProcessMapEditor.Data.V3.ProcessMap;

namespace ProcessMap3
{
    /// <summary>
    /// Model of the process map editor: the diagram being edited, the server data of this session
    /// (configuration, symbol templates, map XML) and the UI state the view shows. Every UI-state
    /// property raises its XxxChanged event when its value changes.
    /// </summary>
    public class ProcessMapEditorModel : IModel
    {
        #region Fields
        private readonly Diagram _diagram;
        private readonly ProcessMapData _processMap;
        private bool _processMapBound;
        private EditorConfiguration _configuration;
        private Diagram _clipboard;

        private Behavior _diagramBehavior = Behavior.Modify;
        private Cursor _diagramPointerCursor = Cursors.Default;
        private int _diagramZoomFactor = 100;
        private bool _rulerActiveState = true;
        private bool _snapToGridActiveState;
        private bool _gridActiveState;
        private GridStyle _gridStyle = GridStyle.Points;
        private int _gridSize;
        private int _formatHeight;
        private int _formatWidth;
        private bool _sizeControlEnabled;
        private bool _rotateEnabled;
        private bool _pasteEnabled;
        private bool _appModified;
        private LinkStyle? _selectionLinkStyle;
        private Shape _selectionHeadArrow;
        private Shape _selectionBaseArrow;
        private bool _isGroupPossible;
        private bool _isUngroupPossible;
        private bool _linkEditorButtonEnabled;
        private bool _altTextEnabled;
        private string _altText;
        private string _itemText;
        #endregion

        #region Events
        public event EventHandler DiagramBehaviorChanged;
        public event EventHandler DiagramPointerCursorChanged;
        public event EventHandler DiagramZoomFactorChanged;
        public event EventHandler RulerActiveStateChanged;
        public event EventHandler SnapToGridActiveStateChanged;
        public event EventHandler GridActiveStateChanged;
        public event EventHandler GridStyleChanged;
        public event EventHandler GridSizeChanged;
        public event EventHandler FormatHeightChanged;
        public event EventHandler FormatWidthChanged;
        public event EventHandler SizeControlEnabledChanged;
        public event EventHandler RotateEnabledChanged;
        public event EventHandler PasteEnabledChanged;
        public event EventHandler AppModifiedChanged;
        public event EventHandler SelectionLinkStyleChanged;
        public event EventHandler SelectionHeadArrowChanged;
        public event EventHandler SelectionBaseArrowChanged;
        public event EventHandler IsGroupPossibleChanged;
        public event EventHandler IsUngroupPossibleChanged;
        public event EventHandler LinkEditorButtonEnabledChanged;
        public event EventHandler AltTextEnabledChanged;
        public event EventHandler AltTextChanged;
        public event EventHandler ItemTextChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the diagram at once (the controller hooks its events in its constructor). The
        /// server data is fetched on first use, after DataFactory.Init has run.
        /// </summary>
        public ProcessMapEditorModel()
        {
            _diagram = new Diagram();
            _gridSize = (int)_diagram.GridSizeX;
            _processMap = new ProcessMapData(_diagram);
            FileName = ClientApplication.Filename;
        }
        #endregion

        #region Data properties
        /// <summary>
        /// The one diagram of the model's lifetime, shown by the view and saved as the map.
        /// </summary>
        public Diagram Diagram
        {
            get { return _diagram; }
        }

        /// <summary>
        /// The map name of this session; SaveDiagram replaces it with the name the server stored
        /// the map under.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The map XML the server sent at start for <see cref="FileName"/>; null for a new map or
        /// when the server could not be reached.
        /// </summary>
        public string MapXml
        {
            get { return DataFactory.Instance.InitObject != null ? DataFactory.Instance.InitObject.MapXml : null; }
        }

        /// <summary>
        /// The site's editor configuration sent at start; the default configuration when the
        /// server could not be reached.
        /// </summary>
        public EditorConfiguration Configuration
        {
            get
            {
                if (_configuration == null)
                {
                    InitObject initObject = DataFactory.Instance.InitObject;
                    _configuration = initObject != null && initObject.Configuration != null ? initObject.Configuration : new EditorConfiguration();
                }
                return _configuration;
            }
        }

        /// <summary>
        /// The map format bound to <see cref="Diagram"/>. On first use it is joined to the web
        /// service, and its symbol templates are the ones the server selected for this site (none
        /// when the server could not be reached).
        /// </summary>
        public ProcessMapData ProcessMapDataInstance
        {
            get
            {
                if (!_processMapBound)
                {
                    _processMapBound = true;
                    InitObject initObject = DataFactory.Instance.InitObject;
                    // Without the start data the server was not reached, and the map has no service.
                    _processMap.DataService = initObject != null ? DataFactory.Instance.DataService : null;
                    _processMap.SymbolTemplates = new ProcessMapItemTemplateList(
                        initObject != null && initObject.SelectedTemplates != null ? initObject.SelectedTemplates : new ProcessMapItemTemplate[0]);
                }
                return _processMap;
            }
        }

        /// <summary>
        /// The web service maps are loaded from and saved to.
        /// </summary>
        public IDataService ClientService
        {
            get { return DataFactory.Instance.DataService; }
        }

        /// <summary>
        /// An empty diagram that copies of the selection are taken against.
        /// </summary>
        public Diagram Clipboard
        {
            get { return _clipboard ?? (_clipboard = new Diagram()); }
        }

        /// <summary>
        /// The last copied selection; null while nothing can be pasted.
        /// </summary>
        public SelectionCopy NewClipboard { get; set; }

        #endregion

        #region UI state properties
        /// <summary>
        /// The current tool: modify, draw shapes or draw links.
        /// </summary>
        public Behavior DiagramBehavior
        {
            get { return _diagramBehavior; }
            set { Set(ref _diagramBehavior, value, DiagramBehaviorChanged); }
        }

        public Cursor DiagramPointerCursor
        {
            get { return _diagramPointerCursor; }
            set { Set(ref _diagramPointerCursor, value, DiagramPointerCursorChanged); }
        }

        /// <summary>
        /// Zoom in percent, kept between 10 and 200.
        /// </summary>
        public int DiagramZoomFactor
        {
            get { return _diagramZoomFactor; }
            set { Set(ref _diagramZoomFactor, Math.Max(10, Math.Min(200, value)), DiagramZoomFactorChanged); }
        }

        public bool RulerActiveState
        {
            get { return _rulerActiveState; }
            set { Set(ref _rulerActiveState, value, RulerActiveStateChanged); }
        }

        /// <summary>
        /// Items snap to the grid while this is on.
        /// </summary>
        public bool SnapToGridActiveState
        {
            get { return _snapToGridActiveState; }
            set
            {
                _diagram.AlignToGrid = value;
                Set(ref _snapToGridActiveState, value, SnapToGridActiveStateChanged);
            }
        }

        /// <summary>
        /// The grid is drawn while this is on.
        /// </summary>
        public bool GridActiveState
        {
            get { return _gridActiveState; }
            set
            {
                _diagram.ShowGrid = value;
                Set(ref _gridActiveState, value, GridActiveStateChanged);
            }
        }

        public GridStyle GridStyle
        {
            get { return _gridStyle; }
            set
            {
                _diagram.GridStyle = value;
                Set(ref _gridStyle, value, GridStyleChanged);
            }
        }

        /// <summary>
        /// The grid spacing, the same on both axes.
        /// </summary>
        public int GridSize
        {
            get { return _gridSize; }
            set
            {
                _diagram.GridSizeX = value;
                _diagram.GridSizeY = value;
                Set(ref _gridSize, value, GridSizeChanged);
            }
        }

        public int FormatHeight
        {
            get { return _formatHeight; }
            set
            {
                // Raised even for an unchanged value: the view may have blanked the box for a mixed selection.
                _formatHeight = value;
                Raise(FormatHeightChanged);
            }
        }

        public int FormatWidth
        {
            get { return _formatWidth; }
            set
            {
                // Raised even for an unchanged value: the view may have blanked the box for a mixed selection.
                _formatWidth = value;
                Raise(FormatWidthChanged);
            }
        }

        public bool SizeControlEnabled
        {
            get { return _sizeControlEnabled; }
            set { Set(ref _sizeControlEnabled, value, SizeControlEnabledChanged); }
        }

        public bool RotateEnabled
        {
            get { return _rotateEnabled; }
            set { Set(ref _rotateEnabled, value, RotateEnabledChanged); }
        }

        public bool PasteEnabled
        {
            get { return _pasteEnabled; }
            set { Set(ref _pasteEnabled, value, PasteEnabledChanged); }
        }

        /// <summary>
        /// The map has changes that are not saved.
        /// </summary>
        public bool AppModified
        {
            get { return _appModified; }
            set { Set(ref _appModified, value, AppModifiedChanged); }
        }

        /// <summary>
        /// The link style all selected links share; null when they differ.
        /// </summary>
        public LinkStyle? SelectionLinkStyle
        {
            get { return _selectionLinkStyle; }
            set { Set(ref _selectionLinkStyle, value, SelectionLinkStyleChanged); }
        }

        /// <summary>
        /// The head arrow all selected links share; null when they differ.
        /// </summary>
        public Shape SelectionHeadArrow
        {
            get { return _selectionHeadArrow; }
            set { Set(ref _selectionHeadArrow, value, SelectionHeadArrowChanged); }
        }

        /// <summary>
        /// The base arrow all selected links share; null when they differ.
        /// </summary>
        public Shape SelectionBaseArrow
        {
            get { return _selectionBaseArrow; }
            set { Set(ref _selectionBaseArrow, value, SelectionBaseArrowChanged); }
        }

        public bool IsGroupPossible
        {
            get { return _isGroupPossible; }
            set { Set(ref _isGroupPossible, value, IsGroupPossibleChanged); }
        }

        public bool IsUngroupPossible
        {
            get { return _isUngroupPossible; }
            set { Set(ref _isUngroupPossible, value, IsUngroupPossibleChanged); }
        }

        public bool LinkEditorButtonEnabled
        {
            get { return _linkEditorButtonEnabled; }
            set { Set(ref _linkEditorButtonEnabled, value, LinkEditorButtonEnabledChanged); }
        }

        public bool AltTextEnabled
        {
            get { return _altTextEnabled; }
            set { Set(ref _altTextEnabled, value, AltTextEnabledChanged); }
        }

        public string AltText
        {
            get { return _altText; }
            set { Set(ref _altText, value, AltTextChanged); }
        }

        public string ItemText
        {
            get { return _itemText; }
            set { Set(ref _itemText, value, ItemTextChanged); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Stores the value and raises the change event when it differs from the old one.
        /// </summary>
        private void Set<T>(ref T field, T value, EventHandler changed)
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            Raise(changed);
        }

        private void Raise(EventHandler changed)
        {
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
