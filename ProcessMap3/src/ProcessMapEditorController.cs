/*
 * Connects an editor view to the diagram in its model. The constructor subscribes handlers to
 * diagram events, and those handlers keep the model's selection state up to date: link style,
 * arrow shapes, item text, alt text and which buttons are enabled. Public methods do the work the
 * view asks for, such as restyling, resizing, aligning, grouping, copying and pasting, and saving
 * or loading the diagram. Most methods loop over Model.Diagram.Selection.Items, branch on
 * ShapeNode or DiagramLink, and finish with RefreshDiagramView. An undoable edit snapshots the
 * selection with GetNewUndoCommandList before it changes anything, then merges the records into
 * one undo step with ExecuteUndoCommandList. LastCommand holds the undo-history position from
 * construction or the last save, so CheckIfModified can tell whether the diagram has changed
 * since.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;
using Beldavia.Windows.Forms.Mvc;
using ProcessMap3.Commands;
using ProcessMap3.Controls;
using ProcessMap3.Resources;
using ProcessMapEditor.Data.V3;
using ShapeNode = MindFusion.Diagramming.ShapeNode;
using StringAlignment = System.Drawing.StringAlignment;
using Brush = MindFusion.Drawing.Brush;
using Pen = MindFusion.Drawing.Pen;
using SolidBrush = MindFusion.Drawing.SolidBrush;
using DrawItemEventArgs = MindFusion.Diagramming.DrawItemEventArgs;
using Command = MindFusion.Diagramming.Commands.Command;

namespace ProcessMap3
{
    /// <summary>
    /// The view is stored in View, and the model is passed to the base Controller. Every method
    /// reaches the diagram through Model.Diagram.
    /// </summary>
    public class ProcessMapEditorController : Controller<IProcessMapEditorView, ProcessMapEditorModel>
    {
        /// <summary>
        /// CheckHelpFile assigns this property. It becomes "en", or the UI language's two-letter
        /// code when a help file exists for that language.
        /// </summary>
        public string Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                _culture = value;
            }
        }
        #region Private members

        /// <summary>
        /// Stays empty until CheckHelpFile or the Culture setter assigns it.
        /// </summary>
        private string _culture = "";

        /// <summary>
        /// The selection's top-left corner as of the previous SelectionMoving event. A value of -1
        /// means no earlier event in the current drag, so the first event only records a position
        /// and shifts nothing.
        /// </summary>
        private float _tempSelectionStartX = -1;
        private float _tempSelectionStartY = -1;
        /// <summary>
        /// Start of a multi-item move as seen by SelectionMoved. Links are shifted there only when
        /// both values differ from -1, and SelectionMoved resets them to -1 afterward.
        /// </summary>
        private float _selectionStartX = -1;
        private float _selectionStartY = -1;

        /// <summary>
        /// Null means keep-ratio mode is off. Otherwise it holds the active shape's KeepRatio value
        /// from before the mode forced it to true, so DeactivateKeepRatioResizeMode can put it
        /// back.
        /// </summary>
        private bool? _keepRatioResizeModeStartValue = null;
        /// <summary>
        /// Centre of the active item, captured by ActivateCenterResizeMode. Diagram_NodeModifying
        /// moves the node back to this centre while _centerResizeModeActive is true.
        /// </summary>
        private float _centerResizeModeItemCenterX;
        private float _centerResizeModeItemCenterY;
        private bool _centerResizeModeActive;
        /// <summary>
        /// Lazily filled cache behind TransparentbackgroundImage. It stays null until the first
        /// successful load.
        /// </summary>
        private Image _transparentbackgroundImage;
        /// <summary>
        /// Sorts the selection into three cases by its outline element templates. Each element that
        /// is not IsDefault counts as user defined. A selected item that is not a ShapeNode counts
        /// as default. Example: one shape with a custom-coloured outline plus one link gives Some;
        /// only custom-outlined shapes give All; an empty selection, or one with no custom element,
        /// gives None.
        /// </summary>
        public ShapesUserDefinedOutline GetUserDefinedOutlineInSelection()
        {
            var anyUserDefined = false;
            var anyDefault = false;

            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var shapeNode = (ShapeNode)selectedItem;

                    foreach (var template in shapeNode.Shape.Outline)
                    {
                        if (IsDefault(template))
                        {
                            anyDefault = true;
                        }
                        else
                        {
                            anyUserDefined = true;
                        }
                    }
                }
                else
                {
                    anyDefault = true;
                }
            }

            // Any user-defined element rules out None. Whether a default element was also seen
            // then decides between Some and All.
            if (anyUserDefined)
            {
                return anyDefault ? ShapesUserDefinedOutline.Some : ShapesUserDefinedOutline.All;
            }
            return ShapesUserDefinedOutline.None;
        }

        #endregion

        #region Public members

        /// <summary>
        /// Result of GetUserDefinedOutlineInSelection: every checked outline element is user
        /// defined, a mix, or none is.
        /// </summary>
        public enum ShapesUserDefinedOutline { All, Some, None }

        #endregion

        #region Constructor

        /// <summary>
        /// LastCommand is taken from the undo history before any handler is attached.
        /// CheckIfModified therefore treats the state at construction as unmodified until
        /// SaveDiagram moves the baseline.
        /// </summary>
        public ProcessMapEditorController(IProcessMapEditorView view, ProcessMapEditorModel model)
            : base(model)
        {
            View = view;
            LastCommand = this.Model.Diagram.UndoManager.History.NextUndo;
            SetEvents();
        }

        #endregion

       
        #region Methods

        /// <summary>
        /// Subscribes the handlers that keep model state in step with diagram activity. Called
        /// once, from the constructor.
        /// </summary>
        private void SetEvents()
        {
            Model.Diagram.LinkCreated += Diagram_LinkCreated;
            Model.Diagram.NodeCreated += Diagram_NodeCreated;
            Model.Diagram.DestinationAnchorChanged += Diagram_DestinationAnchorChanged;
            Model.Diagram.SelectionChanged += Diagram_SelectionChanged;
            Model.Diagram.DrawAdjustmentHandles += diagram_DrawAdjustmentHandles;
            Model.Diagram.NodeDeleting += Diagram_NodeDeleting;
            Model.Diagram.SelectionMoving += Diagram_SelectionMoving;
            Model.Diagram.SelectionMoved += Diagram_SelectionMoved;
            // A zoom change recomputes the diagram bounds, so the scrollable area still covers
            // both the visible view and every item.
            Model.DiagramZoomFactorChanged += (s, e) => AdjustDiagramBounds();
            Model.Diagram.NodeModifying += Diagram_NodeModifying;
        }
        /// <summary>
        /// Before a shape is deleted, each link attached to it is moved onto the Dummy node with
        /// its control points kept. The link stays in the diagram with a free end where the shape
        /// used to be.
        /// </summary>
        void Diagram_NodeDeleting(object sender, NodeValidationEventArgs e)
        {
            if (e.Node is ShapeNode)
                DetachAllLinks((ShapeNode)e.Node);
        }
        /// <summary>
        /// Runs when a drag of several items ends. Any remaining offset since _selectionStartX/Y is
        /// applied to the selected links through MoveItem. Example: start (10,20) and final bounds
        /// (15,20) give dx 5, dy 0. All four position markers are then reset to -1, so the next
        /// drag starts without a stale origin.
        /// </summary>
        void Diagram_SelectionMoved(object sender, EventArgs e)
        {
            //only multiple select movings
            if (Model.Diagram.Selection.Items.Count > 1 && (_selectionStartX != -1 && _selectionStartY != -1))
            {
                float dx = Model.Diagram.Selection.Bounds.X - _selectionStartX;
                float dy = Model.Diagram.Selection.Bounds.Y - _selectionStartY;
                // Only links are shifted here. MoveItem moves only their free ends, meaning points
                // on a DummyNode, and nodes are left alone.
                foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
                {
                    if (selectedItem is DiagramLink)
                    {
                        MoveItem(selectedItem, selectedItem.GetBounds().X + dx, selectedItem.GetBounds().Y + dy);
                    }
                }
            }

            // Resetting to -1 makes the first SelectionMoving event of the next drag record a
            // position without shifting anything.
            _tempSelectionStartX = -1;
            _tempSelectionStartY = -1;
            _selectionStartX = -1;
            _selectionStartY = -1;
            // Redraws so the shifted links appear at once.
            RefreshDiagramView();
        }

        /// <summary>
        /// Runs at every step of a drag. For a multi-item selection, each link is shifted by how
        /// far the selection bounds moved since the previous step. Example: previous X 100, current
        /// X 104 gives dx 4, added to each free link point. A single selected item is left entirely
        /// to the diagram.
        /// </summary>
        void Diagram_SelectionMoving(object sender, ValidationEventArgs e)
        {
            //only multiple select movings
            if (Model.Diagram.Selection.Items.Count > 1 && (_tempSelectionStartX != -1 && _tempSelectionStartY != -1))
            {
                float dx = Model.Diagram.Selection.Bounds.X - _tempSelectionStartX;
                float dy = Model.Diagram.Selection.Bounds.Y - _tempSelectionStartY;
                foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
                {
                    if (selectedItem is DiagramLink)
                    {
                        MoveItem(selectedItem, selectedItem.GetBounds().X + dx, selectedItem.GetBounds().Y + dy);
                    }
                }
            }
            // Records the current corner as the reference for the next step, whether or not this
            // step shifted anything.
            _tempSelectionStartX = Model.Diagram.Selection.Bounds.X;
            _tempSelectionStartY = Model.Diagram.Selection.Bounds.Y;
            RefreshDiagramView();
        }

        /// <summary>
        /// Rebuilds everything in the model that depends on the selection: resize options, shared
        /// link style, arrow shapes, whether grouping is possible, button enablement, alt text and
        /// item text.
        /// </summary>
        void Diagram_SelectionChanged(object sender, EventArgs e)
        {
            // withRatio turns true if any shape's template fixes an aspect ratio. unResizableItem
            // starts true and turns false once a shape without KeepRatio is seen. An empty
            // selection or a links-only selection leaves it true.
            bool withRatio = false;
            bool unResizableItem = true;
            // Turns true when any shape is a group's main node or uses a resizable template. It
            // becomes Model.SizeControlEnabled.
            bool eitherResizableOrGroup = false;
            LinkStyle? linkStyle;
            linkStyle = new LinkStyle?();
            bool firstLinkFound = false;

            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var shapeNode = (ShapeNode)selectedItem;

                    if (!shapeNode.Constraints.KeepRatio)
                        unResizableItem = false;

                    if (ShapeTemplateHasRatio(shapeNode))
                        withRatio = true;

                    // Only a ProcessItem Tag has a template. Group main nodes and untagged shapes
                    // have none.
                    var template = shapeNode.Tag is ProcessItem ? ((ProcessItem) shapeNode.Tag).ProcessMapTemplate : null;
                    if ((shapeNode.Tag != null && shapeNode.Tag.Equals(ProcessItemTag.GroupTag)) || (template != null && template.Resizable))
                        eitherResizableOrGroup = true;
                }
                else if (selectedItem is DiagramLink)
                {
                    // The first link sets the style and marks firstLinkFound. A later link with a
                    // different style clears it to null, and it stays null because firstLinkFound
                    // keeps the first branch from running again. Example: Cascading, Cascading,
                    // Polyline gives null. With no links it also stays null.
                    if (!linkStyle.HasValue && !firstLinkFound)
                    {
                        linkStyle = ((DiagramLink)selectedItem).Style;
                        firstLinkFound = true;
                    }
                    else if (linkStyle.HasValue && ((DiagramLink)selectedItem).Style != linkStyle.Value)
                    {
                        linkStyle = null;
                    }
                }
            }

            View.SetKeepAspectRatio(unResizableItem, withRatio);
            Model.SizeControlEnabled = eitherResizableOrGroup;
            Model.SelectionLinkStyle = linkStyle;
            // Searches links only. The result is null when selected links have different head or
            // base shapes, or when no link is selected.
            Model.SelectionHeadArrow =
                (Shape)GetSelectionProperty(false, true, "HeadShape");
            Model.SelectionBaseArrow =
                (Shape)GetSelectionProperty(false, true, "BaseShape");

            // Grouping needs at least two selected items. Ungrouping needs the active item to be a
            // group's main node, which carries GroupTag.
            Model.IsGroupPossible = Model.Diagram.Selection.Items.Count > 1;
            Model.IsUngroupPossible = Model.Diagram.ActiveItem != null && Model.Diagram.ActiveItem.Tag != null &&
                                      Model.Diagram.ActiveItem.Tag.Equals(ProcessItemTag.GroupTag);

            //LinkEditorButtonEnabled
            if (Model.Diagram.Selection.Items.Count == 1 && Model.Diagram.Selection.Items[0] is ShapeNode &&
                Model.Diagram.Selection.Items[0].Tag != null &&
                ((ProcessItem)Model.Diagram.Selection.Items[0].Tag).ProcessMapTemplate != null &&
                !((ProcessItem)Model.Diagram.Selection.Items[0].Tag).ProcessMapTemplate.LinksDisabled)
            {
                Model.LinkEditorButtonEnabled = true;
            }
            else
            {
                Model.LinkEditorButtonEnabled = false;
            }

            //not in linkframes
            if (CheckIfDiagramLinkIsInSelection())
            {
                Model.AltTextEnabled = false;
                Model.LinkEditorButtonEnabled = false;
            }
            else
            {
                Model.AltTextEnabled = true;
            }

            // With an empty selection, AltText and ItemText keep their previous values.
            if (Model.Diagram.Selection.Items.Count > 0)
            {
                // Alt text is shown only when every selected shape has the same tooltip. It is
                // read from the first item, which must be a shape; otherwise the field is cleared.
                if (Model.AltTextEnabled && CheckAltTextValue(Model.Diagram.Selection.Items))
                {
                    if (Model.Diagram.Selection.Items[0] is ShapeNode)
                    {
                        var shapeNode = Model.Diagram.Selection.Items[0] as ShapeNode;
                        if (shapeNode != null)
                        {
                            Model.AltText = shapeNode.ToolTip;
                        }
                    }
                }
                else
                {
                    Model.AltText = "";
                }

                // CheckTextValue compares both shapes and links, so a mixed selection shows text
                // only when every item has the same text.
                if (CheckTextValue(Model.Diagram.Selection.Items))
                {
                    if (Model.Diagram.Selection.Items[0] is ShapeNode)
                    {
                        var shapeNode = Model.Diagram.Selection.Items[0] as ShapeNode;
                        if (shapeNode != null) Model.ItemText = shapeNode.Text;
                    }
                    else if (Model.Diagram.Selection.Items[0] is DiagramLink)
                    {
                        var link = Model.Diagram.Selection.Items[0] as DiagramLink;
                        if (link != null) Model.ItemText = link.Text;
                    }
                }
                else
                {
                    Model.ItemText = "";
                }
            }
        }

        void Diagram_DestinationAnchorChanged(object sender, AnchorPointEventArgs e)
        {
        }

        /// <summary>
        /// Runs when the user draws a shape. The matching symbol template is found by comparing its
        /// Id, as a string, with the shape's Shape.Id. The node is tagged with a new ProcessItem,
        /// its size is clamped to the template's limits and aspect ratio, and then the template is
        /// applied. If no template matches, the node keeps its tag and size, but the document is
        /// still marked modified.
        /// </summary>
        void Diagram_NodeCreated(object sender, NodeEventArgs e)
        {
            // Puts DrawShapes back in place after the creation, so the user can keep drawing the
            // same kind of shape.
            Model.DiagramBehavior = Behavior.DrawShapes;
            var shapeNode = ((ShapeNode)e.Node);

            // set TAG
            foreach (ProcessMapItemTemplate template in Model.ProcessMapDataInstance.SymbolTemplates)
            {
                if (template.Id.ToString() == shapeNode.Shape.Id)
                {
                    var processItem = new ProcessItem();
                    processItem.ProcessMapTemplate = template;
                    shapeNode.Tag = processItem;

                    // Minimum limits are applied before maximum limits, so a maximum below the
                    // minimum wins. Example: minimum width 50, maximum width 40, drawn width 30
                    // ends at 50 and then 40. The (int) casts drop fractional limits.
                    if (shapeNode.Bounds.Width < template.MinimumWidth)
                    {
                        SetNodeWidth(shapeNode, (int)template.MinimumWidth, false);
                    }
                    if (shapeNode.Bounds.Height < template.MinimumHeight)
                    {
                        SetNodeHeight(shapeNode, (int)template.MinimumHeight, false);
                    }
                    if (shapeNode.Bounds.Width > template.MaximumWidth)
                    {
                        SetNodeWidth(shapeNode, (int)template.MaximumWidth, false);
                    }
                    if (shapeNode.Bounds.Height > template.MaximumHeight)
                    {
                        SetNodeHeight(shapeNode, (int)template.MaximumHeight, false);
                    }

                    // AspectRatio is width divided by height, and the larger side is reduced to
                    // match it. Example: ratio 2 on 100x80 gives widthRatio 50, which is below 80,
                    // so the node becomes 100x50. Ratio 2 on 100x40 gives widthRatio 50, which is
                    // not below 40, so the width becomes 80 and the node 80x40.
                    if (template.AspectRatio > 0)
                    {
                        var rectangle = shapeNode.Bounds;
                        var heightRatio = shapeNode.Bounds.Height * template.AspectRatio;
                        var widthRatio = shapeNode.Bounds.Width / template.AspectRatio;

                        if (widthRatio < shapeNode.Bounds.Height)
                        {
                            rectangle.Height = widthRatio;
                            shapeNode.SetRect(rectangle, false);
                        }
                        else
                        {
                            rectangle.Width = heightRatio;
                            shapeNode.SetRect(rectangle, false);
                        }
                    }

                    // A template that is not resizable overrides all the sizing above. The node
                    // gets exactly the template minimum, but never less than 2 units per side, at
                    // its current location.
                    if (!template.Resizable)
                    {
                        SizeF size = new SizeF(Math.Max(template.MinimumWidth, 2), Math.Max(template.MinimumHeight, 2));
                        shapeNode.Bounds = new RectangleF(shapeNode.Bounds.Location, size);
                    }

                    // ApplyTemplate runs after all sizing is done. break stops at the first
                    // matching template.
                    template.ApplyTemplate(shapeNode);
                    break;
                }
            }

            Model.AppModified = true;
        }

        /// <summary>
        /// Runs when the user draws a link. It keeps DrawLinks as the current behaviour, shapes the
        /// new link by its style, and marks the document modified.
        /// </summary>
        void Diagram_LinkCreated(object sender, LinkEventArgs e)
        {
            Model.DiagramBehavior = Behavior.DrawLinks;
            DiagramLink link = e.Link;
            // A cascading link is routed once when created. AutoRoute is set to false for every
            // link right after, so that route stays until one of the Reroute methods runs.
            if (link.Style == LinkStyle.Cascading)
            {
                link.Route();
                link.AutoRoute = true;
            }
            else if (link.Style == LinkStyle.Polyline)
            {
                // A new polyline link starts as a single straight segment.
                link.SegmentCount = 1;
            }

            link.AutoRoute = false;
            // The library's handles are hidden. diagram_DrawAdjustmentHandles draws the link
            // handles instead.
            link.HandlesStyle = HandlesStyle.Invisible;
            Model.AppModified = true;
        }

        /// <summary>
        /// Draws a 1.8-unit square centred on each control point of a link. An end attached to a
        /// real node is filled red; points in between and ends on a DummyNode are filled white.
        /// Example: a three-point link whose origin is a shape and whose destination is the Dummy
        /// node gets point 0 red and points 1 and 2 white. Items that are not links are skipped.
        /// </summary>
        private static void diagram_DrawAdjustmentHandles(object sender, DrawItemEventArgs e)
        {
            DiagramLink diagramLink = e.Item as DiagramLink;

            if (diagramLink == null)
                return;

            System.Drawing.Pen borderPen = new System.Drawing.Pen(Color.Black, 0.5f);
            System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(Color.White);
            System.Drawing.Brush connectionBrush = new System.Drawing.SolidBrush(Color.Red);

            for (int i = 0; i < diagramLink.ControlPoints.Count; i++)
            {
                System.Drawing.Brush brush;
                if (!(diagramLink.Destination is DummyNode) && i == diagramLink.ControlPoints.Count - 1)
                {
                    brush = connectionBrush;
                }
                else if (!(diagramLink.Origin is DummyNode) && i == 0)
                {
                    brush = connectionBrush;
                }
                else
                {
                    brush = backBrush;
                }
                e.Graphics.DrawRectangle(borderPen,
                    diagramLink.ControlPoints[i].X - 0.9f,
                    diagramLink.ControlPoints[i].Y - 0.9f,
                    1.8f, 1.8f);
                e.Graphics.FillRectangle(brush,
                    diagramLink.ControlPoints[i].X - 0.9f,
                    diagramLink.ControlPoints[i].Y - 0.9f,
                    1.8f, 1.8f);
            }

            // The pen and brushes are created on every call, so they are disposed here at the end.
            borderPen.Dispose();
            backBrush.Dispose();
            connectionBrush.Dispose();
        }

        /// <summary>
        /// Moves every link end that sits on the node onto the diagram's Dummy node. The control
        /// points are copied before the end is swapped and written back afterward, then
        /// UpdateFromPoints runs, so the link keeps its geometry. A link that starts and ends on
        /// the same node has both ends moved.
        /// </summary>
        private void DetachAllLinks(ShapeNode node)
        {
            var eventLinks = node.GetAllLinks();
            PointCollection points;
            foreach (DiagramLink link in eventLinks)
            {
                if (link.Origin == node)
                {
                    points = link.ControlPoints.Clone();
                    link.Origin = Model.Diagram.Dummy;
                    link.ControlPoints.Clear();
                    link.ControlPoints.AddRange(points);
                    link.UpdateFromPoints();
                }
                if (link.Destination == node)
                {
                    points = link.ControlPoints.Clone();
                    link.Destination = Model.Diagram.Dummy;
                    link.ControlPoints.Clear();
                    link.ControlPoints.AddRange(points);
                    link.UpdateFromPoints();
                }
            }
        }

        /// <summary>
        /// Sets every outline element of the node's shape to the given width. This happens only if
        /// at least one element already has an explicit width, where -1 means unset. The Shape is
        /// cloned first, so the change applies to this node's own copy and leaves other nodes that
        /// use the same Shape object unchanged.
        /// </summary>
        private static void SyncShapeWidth(ShapeNode shapeNode, float width)
        {
            bool sync = false;
            var template = shapeNode.Shape.Outline;
            foreach (ElementTemplate et in template)
            {
                if (et.Width != -1)
                {
                    sync = true;
                    break;
                }
            }
            if (sync)
            {
                shapeNode.Shape = (Shape)shapeNode.Shape.Clone();
                template = shapeNode.Shape.Outline;
                foreach (ElementTemplate et in template)
                {
                    et.Width = width;
                }
            }
        }

        /// <summary>
        /// Same pattern as SyncShapeWidth, with DashStyle.Custom as the "not set" value. Runs only
        /// if some element has a non-Custom dash style, and then sets every element on a cloned
        /// Shape.
        /// </summary>
        private static void SyncShapeDashStyle(ShapeNode shapeNode, DashStyle dashStyle)
        {
            bool sync = false;
            var template = shapeNode.Shape.Outline;
            foreach (ElementTemplate et in template)
            {
                if (et.DashStyle != DashStyle.Custom)
                {
                    sync = true;
                    break;
                }
            }
            if (sync)
            {
                shapeNode.Shape = (Shape)shapeNode.Shape.Clone();
                template = shapeNode.Shape.Outline;
                foreach (ElementTemplate et in template)
                {
                    et.DashStyle = dashStyle;
                }
            }
        }

        /// <summary>
        /// Forces KeepRatio on the active shape while a resize runs. The original value is saved
        /// only on the first call, so repeated calls while the mode is active keep the real value
        /// and not the forced true.
        /// </summary>
        internal void ActivateKeepRatioResizeMode()
        {
            if (Model.Diagram.ActiveItem != null && Model.Diagram.ActiveItem is ShapeNode)
            {
                if (!_keepRatioResizeModeStartValue.HasValue)
                {
                    //save value for reference
                    _keepRatioResizeModeStartValue = ((ShapeNode)Model.Diagram.ActiveItem).Constraints.KeepRatio;
                }
                ((ShapeNode)Model.Diagram.ActiveItem).Constraints.KeepRatio = true;
            }
        }

        /// <summary>
        /// Writes the saved value onto whichever shape is active when this is called. The saved
        /// value is cleared in every case, so the next activation captures a fresh one.
        /// </summary>
        internal void DeactivateKeepRatioResizeMode()
        {
            if (_keepRatioResizeModeStartValue.HasValue && Model.Diagram.ActiveItem != null && Model.Diagram.ActiveItem is ShapeNode)
            {
                ((ShapeNode)Model.Diagram.ActiveItem).Constraints.KeepRatio = _keepRatioResizeModeStartValue.Value; 
            }
            _keepRatioResizeModeStartValue = null;
        }

        /// <summary>
        /// Stores the active shape's centre. Example: bounds (10,20,40,30) give a centre of
        /// (30,35). Without an active ShapeNode the mode stays off.
        /// </summary>
        internal void ActivateCenterResizeMode()
        {
            if (Model.Diagram.ActiveItem != null && Model.Diagram.ActiveItem is ShapeNode)
            {
                _centerResizeModeItemCenterX = Model.Diagram.ActiveItem.GetBounds().X 
                                                 + Model.Diagram.ActiveItem.GetBounds().Width/2;
                _centerResizeModeItemCenterY = Model.Diagram.ActiveItem.GetBounds().Y 
                                                 + Model.Diagram.ActiveItem.GetBounds().Height/2;
                _centerResizeModeActive = true;
            }
        }

        /// <summary>
        /// Only stops the re-centring. The stored centre is overwritten at the next activation.
        /// </summary>
        internal void DeactivateCenterResizeMode()
        {
            _centerResizeModeActive = false;
        }

        /// <summary>
        /// A null or empty language falls back to "en". An unknown culture name makes the
        /// CultureInfo constructor throw. Only the calling thread's UI culture is changed.
        /// </summary>
        internal static void InitializeUICulture(string language)
        {
            CultureInfo ci = !string.IsNullOrEmpty(language) ? new CultureInfo(language) : new CultureInfo("en");
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// While centre-resize is on, each resize step moves the node so its centre returns to the
        /// stored point. Example: centre (30,35) and a new size of 60x40 place the node at (0,15).
        /// Afterward the model's size fields are set to the active shape's bounds, cut to whole
        /// numbers.
        /// </summary>
        void Diagram_NodeModifying(object sender, EventArgs e)
        {
            if (_centerResizeModeActive)
            {
                if (Model.Diagram.ActiveItem != null && Model.Diagram.ActiveItem is ShapeNode)
                {
                    MoveItem(Model.Diagram.ActiveItem,
                    _centerResizeModeItemCenterX - (Model.Diagram.ActiveItem.GetBounds().Width / 2),
                    _centerResizeModeItemCenterY - (Model.Diagram.ActiveItem.GetBounds().Height / 2));
                    View.DiagramRefresh();
                }
            }

            ShapeNode shapeNode = Model.Diagram.ActiveItem as ShapeNode;

            if (shapeNode != null)
            {
                Model.FormatHeight = (int)shapeNode.Bounds.Height;
                Model.FormatWidth = (int)shapeNode.Bounds.Width;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds a rectangle that holds every item, adds a 6-unit margin to its width and height,
        /// and joins it with the visible view area. Because the union starts from RectangleF.Empty,
        /// the origin is always included. Example: one item at (10,10,50,50) gives (0,0,60,60),
        /// then (0,0,66,66).
        /// </summary>
        public void AdjustDiagramBounds()
        {
            RectangleF viewBounds = View.DiagramViewBounds;

            RectangleF items = RectangleF.Empty;

            foreach (DiagramItem item in Model.Diagram.Items)
            {
                items = RectangleF.Union(items, item.GetBounds());
            }
            items.Width = items.Width + 6;
            items.Height = items.Height + 6;
            Model.Diagram.Bounds = RectangleF.Union(viewBounds, items);
        }

        /// <summary>
        /// An outline element counts as default only when all three values are unset: empty colour,
        /// Custom dash style, and width -1.
        /// </summary>
        private static bool IsDefault(ElementTemplate template)
        {
            return template.Color.IsEmpty && template.DashStyle == DashStyle.Custom && template.Width == -1;
        }

        /// <summary>
        /// Searches both shapes and links for the named property.
        /// </summary>
        public object GetSelectionProperty(string propertyName)
        {
            return GetSelectionProperty(true, true, propertyName);
        }

        /// <summary>
        /// Reads a property by reflection from each selected item of the searched kinds. Returns
        /// the one shared value, or null when values differ. Asking to search a kind that lacks the
        /// property throws ArgumentException, even if no item of that kind is selected. Values are
        /// compared with Equals. Example: two links with the same HeadShape return it; different
        /// shapes return null.
        /// </summary>
        public object GetSelectionProperty(bool searchShapes, bool searchLinks, string propertyName)
        {
            PropertyInfo shapeProperty = null;
            PropertyInfo linkProperty = null;

            if (searchShapes)
            {
                shapeProperty = typeof(ShapeNode).GetProperty(propertyName);
                if (shapeProperty == null)
                {
                    throw new ArgumentException("Instructed to search shapes, but no property with name " +
                        "'" + propertyName + "' exists in ShapeNode");
                }
            }

            if (searchLinks)
            {
                linkProperty = typeof(DiagramLink).GetProperty(propertyName);
                if (linkProperty == null)
                {
                    throw new ArgumentException("Instructed to search links, but no property with name " +
                        "'" + propertyName + "' exists in DiagramLink");
                }
            }

            object valueFound = null;
            object currentValue;

            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                // An item that is neither a shape nor a link keeps currentValue null, which clears
                // valueFound.
                currentValue = null;

                if (selectedItem is ShapeNode)
                {
                    if (!searchShapes)
                        continue;
                    currentValue = shapeProperty.GetValue(selectedItem, null);
                }
                else if (selectedItem is DiagramLink)
                {
                    if (!searchLinks)
                        continue;
                    currentValue = linkProperty.GetValue(selectedItem, null);
                }

                // A mismatch is checked only against a non-null earlier value. A null value
                // therefore restarts the comparison instead of ending it.
                if (valueFound != null && !valueFound.Equals(currentValue))
                {
                    return null;
                }

                valueFound = currentValue;
            }

            return valueFound;
        }

        /// <summary>
        /// Nested form of the selection search over both shapes and links. For example, it can read
        /// a property of an item's Pen instead of the item itself.
        /// </summary>
        public object GetSelectionProperty(string propertyName, string parentProperty)
        {
            return GetSelectionProperty(true, true, propertyName, parentProperty);
        }

        /// <summary>
        /// Reads parentProperty from each selected item, then propertyName from that parent value,
        /// and returns the shared result or null. As in the flat search, a null result restarts the
        /// comparison rather than ending it.
        /// </summary>
        public object GetSelectionProperty(bool searchShapes, bool searchLinks, string propertyName,
            string parentProperty)
        {
            PropertyInfo shapeProperty = null;
            PropertyInfo linkProperty = null;
            PropertyInfo propertyInfo = null;

            Type propertyType = null;
            if (searchShapes)
            {
                shapeProperty = typeof(ShapeNode).GetProperty(parentProperty);
                if (shapeProperty == null)
                {
                    throw new ArgumentException("Instructed to search shape nodes, but no property with " +
                        "name '" + propertyName + "' exists in ShapeNode");
                }
                propertyType = shapeProperty.GetType();
            }

            if (searchLinks)
            {
                linkProperty = typeof(DiagramLink).GetProperty(parentProperty);
                if (linkProperty == null)
                {
                    throw new ArgumentException("Instructed to search links, but no property with " +
                        "name '" + parentProperty + "' exists in DiagramLink");
                }
                if (propertyType == null)
                {
                    propertyType = linkProperty.GetType();
                }
            }

            if (propertyType == null)
            {
                throw new NullReferenceException("Type for parent property " + parentProperty + " was not found");
            }

            object valueFound = null;

            object currentValue;
            object parentValue;

            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                currentValue = null;
                parentValue = null;

                if (selectedItem is ShapeNode)
                {
                    if (!searchShapes)
                        continue;
                    parentValue = shapeProperty.GetValue(selectedItem, null);
                    // The inner PropertyInfo is looked up once, from the runtime type of the first
                    // parent value. It is then reused for every later item, whether shape or link.
                    if (propertyInfo == null)
                    {
                        propertyInfo = parentValue.GetType().GetProperty(propertyName);
                    }
                    currentValue = propertyInfo.GetValue(parentValue, null);
                }
                else if (selectedItem is DiagramLink)
                {
                    if (!searchLinks)
                        continue;
                    parentValue = linkProperty.GetValue(selectedItem, null);
                    if (propertyInfo == null)
                    {
                        propertyInfo = parentValue.GetType().GetProperty(propertyName);
                    }
                    currentValue = propertyInfo.GetValue(parentValue, null);
                }

                if (valueFound != null && !valueFound.Equals(currentValue))
                {
                    return null;
                }

                valueFound = currentValue;
            }

            return valueFound;
        }

        /// <summary>
        /// Changes only the style new links are drawn with. Existing links keep theirs.
        /// </summary>
        public void SetDefaultLinkStyle(LinkStyle style)
        {
            Model.Diagram.LinkStyle = style;
        }

        /// <summary>
        /// Wraps the colour in a solid brush and uses the same fill path as any other brush.
        /// </summary>
        public void SetBrushColorToSelected(Color color)
        {
            SetBrushToSelected(new SolidBrush(color));
        }

        /// <summary>
        /// For shapes, the pen is copied by serializing and deserializing it, so this node stops
        /// sharing it before the colour changes. The pen's brush is then dropped, leaving a plain
        /// colour. Each link gets new line and head pens that keep only their old widths, plus a
        /// solid brush of the same colour.
        /// </summary>
        public void SetPenColorToSelected(Color color)//pen
        {
            foreach (object selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var shap = (ShapeNode) selectedItem;
                    shap.Pen = GraphicObject.Deserialize(Pen.Serialize(shap.Pen)) as Pen;
                    shap.Pen.Color = color;
                    shap.Pen.Brush = null;
                }
                else if (selectedItem is DiagramLink)
                {
                    ((DiagramLink) selectedItem).Pen = new Pen(color, ((DiagramLink) selectedItem).Pen.Width);
                    ((DiagramLink) selectedItem).HeadPen = new Pen(color, ((DiagramLink) selectedItem).HeadPen.Width);
                    ((DiagramLink) selectedItem).Brush = new SolidBrush(color);
                }
            }
            RefreshDiagramView();
        }

        /// <summary>
        /// Shapes get a cloned pen before its brush is replaced. Links get new line and head pens
        /// built from the brush at their old widths, and the brush becomes the link's fill too.
        /// </summary>
        public void SetPenBrushToSelected(Brush brush)//pen
        {
            foreach (object selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var shap = (ShapeNode)selectedItem;
                    shap.Pen = (Pen)shap.Pen.Clone();
                    shap.Pen.Brush = brush;
                }
                else if (selectedItem is DiagramLink)
                {
                    ((DiagramLink)selectedItem).Pen = new Pen(brush, ((DiagramLink)selectedItem).Pen.Width);
                    ((DiagramLink)selectedItem).HeadPen = new Pen(brush, ((DiagramLink)selectedItem).HeadPen.Width);
                    ((DiagramLink)selectedItem).Brush = brush;
                }
            }
            RefreshDiagramView();
        }

        /// <summary>
        /// Fills the selection with the brush. A shape's own image is removed, and any image in its
        /// Shape template is removed from a cloned Shape, so only the brush remains and other nodes
        /// using the original Shape keep their image.
        /// </summary>
        public void SetBrushToSelected(Brush brush)
        {
            foreach (object selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    if (((ShapeNode)selectedItem).Image != null)
                        ((ShapeNode)selectedItem).Image = null;

                    if (((ShapeNode)selectedItem).Shape.Image != null)
                    {
                        ((ShapeNode)selectedItem).Shape = (Shape)((ShapeNode)selectedItem).Shape.Clone();
                        ((ShapeNode)selectedItem).Shape.Image = null;
                    }

                    ((ShapeNode)selectedItem).Brush = brush;
                }
                else if (selectedItem is DiagramLink)
                {
                    ((DiagramLink)selectedItem).Brush = brush;
                }
            }
            RefreshDiagramView();
        }
        /// <summary>
        /// A fully transparent solid brush, with alpha 0, puts TransparentbackgroundImage behind
        /// the diagram. Any other brush removes the background image, including one set through
        /// SetBackgroundImage.
        /// </summary>
        public void SetBrushToBackground(Brush brush)
        {
            if (brush is SolidBrush && (brush as SolidBrush).Color.A == 0)
            {
                Model.Diagram.BackgroundImage = TransparentbackgroundImage;
                Model.Diagram.BackBrush = brush;
            }
            else
            {
                Model.Diagram.BackgroundImage = null;
                Model.Diagram.BackBrush = brush;
            }
            
            RefreshDiagramView();
        }

        /// <summary>
        /// Only shapes get the image. A null align leaves each shape's alignment as it was.
        /// </summary>
        public void SetImageToSelected(Image image, MindFusion.Drawing.ImageAlign? align)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    ((ShapeNode)selectedItem).Image = image;
                    if (align.HasValue)
                    {
                        ((ShapeNode)selectedItem).ImageAlign = align.Value;
                    }
                }
            }
            RefreshDiagramView();
        }

        /// <summary>
        /// Null or missing arguments leave that part of the pen unchanged. Each shape's pen is
        /// cloned before editing, so only that node changes. Link pens are edited in place, and a
        /// new width goes to the head pen too.
        /// </summary>
        public void SetLineStyleToSelected(float? width, DashStyle? dashStyle, float[] dashPattern, LineJoin? lineJoin)
        {
            foreach (object selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var shap = (ShapeNode)selectedItem;
                    shap.Pen = (Pen)shap.Pen.Clone();
                    if (width.HasValue)
                    {
                        shap.Pen.Width = width.Value;
                    }
                    if (dashPattern != null)
                    {
                        shap.Pen.CompoundArray = dashPattern;
                    }
                    if (dashStyle.HasValue)
                    {
                        shap.Pen.DashStyle = dashStyle.Value;
                    }
                    if (lineJoin.HasValue)
                    {
                        shap.Pen.LineJoin = lineJoin.Value;
                    }
                }
                else if (selectedItem is DiagramLink)
                {
                    if (width.HasValue)
                    {
                        ((DiagramLink)selectedItem).Pen.Width = width.Value;
                        ((DiagramLink)selectedItem).HeadPen.Width = width.Value;
                    }
                    if (dashPattern != null)
                    {
                        ((DiagramLink)selectedItem).Pen.CompoundArray = dashPattern;
                    }
                    if (dashStyle.HasValue)
                    {
                        ((DiagramLink)selectedItem).Pen.DashStyle = dashStyle.Value;
                    }
                    if (lineJoin.HasValue)
                    {
                        ((DiagramLink)selectedItem).Pen.LineJoin = lineJoin.Value;
                    }
                }
            }
            RefreshDiagramView();
        }

        /// <summary>
        /// Each selected item gets its own new shadow brush. The offsets are in diagram units.
        /// </summary>
        public void SetShadow(Color color, int offsetX, int offsetY)
        {
            foreach (object selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    ((ShapeNode)selectedItem).ShadowBrush = new SolidBrush(color);
                    ((ShapeNode)selectedItem).ShadowOffsetX = offsetX;
                    ((ShapeNode)selectedItem).ShadowOffsetY = offsetY;
                }
                else if (selectedItem is DiagramLink)
                {
                    ((DiagramLink)selectedItem).ShadowBrush = new SolidBrush(color);
                    ((DiagramLink)selectedItem).ShadowOffsetX = offsetX;
                    ((DiagramLink)selectedItem).ShadowOffsetY = offsetY;
                }
            }
            RefreshDiagramView();
        }

        /// <summary>
        /// A null align keeps the diagram's current background alignment.
        /// </summary>
        public void SetBackgroundImage(Image image, MindFusion.Drawing.ImageAlign? align)
        {
            Model.Diagram.BackgroundImage = image;
            if (align.HasValue)
            {
                Model.Diagram.BackgroundImageAlign = align.Value;
            }
            RefreshDiagramView();
        }

        /// <summary>
        /// Both grid spacings are set together, followed by one redraw.
        /// </summary>
        public void SetGridSize(float gridSizeX, float gridSizeY)
        {
            Model.Diagram.GridSizeX = gridSizeX;
            Model.Diagram.GridSizeY = gridSizeY;
            RefreshDiagramView();
        }

        /// <summary>
        /// Goes back to select-and-modify mode with the default cursor. It undoes the Cross cursor
        /// set by CreateShape and CreateArrow.
        /// </summary>
        public void SetModify()
        {
            Model.DiagramBehavior = Behavior.Modify;
            Model.DiagramPointerCursor = Cursors.Default;
            RefreshDiagramView();
        }

        /// <summary>
        /// A null shape format or null link style leaves that kind unchanged. Every selected shape
        /// is given the same StringFormat object. No redraw is done here.
        /// </summary>
        public void SetStringFormatToSelected(StringFormat shapeTextFormat, LinkTextStyle? linkTextFormat)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    if (shapeTextFormat != null)
                    {
                        ((ShapeNode)selectedItem).TextFormat = shapeTextFormat;
                    }
                }
                else if (selectedItem is DiagramLink)
                {
                    if (linkTextFormat != null)
                    {
                        ((DiagramLink)selectedItem).TextStyle = linkTextFormat.Value;
                    }
                }
            }
        }

        /// <summary>
        /// A null shape, or a null or zero size, leaves that part of each link unchanged. The
        /// model's arrow selection is updated for any non-null shape, even if no link was selected.
        /// </summary>
        public void SetArrowHeadToSelected(Shape head, Shape end, float? headSize, float? endSize)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is DiagramLink)
                {
                    if (head != null)
                    {
                        ((DiagramLink)selectedItem).HeadShape = head;
                    }
                    if (headSize != null && headSize.Value != 0)
                    {
                        ((DiagramLink)selectedItem).HeadShapeSize = headSize.Value;
                    }
                    if (end != null)
                    {
                        ((DiagramLink)selectedItem).BaseShape = end;
                    }
                    if (endSize != null && endSize.Value != 0)
                    {
                        ((DiagramLink)selectedItem).BaseShapeSize = endSize.Value;
                    }
                }
            }

            if (head != null)
            {
                Model.SelectionHeadArrow = head;
            }
            if (end != null)
            {
                Model.SelectionBaseArrow = end;
            }

            RefreshDiagramView();
        }

        /// <summary>
        /// The whole selection is snapshotted before the change. The records are merged into one
        /// undo step only if at least one link changed; otherwise the snapshots are never executed
        /// and the model keeps its link style.
        /// </summary>
        public void SetSelectedLinkStyle(LinkStyle style)
        {
            CommandCollection commandList = GetNewUndoCommandList();
            bool anyLink = false;
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is DiagramLink)
                {
                    ((DiagramLink)selectedItem).Style = style;
                    anyLink = true;
                }
            }
            if (anyLink)
            {
                Model.SelectionLinkStyle = style;
                ExecuteUndoCommandList(commandList);
                RefreshDiagramView();
            }
        }

        /// <summary>
        /// Passes to SetSelectedLinkStyle only when applyStyle is true; otherwise does nothing.
        /// </summary>
        public void SetSelectedLinkStyle(LinkStyle style, bool applyStyle)
        {
            if (applyStyle)
                SetSelectedLinkStyle(style);
        }

        public void SetConnectorCrossing(LinkCrossings crossing)
        {
            Model.Diagram.LinkCrossings = crossing;
            RefreshDiagramView();
        }

        /// <summary>
        /// Changes the vertical text alignment of each selected shape. A fresh snapshot of the
        /// whole selection is taken for each shape, so three selected shapes give three undo steps
        /// of three records each.
        /// </summary>
        public void SetTextBoxAlign(StringAlignment alignment)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var commandList = GetNewUndoCommandList();
                    var node = selectedItem as ShapeNode;
                    node.TextFormat.LineAlignment = alignment;
                    // TextFormat was changed in place, not assigned. Reassigning a cloned Font
                    // gives the node a new property value, and the snapshot taken just before
                    // records a change.
                    node.Font = (Font) node.Font.Clone();
                    RefreshDiagramView();
                    ExecuteUndoCommandList(commandList);
                }
            }
        }

        /// <summary>
        /// Horizontal version of SetTextBoxAlign, with the same per-shape snapshot and undo
        /// pattern.
        /// </summary>
        public void SetTextFormatAlignment(StringAlignment alignment)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if(selectedItem is ShapeNode)
                {
                    var commandList = GetNewUndoCommandList();
                    var node = selectedItem as ShapeNode;
                    node.TextFormat.Alignment = alignment;
                    node.Font = (Font) node.Font.Clone();
                    RefreshDiagramView();
                    ExecuteUndoCommandList(commandList);
                }
            }
        }

        /// <summary>
        /// With more than one item selected, an empty string leaves every item's text unchanged.
        /// With a single item, an empty string clears its text. Model.ItemText is set to the given
        /// text in both cases.
        /// </summary>
        public void SetText(string text)
        {
            DiagramItemCollection items = Model.Diagram.Selection.Items;
            foreach (DiagramItem selectedItem in items)
            {
                if (selectedItem is ShapeNode)
                {
                    ShapeNode node = selectedItem as ShapeNode;
                    if (items.Count > 1)
                    {
                        if (text != "")
                            node.Text = text;
                    }
                    else
                    {
                        node.Text = text;
                    }
                }
                if (selectedItem is DiagramLink)
                {
                    DiagramLink link = selectedItem as DiagramLink;
                    if (items.Count > 1)
                    {
                        if (text != "")
                            link.Text = text;
                    }
                    else
                    {
                        link.Text = text;
                    }
                }
            }
            Model.ItemText = text;
        }

        /// <summary>
        /// Follows the same rule as SetText, but for tooltips. Model.AltText is updated first,
        /// whatever happens to the items.
        /// </summary>
        public void SetAltText(string altText)
        {
            Model.AltText = altText;
            var items = Model.Diagram.Selection.Items;
            foreach (DiagramItem selectedItem in items)
            {
                if (selectedItem is ShapeNode)
                {
                    ShapeNode node = selectedItem as ShapeNode;
                    if (items.Count > 1)
                    {
                        if (altText != "")
                            node.ToolTip = altText;
                    }
                    else
                    {
                        node.ToolTip = altText; 
                    }
                }
                if (selectedItem is DiagramLink)
                {
                    DiagramLink link = selectedItem as DiagramLink;
                    if (items.Count > 1)
                    {
                        if (altText != "")
                            link.ToolTip = altText;
                    }
                    else
                    {
                        link.ToolTip = altText;
                    }
                }
            }
        }
        
        /// <summary>
        /// Sets the height, and also the width when the ratio is locked. The template's AspectRatio
        /// (width/height) is used first, then the current bounds. Example: template ratio 2 and
        /// value 30 give 60x30. With no template ratio, bounds 40x20 give ratio 2. A zero value or
        /// a zero side on that fallback path returns without any change or redraw, which avoids
        /// dividing by zero.
        /// </summary>
        public void SetNodeHeight(ShapeNode shapeNode, int value, bool keepRatio)
        {
            if (shapeNode != null)
            {
                var rectangle = shapeNode.GetBounds();
                if (keepRatio || shapeNode.Constraints.KeepRatio)
                {
                    var ratio = 0f;
                    if (shapeNode.Tag != null && shapeNode.Tag is ProcessItem)
                    {
                        ratio = ((ProcessItem) shapeNode.Tag).ProcessMapTemplate != null ?
                            ((ProcessItem)shapeNode.Tag).ProcessMapTemplate.AspectRatio : 0f;
                    }

                    if (ratio <= 0.0f)
                    {
                        if (value == 0 || rectangle.Width == 0 || rectangle.Height == 0)
                        {
                            return;
                        }
                        ratio = rectangle.Width / rectangle.Height;
                    }

                    rectangle.Width = (value * ratio);
                    rectangle.Height = value;

                    shapeNode.Bounds = rectangle;
                }
                else
                {
                    rectangle.Height = value;

                    shapeNode.Bounds = rectangle;
                }
                RefreshDiagramView();
            }
        }

        /// <summary>
        /// Width counterpart of SetNodeHeight: the height becomes value / ratio. Example: ratio 2
        /// and value 60 give 60x30. The early return covers only the bounds-based ratio, so a
        /// template ratio with value 0 gives a 0x0 node.
        /// </summary>
        public void SetNodeWidth(ShapeNode shapeNode, int value, bool keepRatio)
        {
            if (shapeNode != null)
            {
                var rectangle = shapeNode.GetBounds();
                if (keepRatio || shapeNode.Constraints.KeepRatio)
                {
                    var ratio = 0f;
                    if (shapeNode.Tag != null && shapeNode.Tag is ProcessItem)
                    {
                        ratio = ((ProcessItem)shapeNode.Tag).ProcessMapTemplate != null ?
                            ((ProcessItem)shapeNode.Tag).ProcessMapTemplate.AspectRatio : 0f;
                    }

                    if (ratio <= 0.0f)
                    {
                        if (value == 0 || rectangle.Width == 0 || rectangle.Height == 0)
                        {
                            return;
                        }
                        ratio = rectangle.Width / rectangle.Height;
                    }

                    rectangle.Height = value / ratio;
                    rectangle.Width = value;

                    shapeNode.Bounds = rectangle;
                }
                else
                {
                    rectangle.Width = value;

                    shapeNode.Bounds = rectangle;
                }
                RefreshDiagramView();
            }
        }

        /// <summary>
        /// Sets the colour directly, with no undo record and no redraw.
        /// </summary>
        public void SetFontColor(Color color)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var node = selectedItem as ShapeNode;
                    node.TextColor = color;
                }
                else if (selectedItem is DiagramLink)
                {
                    var link = selectedItem as DiagramLink;
                    link.TextColor = color;
                }
            }
        }

        /// <summary>
        /// Keeps each item's font family and style and replaces only the size.
        /// </summary>
        public void SetFontSize(int size)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var node = selectedItem as ShapeNode;
                    node.Font = new Font(node.Font.Name, size, node.Font.Style);
                }
                else if (selectedItem is DiagramLink)
                {
                    var link = selectedItem as DiagramLink;
                    link.Font = new Font(link.Font.Name, size, link.Font.Style);
                }
            }
        }
        /// <summary>
        /// Shape text is loaded into an in-place edit control as HTML, all of it is selected, the
        /// style is switched on or off, and the HTML is written back with styled text enabled. The
        /// style therefore lives in the text markup, not in the Font. For links the style flags are
        /// changed on the Font. Example: Bold|Italic with Italic turned off gives Bold.
        /// </summary>
        public void SetFontStyle(FontStyle fontStyle, bool enable)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var node = selectedItem as ShapeNode;
                    var editControl = new InplaceEditControl();
                    editControl.AddHTML(node.Text);
                    editControl.SelectAll();
                    editControl.ChangeSelectionFontStyle(enable, fontStyle);
                    node.EnableStyledText = true;
                    node.Text = editControl.GetHTML();
                }
                else if (selectedItem is DiagramLink)
                {
                    var link = selectedItem as DiagramLink;
                    //label style text 
                    var nodeFontStyle = link.Font.Style;
                    if (enable)
                    {
                        nodeFontStyle |= fontStyle;
                    }
                    else
                    {
                        nodeFontStyle = nodeFontStyle & ~fontStyle;
                    }
                    
                    link.Font = new Font(link.Font, nodeFontStyle);
                }
            }
        }

        public void SetFontName(string fontName)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var node = selectedItem as ShapeNode;
                    node.Font = new Font(fontName, node.Font.Size, node.Font.Style);
                }
                else if (selectedItem is DiagramLink)
                {
                    var link = selectedItem as DiagramLink;
                    link.Font = new Font(fontName, link.Font.Size, link.Font.Style);
                }
            }
        }

        /// <summary>
        /// Every selected item is given the same Font instance.
        /// </summary>
        public void SetFont(Font font)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var node = selectedItem as ShapeNode;
                    node.Font = font;
                }
                else if (selectedItem is DiagramLink)
                {
                    var link = selectedItem as DiagramLink;
                    link.Font = font;
                }
            }
        }

        /// <summary>
        /// Clears the four style flags from shape markup and link fonts, then applies the diagram's
        /// default font and text colour. One snapshot taken before and merged after makes the whole
        /// reset a single undo step.
        /// </summary>
        public void ResetTextLayout()
        {
            var commandList = GetNewUndoCommandList();
            SetFontStyle(FontStyle.Bold, false);
            SetFontStyle(FontStyle.Italic, false);
            SetFontStyle(FontStyle.Underline, false);
            SetFontStyle(FontStyle.Strikeout, false);
            SetFont(Model.Diagram.Font);
            SetFontColor(Model.Diagram.TextColor);
            ExecuteUndoCommandList(commandList);
        }
        /// <summary>
        /// Shapes whose template fixes an aspect ratio are skipped and keep their current
        /// KeepRatio.
        /// </summary>
        public void SetKeepAspectRatioToSelected(bool keepRatio)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var shapeNode = (ShapeNode)selectedItem;

                    if (ShapeTemplateHasRatio(shapeNode))
                        continue;

                    ((ShapeNode)selectedItem).Constraints.KeepRatio = keepRatio;
                }
            }
        }

        /// <summary>
        /// True only when the tag is a ProcessItem whose template has a nonzero AspectRatio. A
        /// negative ratio also counts.
        /// </summary>
        public bool ShapeTemplateHasRatio(ShapeNode node)
        {
            if (node.Tag is ProcessItem)
            {
                if (((ProcessItem)node.Tag).ProcessMapTemplate != null)
                    return ((ProcessItem)node.Tag).ProcessMapTemplate.AspectRatio != 0;
            }
            return false;
        }

        /// <summary>
        /// Each cascading link gets its own change record. MergeUndoRecords uses the count of
        /// records made, so only the reroute records are merged.
        /// </summary>
        public void RerouteAllConnectors()
        {
            int rerouted = 0;
            foreach (DiagramLink link in Model.Diagram.Links)
            {
                if (link.Style == LinkStyle.Cascading)
                {
                    // The command is created before Route and executed after it. This is the same
                    // before-and-after order that GetNewUndoCommandList and ExecuteUndoCommandList
                    // follow.
                    ChangeItemCmd change = new ChangeItemCmd(link, "Reroute");
                    link.Route();
                    change.Execute();
                    rerouted++;
                }
            }
            if (rerouted > 0)
                Model.Diagram.UndoManager.History.MergeUndoRecords(rerouted, "Reroute");
            // Redraws even when no link was rerouted.
            RefreshDiagramView();
        }

        /// <summary>
        /// Reroutes only the selected cascading links. The undo records cover the whole selection
        /// and become one step.
        /// </summary>
        public void RerouteSelectedConnectors()
        {
            CommandCollection undoCommandList = GetNewUndoCommandList();
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is DiagramLink && ((DiagramLink)selectedItem).Style == LinkStyle.Cascading)
                {
                    ((DiagramLink)selectedItem).Route();
                }
            }
            RefreshDiagramView();
            ExecuteUndoCommandList(undoCommandList);
        }

        /// <summary>
        /// Makes a transparent placeholder node over the selection's bounds as the group's main
        /// item, tagged GroupTag. Each selected node is attached at its position in percent of that
        /// area. Links with a free end get a tiny anchor shape at that end. Everything is locked,
        /// and all records merge into one undo step.
        /// </summary>
        public void GroupSelectedItems()
        {
            if (Model.Diagram.Selection.Items.Count < 2)
            {
                return;
            }
            RectangleF region = Model.Diagram.Selection.Bounds;
            ShapeNode node = Model.Diagram.Factory.CreateShapeNode(region, ProcessMapEditor.Data.V3.Templates.DefaultTemplate.ShapePlaceholder.Shape);
            // undoCount counts the undo records this method creates: the main node, the group,
            // each attach and each link-end placeholder. MergeUndoRecords needs that exact count.
            int undoCount = 1;
            node.Transparent = true;
            node.ZTop();
            node.Tag = ProcessItemTag.GroupTag;
            Group group = Model.Diagram.Factory.CreateGroup(node);
            undoCount++;
            group.FollowMasterRotation = true;
            group.AutoDeleteItems = true;
            // Count is read again on every pass. Placeholder shapes added to the selection below
            // are therefore reached later in this loop and attached like any other node.
            for (int i = 0; i < Model.Diagram.Selection.Items.Count; i++)
            {
                if (Model.Diagram.Selection.Items[i] is DiagramNode)
                {
                    DiagramNode item = (DiagramNode)Model.Diagram.Selection.Items[i];
                    // Positions are percentages of the group area. Example: area (0,0,200,100) and
                    // item (50,25,50,25) attach at x 25, y 25, x2 50, y2 50.
                    int x = Convert.ToInt32((item.Bounds.X - region.X) / region.Width * 100);
                    int y = Convert.ToInt32((item.Bounds.Y - region.Y) / region.Height * 100);
                    int x2 = Convert.ToInt32((item.Bounds.X - region.X + item.Bounds.Width) / region.Width * 100);
                    int y2 = Convert.ToInt32((item.Bounds.Y - region.Y + item.Bounds.Height) / region.Height * 100);
                    group.AttachProportional(item, x, y, x2, y2);
                    undoCount++;
                }
                else if (Model.Diagram.Selection.Items[i] is DiagramLink)
                {
                    var link = (DiagramLink)Model.Diagram.Selection.Items[i];
                    ((DiagramLink)Model.Diagram.Selection.Items[i]).RetainForm = true;

                    // A free destination end, one on the Dummy node, gets a 0.1-unit transparent
                    // shape tagged GroupLinkTag with one anchor at its corner. The link is moved
                    // onto it with its control points kept, so the end moves with the group.
                    if (link.Destination == Model.Diagram.Dummy)
                    {
                        int index = link.ControlPoints.Count - 1;
                        RectangleF rl = new RectangleF(link.ControlPoints[index].X, link.ControlPoints[index].Y,
                                                       0.1f, 0.1f);
                        ShapeNode shape = Model.Diagram.Factory.CreateShapeNode(rl,
                            ProcessMapEditor.Data.V3.Templates.DefaultTemplate.ShapePlaceholder.Shape);
                        shape.Transparent = true;
                        shape.Tag = ProcessItemTag.GroupLinkTag;
                        var pattern = new AnchorPattern(new[] { new AnchorPoint(0.0f, 0.0f, true, true) });
                        shape.AnchorPattern = pattern;
                        var points = link.ControlPoints.Clone();
                        link.Destination = shape;
                        link.ControlPoints.Clear();
                        link.ControlPoints.AddRange(points);
                        link.UpdateFromPoints();
                        Model.Diagram.Selection.Items.Add(shape);
                        undoCount++;
                    }

                    // Same treatment for a free origin end, placed at control point 0.
                    if (link.Origin == Model.Diagram.Dummy)
                    {
                        RectangleF rl = new RectangleF(link.ControlPoints[0].X, link.ControlPoints[0].Y, 0.1f,
                                                       0.1f);
                        ShapeNode shape = Model.Diagram.Factory.CreateShapeNode(rl,
                            ProcessMapEditor.Data.V3.Templates.DefaultTemplate.ShapePlaceholder.Shape);
                        shape.Transparent = true;
                        shape.Tag = ProcessItemTag.GroupLinkTag;
                        var pattern = new AnchorPattern(new[] { new AnchorPoint(0.0f, 0.0f, true, true) });
                        shape.AnchorPattern = pattern;
                        var points = link.ControlPoints.Clone();
                        link.Origin = shape;
                        link.ControlPoints.Clear();
                        link.ControlPoints.AddRange(points);
                        link.UpdateFromPoints();
                        Model.Diagram.Selection.Items.Add(shape);
                        undoCount++;
                    }
                }
            }
            // Locks every member, placeholders included, so they can't be edited on their own
            // while grouped.
            for (int i = Model.Diagram.Selection.Items.Count - 1; i >= 0; i--)
            {
                Model.Diagram.Selection.Items[i].Locked = true;
            }
            // The title "GroupUndoNameCollection" is what Undo looks for before it reverses a
            // grouping.
            Model.Diagram.UndoManager.History.MergeUndoRecords(undoCount, "GroupUndoNameCollection");
            // Leaves only the main node selected, so the group is handled as one item.
            Model.Diagram.Selection.Clear();
            Model.Diagram.Selection.AddItem(node);
            RefreshDiagramView();
        }

        /// <summary>
        /// Finds the group whose main item is the active item and detaches its nodes from last to
        /// first, since detaching shrinks the collection. Link-end placeholders (GroupLinkTag) give
        /// their links back to the Dummy node and are removed. Links on each member are unlocked
        /// and stop keeping their form. A transparent main node is removed at the end.
        /// </summary>
        public void UngroupSelectedItems()
        {
            if (Model.Diagram.ActiveItem != null && Model.Diagram.ActiveItem.Tag != null &&
                Model.Diagram.ActiveItem.Tag.Equals(ProcessItemTag.GroupTag))
            {
                for (int i = Model.Diagram.Groups.Count - 1; i >= 0; i--)
                {
                    Group group = Model.Diagram.Groups[i];
                    if (group.MainItem == Model.Diagram.ActiveItem)
                    {
                        for (int j = group.AttachedNodes.Count - 1; j >= 0; j--)
                        {
                            // The links are read before the node is detached or removed, so they
                            // can be unlocked afterward.
                            DiagramLinkCollection links = group.AttachedNodes[j].GetAllLinks();
                            group.AttachedNodes[j].Locked = false;
                            if (group.AttachedNodes[j].Tag.Equals(ProcessItemTag.GroupLinkTag))
                            {
                                ShapeNode node = (ShapeNode)group.AttachedNodes[j];
                                DetachAllLinks(node);
                                group.Detach(group.AttachedNodes[j]);
                                Model.Diagram.Nodes.Remove(node);
                            }
                            else
                            {
                                group.Detach(group.AttachedNodes[j]);
                            }

                            foreach (DiagramLink link in links)
                            {
                                link.RetainForm = false;
                                link.Locked = false;
                            }
                        }
                    }
                }
                if (Model.Diagram.ActiveItem is ShapeNode)
                {
                    if (((ShapeNode)Model.Diagram.ActiveItem).Transparent)
                    {
                        Model.Diagram.Nodes.Remove((ShapeNode)Model.Diagram.ActiveItem);
                    }
                }
            }
            RefreshDiagramView();
        }

        /// <summary>
        /// Needs at least three items. After sorting with HorizontalComparer, the first item stays
        /// where it is, and each next one is placed right after the previous item's right edge plus
        /// an even gap. Example: selection width 300 and three items 50 wide give a gap of 75, so
        /// the items sit at 0, 125 and 250. If the widths add up to more than the span, the gap is
        /// negative and the items overlap evenly.
        /// </summary>
        public void DistributeSelectedHorizontally()
        {
            if (Model.Diagram.Selection.Items.Count < 3)
            {
                return;
            }

            List<DiagramItem> items = new List<DiagramItem>();

            float width = 0;
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                width = width + selectedItem.GetBounds().Width;
                items.Add(selectedItem);
            }
            items.Sort(new HorizontalComparer());
            float space = (Model.Diagram.Selection.GetBounds().Width - width) / (Model.Diagram.Selection.Items.Count - 1);

            for (int i = 1; i < items.Count; i++)
            {
                MoveItem(items[i], items[i - 1].GetBounds().X + items[i - 1].GetBounds().Width + space, items[i].GetBounds().Y);
            }
            RefreshDiagramView();
        }

        /// <summary>
        /// Vertical counterpart of DistributeSelectedHorizontally, using heights, VerticalComparer
        /// and the same gap formula.
        /// </summary>
        public void DistributeSelectedVertically()
        {
            if (Model.Diagram.Selection.Items.Count < 3)
            {
                return;
            }

            List<DiagramItem> items = new List<DiagramItem>();

            float height = 0;
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                height = height + selectedItem.GetBounds().Height;
                items.Add(selectedItem);
            }
            items.Sort(new VerticalComparer());
            float space = (Model.Diagram.Selection.GetBounds().Height - height) / (Model.Diagram.Selection.Items.Count - 1);

            for (int i = 1; i < items.Count; i++)
            {
                MoveItem(items[i], items[i].GetBounds().X, items[i - 1].GetBounds().Y + items[i - 1].GetBounds().Height + space);
            }
            RefreshDiagramView();
        }

        /// <summary>
        /// Lines the selected items up on the left/top edge (Near), the centre (Center) or the
        /// right/bottom edge (Far) of the selection's bounds, as one undo step. Needs at least two items.
        /// </summary>
        public void AlignSelected(StringAlignment alignment, bool vertically)
        {
            if (Model.Diagram.Selection.Items.Count < 2)
            {
                return;
            }
            // The bounds are read once before any move, so every item lines up against the same
            // starting rectangle.
            RectangleF bounds = Model.Diagram.Selection.GetBounds();
            var commandList = GetNewUndoCommandList();
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                RectangleF item = selectedItem.GetBounds();
                MoveItem(selectedItem, vertically ? item.X : Aligned(alignment, bounds.X, bounds.Width, item.Width),
                    vertically ? Aligned(alignment, bounds.Y, bounds.Height, item.Height) : item.Y);
            }
            ExecuteUndoCommandList(commandList);
            RefreshDiagramView();
        }

        /// <summary>
        /// Any value other than Near or Center is treated as Far. Example: start 10, length 100,
        /// item 20 give Near 10, Center 50 and Far 90.
        /// </summary>
        private static float Aligned(StringAlignment alignment, float start, float length, float itemLength)
        {
            return alignment == StringAlignment.Near ? start : alignment == StringAlignment.Center
                ? start + (length - itemLength) / 2 : start + length - itemLength;
        }

        /// <summary>
        /// Copies formatting from the given item onto only the first selected item, as one undo
        /// step. An empty selection makes the index throw. It works from node.Clone(false), not
        /// from the item that was passed in.
        /// </summary>
        public void ApplyFormatToSelected(DiagramItem node)
        {
            var commandList = GetNewUndoCommandList();
            node = node.Clone(false);
            Model.Diagram.Selection.Items[0].Brush = node.Brush;
            Model.Diagram.Selection.Items[0].Font = node.Font;
            Model.Diagram.Selection.Items[0].HyperLink = node.HyperLink;
            Model.Diagram.Selection.Items[0].Pen = node.Pen;
            Model.Diagram.Selection.Items[0].ShadowBrush = node.ShadowBrush;
            Model.Diagram.Selection.Items[0].ShadowOffsetX = node.ShadowOffsetX;
            Model.Diagram.Selection.Items[0].ShadowOffsetY = node.ShadowOffsetY;
            Model.Diagram.Selection.Items[0].Weight = node.Weight;

            if (Model.Diagram.Selection.Items[0] is ShapeNode && node is ShapeNode)
            {
                ShapeNode shape = (ShapeNode)Model.Diagram.Selection.Items[0];
                ShapeNode template = (ShapeNode)node;

                // The target's Shape is cloned before its ImageLocation changes, so other nodes
                // that share the Shape are not affected.
                shape.Shape = (Shape)shape.Shape.Clone();
                // The template's Shape image is used first. The template node's own image replaces
                // it when there is one.
                shape.Image = template.Shape.Image;
                if (template.Image != null)
                {
                    shape.Image = template.Image;
                }
                shape.Shape.ImageLocation = template.Shape.ImageLocation;
                shape.ImageAlign = template.ImageAlign;
                shape.TextColor = template.TextColor;

                shape.TextFormat = template.TextFormat;
                shape.Transparent = template.Transparent;
            }
            else if (Model.Diagram.Selection.Items[0] is DiagramLink && node is DiagramLink)
            {
                DiagramLink line = (DiagramLink)Model.Diagram.Selection.Items[0];
                DiagramLink template = (DiagramLink)node;
                line.TextColor = template.TextColor;
                line.TextStyle = template.TextStyle;
                line.HeadPen = template.HeadPen;

                line.Brush = template.Brush;
            }
            ExecuteUndoCommandList(commandList);
        }

        /// <summary>
        /// Shapes are moved to (x, y). For a link, the offset from its current bounds corner is
        /// added only to points not fixed to a real node. Ends on a DummyNode and interior points
        /// move; ends on real nodes stay. Example: link bounds X 40 and target x 50 give dx 10. A
        /// link attached at both ends does not move.
        /// </summary>
        public static void MoveItem(DiagramItem item, float x, float y)
        {
            if (item is ShapeNode)
            {
                ((ShapeNode)item).Move(x, y);
            }
            else if (item is DiagramLink)
            {
                var link = (DiagramLink)item;
                float dx = x - link.Bounds.X;
                float dy = y - link.Bounds.Y;
                // points is the link's own collection, so the assignments below change the link
                // directly. UpdateFromPoints then brings the link up to date.
                var points = link.ControlPoints;
                if (link.Origin is DummyNode || link.Destination is DummyNode)
                {
                    for (var i = 0; i < link.ControlPoints.Count; i++)
                    {
                        if (!(link.Origin is DummyNode) && i == 0)
                            continue;
                        if (!(link.Destination is DummyNode) && i == link.ControlPoints.Count - 1)
                            continue;
                        points[i] = new PointF(link.ControlPoints[i].X + dx, link.ControlPoints[i].Y + dy);
                    }
                    link.UpdateFromPoints();
                }
            }
        }

        /// <summary>
        /// Nudges each selected item by (x, y). An item whose new top-left would be negative is
        /// skipped. With alignToGrid, grid snapping is switched on just for AlignPointToGrid and
        /// then put back as it was. Links are moved by MoveItem and are not snapped.
        /// </summary>
        public void MoveSelectedShape(float x, float y, bool alignToGrid)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                var move = new PointF(selectedItem.GetBounds().Left + x, selectedItem.GetBounds().Top + y);
                if (move.X < 0 || move.Y < 0)
                {
                    continue;
                }
                if (selectedItem is ShapeNode)
                {
                    ShapeNode shapeNode = selectedItem as ShapeNode;

                    if (alignToGrid)
                    {
                        bool grid = Model.Diagram.AlignToGrid;
                        Model.Diagram.AlignToGrid = true;
                        move = Model.Diagram.AlignPointToGrid(move);
                        Model.Diagram.AlignToGrid = grid;
                    }

                    shapeNode.Move(move.X, move.Y);
                }
                else if (selectedItem is DiagramLink)
                {
                    MoveItem(selectedItem, move.X, move.Y);
                }
            }
            RefreshDiagramView();
        }
        
        /// <summary>
        /// Sets the shape the next drawn node will use. Diagram_NodeCreated later finds the
        /// template again from that shape's Id. An unknown id leaves the previous default shape.
        /// </summary>
        public void CreateShape(int id)
        {
            Model.DiagramBehavior = Behavior.DrawShapes;

            foreach (ProcessMapItemTemplate template in Model.ProcessMapDataInstance.SymbolTemplates)
            {
                if (template.Id == id)
                {
                    Model.Diagram.DefaultShape = template.ShapePlaceholder.Shape;
                    break;
                }
            }
            Model.DiagramPointerCursor = Cursors.Cross;
        }

        /// <summary>
        /// New links get the given head and no base arrow. The Cross cursor stays until SetModify.
        /// </summary>
        public void CreateArrow(Shape head)
        {
            Model.DiagramBehavior = Behavior.DrawLinks;
            Model.Diagram.LinkHeadShape = head; 
            Model.Diagram.LinkBaseShape = ArrowHeads.None;
            Model.DiagramPointerCursor = Cursors.Cross;
        }

        public void RefreshDiagramView()
        {
            View.DiagramRefresh();
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled.
        /// </summary>
        public static string OpenFile()
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "Picture files (*.jpg)|*jpg|All files (*.*)|*.*",
                Title = "Select an image file"
            };
            
            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
        }

        /// <summary>
        /// Saves the map XML through the client service. The transparency pattern image is taken
        /// off first, so it isn't saved as a real background, and put back after a successful save.
        /// A too-large request shows an error and returns false, unless suppressErrorMessage is
        /// true, in which case the exception is passed on to the caller. Other SOAP errors are
        /// always passed on.
        /// </summary>
        public bool SaveDiagram(bool suppressErrorMessage)
        {
            bool resetTransparent = false;
            if (Model.Diagram.BackgroundImage != null &&
                Model.Diagram.BackgroundImage == TransparentbackgroundImage)
            {
                Model.Diagram.BackgroundImage = null;
                resetTransparent = true;
            }

            string xml = Model.ProcessMapDataInstance.SaveMap();

            string filename;
            try
            {
                filename = Model.ClientService.SaveProcessMap(Model.FileName, xml);
            }
            catch (SoapException ex)
            {
                if (ex.Message.Contains("Maximum request length exceeded"))
                {
                    if (!suppressErrorMessage)
                    {
                        MessageBox.Show(Translations.ErrorMaxRequestLenght, "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return false;
                    }
                    throw;
                }
                throw; 
            }


            // An empty file name from the service counts as a failed save. FileName and
            // LastCommand then stay unchanged.
            if (string.IsNullOrEmpty(filename))
            {
                return false; 
            }
            if (resetTransparent)
            {
                Model.Diagram.BackgroundImage = TransparentbackgroundImage;
            }
            Model.FileName = filename;
            // Moves the unmodified baseline to the current undo position, so CheckIfModified
            // returns false until the next edit.
            LastCommand = Model.Diagram.UndoManager.History.NextUndo; 
            return true;
        }

        /// <summary>
        /// Reloads the model's current file.
        /// </summary>
        public void LoadDiagram()
        {
            LoadDiagram(Model.FileName);
        }

        /// <summary>
        /// When loading the current file, cached Model.MapXml is used if it exists; otherwise the
        /// XML is fetched from the service. An empty name or empty XML returns without changing the
        /// diagram.
        /// </summary>
        public void LoadDiagram(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;  
            }
            string xml = fileName == Model.FileName && !string.IsNullOrEmpty(Model.MapXml) ? Model.MapXml : Model.ClientService.LoadProcessMap(fileName);
            if (string.IsNullOrEmpty(xml))
            {
                return;  
            }

            Model.ProcessMapDataInstance.LoadMap(xml);

            // show the transparency pattern on a transparent background
            if (Model.Diagram.BackBrush is SolidBrush && (Model.Diagram.BackBrush as SolidBrush).Color.A == 0
                && Model.Diagram.BackgroundImage == null)
            {
                Model.Diagram.BackgroundImage = TransparentbackgroundImage;
            }

            // Nodes are hit-tested before links, so a click on a shape picks the shape even when a
            // link crosses it.
            Model.Diagram.HitTestPriority = HitTestPriority.NodesBeforeLinks;
        }

        /// <summary>
        /// Fills the clipboard from the selection. For each selected group main node, every link on
        /// the group's member shapes is added to the selection first, so grouped connections are
        /// copied too. Copied items with ProcessItem tags get new ProcessItem objects with cloned
        /// Links, so the clipboard doesn't share link lists with the originals; the template is
        /// still shared.
        /// </summary>
        public void Copy()
        {
            if (Model.NewClipboard == null)
            {
                Model.NewClipboard = new SelectionCopy(Model.Clipboard, new DiagramItemCollection(),
                                                       new GroupCollection());
            }

            var diagram = Model.Diagram;

            // Goes downward from the original count. Links added below are appended past that
            // point and are not visited again.
            for (var i = Model.Diagram.Selection.Items.Count - 1; i >= 0; i--)
            {
                var item = Model.Diagram.Selection.Items[i];
                if (item.Tag == null || !item.Tag.Equals(ProcessItemTag.GroupTag)) continue;

                foreach (Group group in Model.Diagram.Groups)
                {
                    if (group.MainItem != item)
                        continue;

                    foreach (var diagramItem in group.AttachedNodes)
                    {
                        var node = diagramItem as ShapeNode;
                        if (node == null)
                            continue;

                        foreach (DiagramLink link in ((DiagramNode)node).GetAllLinks())
                        {
                            if(!Model.Diagram.Selection.Items.Contains(link))
                            {
                                Model.Diagram.Selection.Items.Add(link);
                            }
                        }
                    }
                }
            }

            Model.NewClipboard = diagram.CopySelection(diagram, true, true);

            if (Model.NewClipboard != null)
            {
                foreach (DiagramItem item in Model.NewClipboard.Items)
                {
                    if (item.Tag != null && !item.Tag.Equals(ProcessItemTag.GroupTag) &&
                        !item.Tag.Equals(ProcessItemTag.GroupLinkTag))
                    {
                        var processItem = item.Tag as ProcessItem;
                        if (processItem == null) continue;
                        item.Tag = new ProcessItem
                        {
                            Links = processItem.Links.Clone(),
                            TemplateId = processItem.TemplateId,
                            ProcessMapTemplate = processItem.ProcessMapTemplate
                        };
                    }
                }
            }
            Model.PasteEnabled = CheckPaste();
        }

        /// <summary>
        /// Pastes the clipboard 10 units down and right as one composite "paste" undo step. Pasted
        /// group main nodes are moved to the top of the z-order. Afterward, Copy runs again on the
        /// current selection to refresh the clipboard and PasteEnabled. With an empty clipboard it
        /// returns without doing anything.
        /// </summary>
        public void Paste()
        {
            var diagram = Model.Diagram;

            if (Model.NewClipboard != null)
            {
                CompositeCmd command = Model.Diagram.UndoManager.StartComposite("paste");

                diagram.PasteSelection(diagram, Model.NewClipboard, command, 10, 10);

                foreach (DiagramItem item in Model.Diagram.Selection.Items)
                {
                    if (item.Tag != null && item.Tag.Equals(ProcessItemTag.GroupTag))
                    {
                        item.ZTop();
                    }
                }
                command.Execute();
            }
            else
            {
                return;
            }
            Copy();
        }

        /// <summary>
        /// Copies, deletes, then updates PasteEnabled.
        /// </summary>
        public void Cut()
        {
            Copy();
            Delete();
            Model.PasteEnabled = CheckPaste();
        }

        /// <summary>
        /// Removes the selected items from the last to the first. If an index can't be read, it is
        /// skipped and the loop continues downward. Links on each deleted shape are moved to the
        /// Dummy node first, so they stay with free ends. Both selection views are cleared at the
        /// end.
        /// </summary>
        public void Delete()
        {
            int i = Model.Diagram.Selection.Items.Count;

            while (i > 0)
            {
                DiagramItem item;
                try
                {
                    item = Model.Diagram.Selection.Items[i - 1];
                }
                catch
                {
                    i--;
                    continue;
                }
                if (item is ShapeNode)
                    DetachAllLinks((ShapeNode)item);
                Model.Diagram.Items.Remove(item);
                i--;
            }
            Model.Diagram.Selection.Items.Clear();
            Model.Diagram.Selection.Clear();
        }

        /// <summary>
        /// Before a grouping is undone, links on its link-end placeholder shapes are detached, so
        /// they are back on the Dummy node when those placeholders disappear. The diagram bounds
        /// are then recomputed for the restored layout.
        /// </summary>
        public void Undo()
        {
            if (Model.Diagram.UndoManager.History.NextUndo != null &&
                Model.Diagram.UndoManager.History.NextUndo.Title == "GroupUndoNameCollection")
            {
                foreach (Command cmd in ((CompositeCmd)Model.Diagram.UndoManager.History.NextUndo).SubCommands)
                {
                    if (cmd is AddItemCmd)
                    {
                        if (((AddItemCmd)cmd).Item.Tag.Equals(ProcessItemTag.GroupLinkTag))
                        {
                            DetachAllLinks((ShapeNode)((AddItemCmd)cmd).Item);
                        }
                    }
                }
            }
            Model.Diagram.UndoManager.Undo();
            AdjustDiagramBounds();
            RefreshDiagramView();
        }

        /// <summary>
        /// Redo does not recompute the diagram bounds the way Undo does.
        /// </summary>
        public void Redo()
        {
            Model.Diagram.UndoManager.Redo();
            RefreshDiagramView();
        }

        /// <summary>
        /// Rebuilds the selection from scratch, adding every diagram item in order.
        /// </summary>
        public void SelectAll()
        {
            Model.Diagram.Selection.Items.Clear();
            Model.Diagram.Selection.Clear();
            for (int i = 0; i < Model.Diagram.Items.Count; i++)
            {
                Model.Diagram.Selection.Items.Add(Model.Diagram.Items[i]);
            }
        }

        /// <summary>
        /// The z-order command is built from the selection before the items are reordered and then
        /// run through the diagram, so the change is recorded as one command. The three methods
        /// below follow the same pattern.
        /// </summary>
        public void BringSelectedToFront()
        {
            NodeZIndexCommand zIndex = new NodeZIndexCommand(Model.Diagram.Selection.Items, "ZIndex");
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                selectedItem.ZTop();
            }
            Model.Diagram.ExecuteCommand(zIndex);
        }

        public void SendSelectedToBack()
        {
            NodeZIndexCommand zIndex = new NodeZIndexCommand(Model.Diagram.Selection.Items, "ZIndex");
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                selectedItem.ZBottom();
            }
            Model.Diagram.ExecuteCommand(zIndex);
        }

        public void BringSelectedForward()
        {
            NodeZIndexCommand zIndex = new NodeZIndexCommand(Model.Diagram.Selection.Items, "ZIndex");
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                selectedItem.ZLevelUp();
            }
            Model.Diagram.ExecuteCommand(zIndex);
        }

        public void SendSelectedBackward()
        {
            NodeZIndexCommand zIndex = new NodeZIndexCommand(Model.Diagram.Selection.Items, "ZIndex");
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                selectedItem.ZLevelDown();
            }
            Model.Diagram.ExecuteCommand(zIndex);
        }
        /// <summary>
        /// False as soon as a selected shape lacks a ProcessItem tag, a template, or permission to
        /// rotate. Links are ignored, and an empty selection returns true.
        /// </summary>
        public bool CheckAngleAvailability(DiagramItemCollection selectedItems)
        {
            foreach (DiagramItem selectedItem in selectedItems)
            {
                if (selectedItem is ShapeNode)
                {
                    var shape = (ShapeNode)selectedItem;
                    var processItem = shape.Tag as ProcessItem;
                    if (processItem == null) return false;
                    if (processItem.ProcessMapTemplate == null) return false;
                    if(!processItem.ProcessMapTemplate.Rotate) return false;
               }
            }
            return true;
        }
        /// <summary>
        /// True when all selected items share the same X, compared exactly as floats. An empty
        /// selection returns true.
        /// </summary>
        public bool CheckHorizontalLocationValue(DiagramItemCollection selectedItems)
        {
            float horizontal = 0;
            if (selectedItems.Count > 0)
            {
                horizontal = selectedItems[0].GetBounds().X;
            }
            foreach (DiagramItem selectedItem in selectedItems)
            {
                if (horizontal != selectedItem.GetBounds().X)
                {
                    return false;
                }
                horizontal = selectedItem.GetBounds().X;
            }
            return true;
        }

        /// <summary>
        /// Same as CheckHorizontalLocationValue, using the Y of the bounds.
        /// </summary>
        public bool CheckVerticalLocationValue(DiagramItemCollection selectedItems)
        {
            float vertical = 0;
            if (selectedItems.Count > 0)
            {
                vertical = selectedItems[0].GetBounds().Y;
            }
            foreach (DiagramItem selectedItem in selectedItems)
            {
                if (vertical != selectedItem.GetBounds().Y)
                {
                    return false;
                }
                vertical = selectedItem.GetBounds().Y;
            }
            return true;
        }

        /// <summary>
        /// Links are ignored. If the first item is a link, the reference angle stays 0, so every
        /// shape must then be unrotated for the result to be true.
        /// </summary>
        public bool CheckAngleValue(DiagramItemCollection selectedItems)
        {
            float angle = 0;
            if (selectedItems.Count > 0 && selectedItems[0] is ShapeNode)
                angle = ((ShapeNode) selectedItems[0]).GetRotationAngle();
       
            foreach (DiagramItem selectedItem in selectedItems)
            {
                if (selectedItem is ShapeNode)
                {
                    var node = (ShapeNode) selectedItem;
                    if (angle != node.GetRotationAngle())
                        return false;
                    angle = node.GetRotationAngle();
                }
            }
            return true;
        }
        

        /// <summary>
        /// True once something has been copied into NewClipboard.
        /// </summary>
        public bool CheckPaste()
        {
            if(Model.NewClipboard==null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Heights are compared after rounding as decimals. Math.Round rounds halves to even: 10.4
        /// and 9.6 both give 10 and match, but 10.5 gives 10 and 11.5 gives 12. A NaN or infinite
        /// height can't be converted to decimal and throws.
        /// </summary>
        public bool CheckHeightValue(DiagramItemCollection selectedItems)
        {
            decimal height=0;
            if (selectedItems.Count > 0)
            {
                height = (decimal) selectedItems[0].GetBounds().Height;
            }
            foreach (DiagramItem selectedItem in selectedItems)
            {
                if (Math.Round(height) != Math.Round((decimal)selectedItem.GetBounds().Height))
                    return false;
                height = (decimal)selectedItem.GetBounds().Height;
            }
            return true;
        }

        /// <summary>
        /// Width version of CheckHeightValue, with the same rounding rules.
        /// </summary>
        public bool CheckWidthValue(DiagramItemCollection selectedItems)
        {
            decimal width = 0;
            if (selectedItems.Count > 0)
            {
                width = (decimal) selectedItems[0].GetBounds().Width;
            }
            foreach (DiagramItem selectedItem in selectedItems)
            {
                if (Math.Round(width) != Math.Round((decimal)selectedItem.GetBounds().Width))
                    return false;
                width = (decimal)selectedItem.GetBounds().Width;
            }
            return true;
        }

        /// <summary>
        /// Only shapes' tooltips are compared. If the first item is a link, the reference stays "",
        /// so every shape must have an empty tooltip.
        /// </summary>
        public bool CheckAltTextValue(DiagramItemCollection selectedItems)
        {
            string text = "";
            if (selectedItems.Count > 0 && selectedItems[0] is ShapeNode)
                text = selectedItems[0].ToolTip;

            foreach (DiagramItem selectedItem in selectedItems)
            {
                if (selectedItem is ShapeNode)
                {
                    var shapeNode = selectedItem as ShapeNode;
                    if (text != shapeNode.ToolTip)
                        return false;
                    text = shapeNode.ToolTip;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the Text of shapes and links against the first item's text. Same result as
        /// CheckTextValue, but as an instance method.
        /// </summary>
        public bool CheckItemTextValue(DiagramItemCollection selectedItems)
        {
            string text = "";

            if (selectedItems.Count > 0 && selectedItems[0] is ShapeNode)
                text = ((ShapeNode) selectedItems[0]).Text;

            if (selectedItems.Count > 0 && selectedItems[0] is DiagramLink)
                text = ((DiagramLink)selectedItems[0]).Text;


            foreach (DiagramItem selectedItem in selectedItems)
            {
                if (selectedItem is DiagramLink)
                {
                    var link = selectedItem as DiagramLink;
                    if (text != link.Text)
                        return false;
                    text = link.Text;
                }
                if (selectedItem is ShapeNode)
                {
                    var shapeNode = selectedItem as ShapeNode;
                    if (text != shapeNode.Text)
                        return false;
                    text = shapeNode.Text;
                }
            }
            return true;
        }

        /// <summary>
        /// Static text check used by Diagram_SelectionChanged. It is true when every shape and link
        /// has the first item's text, and also true for an empty selection.
        /// </summary>
        public static bool CheckTextValue(DiagramItemCollection selectedItems)
        {
            string text = "";

            if (selectedItems.Count > 0)
            {
                if (selectedItems[0] is ShapeNode)
                {
                    text = ((ShapeNode)selectedItems[0]).Text;
                }
                else if (selectedItems[0] is DiagramLink)
                {
                    text = ((DiagramLink)selectedItems[0]).Text;   
                }
            }

            foreach (DiagramItem selectedItem in selectedItems)
            {
                if (selectedItem is ShapeNode)
                {
                    var shapeNode = selectedItem as ShapeNode;
                    if (text != shapeNode.Text)
                        return false;
                    text = shapeNode.Text;
                }
                if (selectedItem is DiagramLink)
                {
                    var link = selectedItem as DiagramLink;
                    if (text != link.Text)
                        return false;
                    text = link.Text;
                }
            }
            return true;
        }

        /// <summary>
        /// Stricter than CheckAngleAvailability. Any selected link returns false, and so does a tag
        /// that isn't a ProcessItem. Untagged shapes pass, and tagged shapes need a template that
        /// allows rotation.
        /// </summary>
        public bool CheckRotate()
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    var shapeNode = selectedItem as ShapeNode;
                    if(shapeNode.Tag!=null)
                    {
                       var processitem=shapeNode.Tag as ProcessItem;
                        if (processitem == null) return false;
                        if (processitem.ProcessMapTemplate != null)
                        {
                            if (!processitem.ProcessMapTemplate.Rotate)
                                return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else if (selectedItem is DiagramLink)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// True as soon as any selected item is a link.
        /// </summary>
        public bool CheckIfDiagramLinkIsInSelection()
        {
            DiagramItemCollection items = Model.Diagram.Selection.Items; 
            foreach (DiagramItem selectedItem in items)
            {
                if (selectedItem is DiagramLink)
                    return true; 
            }
            return false; 
        }
        public bool CheckIfShapeNodeIsInSelection()
        {
            DiagramItemCollection items = Model.Diagram.Selection.Items;
            foreach (DiagramItem selectedItem in items)
            {
                if (selectedItem is ShapeNode)
                    return true; 
            }
            return false;
        }

       
        /// <param name="shapeNode"> shapenode on which anchor we remark</param>
        /// <param name="index">index of marked anchor </param>
        public void ReColorAnchorPoints(ShapeNode shapeNode, int index)
        {
            for (int i = 0; i < shapeNode.AnchorPattern.Points.Count; i++)
            {
                AnchorPoint point = shapeNode.AnchorPattern.Points[i];
                point.Color = i == index ? Color.Red : Color.Black;
            }
        }

        /// <summary>
        /// Takes one change record per selected item before an edit, for ExecuteUndoCommandList to
        /// finish afterward. An empty selection returns null, which ExecuteUndoCommandList ignores.
        /// </summary>
        public CommandCollection GetNewUndoCommandList()
        {
            CommandCollection undoCommand;

            if (Model.Diagram.Selection.Items.Count > 0)
            {
                undoCommand = new CommandCollection(Model.Diagram.Selection.Items.Count);
                foreach (object diagramItem in Model.Diagram.Selection.Items)
                {
                    undoCommand.Add(new ChangeItemCmd((DiagramItem)diagramItem, "Undo"));
                }
            }
            else
            {
                undoCommand = null;
            }

            return undoCommand;
        }

        /// <summary>
        /// Runs each snapshot after the edit and merges exactly that many history records into one
        /// "Undo" step. Every element must be a ChangeItemCmd.
        /// </summary>
        public void ExecuteUndoCommandList(CommandCollection cmdList)
        {
            if (cmdList != null && cmdList.Count > 0)
            {
                foreach (ChangeItemCmd cmd in cmdList)
                {
                    cmd.Execute();
                }
                if (cmdList.Count != 0)
                {
                    Model.Diagram.UndoManager.History.MergeUndoRecords(cmdList.Count, "Undo");
                }
            }
        }

        /// <summary>
        /// Adds rotateValue to each shape's current angle. Links are ignored, and nothing is
        /// redrawn or recorded for undo.
        /// </summary>
        public void Rotate(float rotateValue)
        {
            foreach (DiagramItem selectedItem in Model.Diagram.Selection.Items)
            {
                if (selectedItem is ShapeNode)
                {
                    ShapeNode node = selectedItem as ShapeNode;
                    node.RotationAngle = node.RotationAngle + rotateValue;
                }
            }
        }
        /// <summary>
        /// Undo-history position at construction or at the last successful save.
        /// </summary>
        public Command LastCommand { get; set; }
        /// <summary>
        /// Compares references with the next undo command. Undoing back to the saved point reports
        /// unmodified again, and any other position reports modified.
        /// </summary>
        public bool CheckIfModified(Command lastCommand)
        {
            if (lastCommand==Model.Diagram.UndoManager.History.NextUndo)
                return false;
            else
                return true;
        }

        
        /// <summary>
        /// Turns every anchor black on shapes that have no incoming or outgoing links. This clears
        /// red marks left by ReColorAnchorPoints.
        /// </summary>
        public void RecolorUnConnectedShapeNodes()
        {
            foreach (DiagramItem item in Model.Diagram.Items)
            {
                if (item is ShapeNode)
                {
                    ShapeNode node = item as ShapeNode;
                    if (node.OutgoingLinks.Count == 0 && node.IncomingLinks.Count == 0)
                    {
                        if (node.AnchorPattern != null && node.AnchorPattern.Points != null)
                        {
                            foreach (AnchorPoint anchorPoint in node.AnchorPattern.Points)
                            {
                                anchorPoint.Color = Color.Black;
                            }
                        }
                    }
                }
                
            }
        }
        /// <summary>
        /// method for exit button
        /// </summary>
        public static void Exit()
        {
            // Ends the application's message loops.
            Application.Exit(); 
        }

        /// <summary>
        /// Check  if application has Documentation/UserGuid with specific culture
        /// if there is not such help file, application shows  Userguide.chm
        /// </summary>
        public void CheckHelpFile()
        {
            // The help file path is relative to the working directory and ends with the two-letter
            // language code. Example: a French UI checks Documentation/Userguidefr.chm and sets
            // Culture to "fr" only if that file exists, otherwise to "en".
            var helpfileinfo = new FileInfo(@"Documentation/Userguide" + Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName + @".chm");
            Culture = !helpfileinfo.Exists ? "en" : Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
        }

        protected override void OnPropertyEvent(object source, PropertyEventArgs args)
        {
        }

        /// <summary>
        /// Does nothing for an English UI. Otherwise only the direct sub-items whose text exactly
        /// matches the English captions are replaced. Once translated they no longer match, so
        /// calling this again leaves them as they are.
        /// </summary>
        public void TranslateColorPicker(ColorPickerDropDown picker)
        {
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() != "en")
            {
                foreach (BaseItem item in picker.SubItems)
                {
                    if (item is ButtonItem || item is LabelItem)
                    {
                        switch (item.Text)
                        {
                            case "Theme Colors":
                                item.Text = Translations.ThemeColors;
                                break;
                            case "Standard Colors":
                                item.Text = Translations.StandardColors;
                                break;
                            case "&More Colors...":
                                item.Text = Translations.MoreColors;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the embedded transparency pattern on first use and keeps that same instance
        /// afterward. SaveDiagram relies on this when it compares references. If the resource is
        /// missing, null is returned and loading is tried again on the next access.
        /// </summary>
        public Image TransparentbackgroundImage
        {
            get
            {
                if (_transparentbackgroundImage == null)
                {
                    Assembly currentAssembly = Assembly.GetExecutingAssembly();
                    Stream stream =
                        currentAssembly.GetManifestResourceStream("ProcessMap3.Resources.Transparent.png");
                    if (stream != null)
                    {
                        using (Image source = Image.FromStream(stream))
                        {
                            // The image is copied into a new Bitmap, so the stream and the source
                            // image can be disposed. An image read with Image.FromStream needs its
                            // stream kept open for as long as the image is in use.
                            _transparentbackgroundImage = new Bitmap(source);
                        }
                        stream.Dispose();
                    }
                }

                return _transparentbackgroundImage;
            }
        }
        #endregion
    }
}
