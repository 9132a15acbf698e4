/*
 * Provides a zoomable drawing canvas control that keeps shapes in an ordered list of layers,
 * paints them, and turns mouse presses, drags and releases into drawing, selecting, moving and
 * turning shapes. Mouse positions are divided by Zoom into unit coordinates, and OnPaint scales
 * the shapes back up, while the grid and selection marks are drawn in screen pixels. The mouse
 * handlers share state: drawingShape holds the shape being drawn until FinishShape adds it to the
 * working layer, and isSelectingArea, isMoving and rotatingShape carry a drag from press to
 * release. Edit, order and align methods work on the selected shapes, and the ShapeAdded,
 * ShapeSelected and DrawTypeToSelecting events report changes to the host.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Codeidea.UltraGraphics
{
    /// <summary>
    /// Select, RotateSelect, AddPoint and RemovePoint act on existing shapes; each other value
    /// names the kind of shape a press starts drawing, as CreateDrawingShape maps them.
    /// </summary>
    public enum MyDrawType
    {
        Select,
        Line,
        Polyline,
        Polygon,
        RuleLine,
        Rectangle,
        Ellipse,
        Image,
        RotateSelect,
        ElliArc,
        PolyBezier,
        Text,
        AddPoint,
        RemovePoint,
        LinkPoint
    }

    /// <summary>
    /// Line draws full grid lines; Pixel draws a single black pixel at each grid crossing.
    /// </summary>
    public enum MyGridType
    {
        Line,
        Pixel
    }

    public class ShapeAddedEventArgs : EventArgs
    {
        private MyShape workingShape;

        public ShapeAddedEventArgs(MyShape shape)
        {
            workingShape=shape;
        }

        public MyShape WorkingShape
        {
            get { return workingShape; }
        }
    }

    public class ShapeSelectedEventArgs : EventArgs
    {
        private MyShape selectedShape;

        public ShapeSelectedEventArgs(MyShape shape)
        {
            selectedShape=shape;
        }

        /// <summary>
        /// The shape clicked, or null for a click on empty canvas.
        /// </summary>
        public MyShape SelectedShape
        {
            get { return selectedShape; }
        }
    }

    public delegate void ShapeAddedEventHandler(object sender,ShapeAddedEventArgs e);
    public delegate void ShapeSelectedEventHandler(object sender,ShapeSelectedEventArgs e);
    /// <summary>
    /// Raised by FinishShape after it switches the draw type back to Select.
    /// </summary>
    public delegate void DrawTypeToSelectingEventHandler(object sender);

    /// <summary>
    /// The drawing canvas: a white page with a grid, the shapes in their layers, the mouse tools
    /// that draw and edit them, and the Edit and Align operations. Shapes keep unit coordinates
    /// and are painted scaled by Zoom.
    /// </summary>
    public class MyCAD : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// A named list of shapes. The canvas draws its layers in order, each from index 0 up.
        /// </summary>
        private class MyLayer
        {
            public string Name;
            /// <summary>
            /// Shapes in drawing order: a later index is painted over an earlier one and is found
            /// first by hit tests.
            /// </summary>
            public ArrayList Shapes=new ArrayList();
        }

        private string diskFileVersion="";
        private int gridWidth=10;
        private int gridHeight=10;
        private int pageWidth;
        private int pageHeight;
        private Font pageHeadFont;
        private Font pageFootFont;
        private Pen pen=new Pen(Color.Black,1);
        private Brush brush=new SolidBrush(Color.White);
        private bool brushShow;
        private MyDrawType drawType=MyDrawType.Select;
        private bool gridShow=true;
        private MyGridType gridType=MyGridType.Line;
        private bool snap;
        private bool snapShape;
        private double zoom=1;
        private ArrayList layers=new ArrayList();
        /// <summary>
        /// The layer that AddShape puts new shapes in; it is null after DeleteAllShapes until
        /// AddShape makes a new Layer0.
        /// </summary>
        private MyLayer workingLayer;
        /// <summary>
        /// Selected shapes in the order they were selected; the first is the one GetSelectedShape
        /// returns and ShapeSelected reports.
        /// </summary>
        private ArrayList selectedShapes=new ArrayList();
        /// <summary>
        /// Holds clones of copied shapes rather than shapes on the canvas, so editing or deleting
        /// the originals leaves it as it was.
        /// </summary>
        private ArrayList clipboard=new ArrayList();
        //----Mouse state----
        private MyShape drawingShape;
        /// <summary>
        /// Mouse positions in unit coordinates (pixels divided by Zoom): downPoint from the last
        /// left press, currentPoint from the last move; together they span the selecting rectangle.
        /// </summary>
        private PointF downPoint;
        private PointF currentPoint;
        private bool isSelectingArea;
        private bool isMoving;
        /// <summary>
        /// While moving, moveAnchor is the pressed shape's first point at the press and movedOffset
        /// is the total shift already applied to the selection, so each move applies only the
        /// difference.
        /// </summary>
        private PointF moveAnchor;
        private PointF movedOffset;
        /// <summary>
        /// While turning, the shape and its Angle at the press; each move sets the angle to this
        /// start angle plus the turn since the press.
        /// </summary>
        private MyShape rotatingShape;
        private float startAngle;

        public event ShapeAddedEventHandler ShapeAdded;
        public event ShapeSelectedEventHandler ShapeSelected;
        public event DrawTypeToSelectingEventHandler DrawTypeToSelecting;

        public MyCAD()
        {
            // Double buffering with all painting done in OnPaint keeps the repaint after each
            // mouse move from flickering; ResizeRedraw repaints the grid when Zoom resizes the
            // control.
            SetStyle(ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer|ControlStyles.UserPaint|ControlStyles.ResizeRedraw,true);
            BackColor=Color.White;
            // A canvas starts with one working layer, so AddShape has somewhere to put shapes.
            NewLayer("Layer0",true);
        }

        //----Properties----
        public string DiskFileVersion
        {
            get { return diskFileVersion; }
            set { diskFileVersion=value; }
        }

        /// <summary>
        /// The grid spacing across, also the snap spacing.
        /// </summary>
        public int GridWidth
        {
            get { return gridWidth; }
            // Invalidate repaints the grid at the new spacing; snapping reads the field each time
            // it runs.
            set { gridWidth=value; Invalidate(); }
        }

        public int GridHeight
        {
            get { return gridHeight; }
            set { gridHeight=value; Invalidate(); }
        }

        public int PageWidth
        {
            get { return pageWidth; }
            set { pageWidth=value; }
        }

        public int PageHeight
        {
            get { return pageHeight; }
            set { pageHeight=value; }
        }

        public Font PageHeadFont
        {
            get { return pageHeadFont; }
            set { pageHeadFont=value; }
        }

        public Font PageFootFont
        {
            get { return pageFootFont; }
            set { pageFootFont=value; }
        }

        /// <summary>
        /// The pen, brush and font that a new shape takes copies of.
        /// </summary>
        public Pen Pen
        {
            get { return pen; }
            set { pen=value; }
        }

        public Brush Brush
        {
            get { return brush; }
            set { brush=value; }
        }

        public bool BrushShow
        {
            get { return brushShow; }
            set { brushShow=value; }
        }

        public MyDrawType DrawType
        {
            get { return drawType; }
            set
            {
                // Changing the tool drops any shape that is half drawn, so a polyline started with
                // one tool is not finished by another.
                drawType=value;
                drawingShape=null;
                Invalidate();
            }
        }

        public bool GridShow
        {
            get { return gridShow; }
            set { gridShow=value; Invalidate(); }
        }

        public MyGridType GridType
        {
            get { return gridType; }
            set { gridType=value; Invalidate(); }
        }

        public bool Snap
        {
            get { return snap; }
            set { snap=value; }
        }

        public bool SnapShape
        {
            get { return snapShape; }
            set { snapShape=value; }
        }

        /// <summary>
        /// The scale the shapes are painted at. The control grows and shrinks with it.
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                // The control size is scaled by the ratio of new to old zoom before the field
                // changes: 800 pixels wide at zoom 1 becomes 1600 at zoom 2, so the page keeps its
                // size in units.
                Size=new Size((int)(Width*value/zoom),(int)(Height*value/zoom));
                zoom=value;
                Invalidate();
            }
        }

        //----Shapes and layers----
        /// <summary>
        /// Every shape in drawing order, the back one first.
        /// </summary>
        public MyShape[] MyShapes
        {
            get
            {
                // A new array is built on each read, layer by layer, so callers can keep it while
                // shapes are added or removed; its order is the painting order OnPaint and
                // GetShapeAt use.
                ArrayList shapes=new ArrayList();
                foreach(MyLayer layer in layers)
                    shapes.AddRange(layer.Shapes);
                return (MyShape[])shapes.ToArray(typeof(MyShape));
            }
        }

        public int GetShapesCount()
        {
            return MyShapes.Length;
        }

        public MyShape GetSelectedShape()
        {
            // Null when nothing is selected; otherwise the earliest selected shape, which need not
            // be the topmost.
            if(selectedShapes.Count==0) return null;
            return (MyShape)selectedShapes[0];
        }

        public MyShape[] GetSelectedShapes()
        {
            return (MyShape[])selectedShapes.ToArray(typeof(MyShape));
        }

        public int GetSelectedShapesCount()
        {
            return selectedShapes.Count;
        }

        public Rectangle GetShapesRectangle(MyShape[] shapes)
        {
            return MyShape.GetShapesRectangle(shapes);
        }

        public void NewLayer(string name,bool isWorkingLayer)
        {
            MyLayer layer=new MyLayer();
            layer.Name=name;
            layers.Add(layer);
            // The new layer goes last, so its shapes are painted over those of the earlier layers.
            if(isWorkingLayer) workingLayer=layer;
        }

        public void DeleteAllShapes()
        {
            // The layers themselves go, not only their shapes; the next AddShape creates a fresh
            // Layer0.
            layers.Clear();
            workingLayer=null;
            selectedShapes.Clear();
            drawingShape=null;
            Invalidate();
        }

        /// <summary>
        /// Adds a shape of the kind typeName names, holding a copy of the given shape.
        /// </summary>
        public void CreateAddShapeByName(string typeName,MyShape shape)
        {
            MyShape newShape=MyShape.CreateShape(typeName);
            newShape.CopyFrom(shape);
            AddShape(newShape);
        }

        /// <summary>
        /// The program offers no undo (its Undo menu item and button are disabled), so the
        /// canvas keeps no undo history and there is nothing to clear.
        /// </summary>
        public void ClearAllUndoStuff()
        {
        }

        private void AddShape(MyShape shape)
        {
            if(workingLayer==null) NewLayer("Layer0",true);
            workingLayer.Shapes.Add(shape);
            // Owner links the shape back to this canvas; RemoveShape sets it to null again.
            shape.Owner=this;
            Invalidate();
        }

        private MyLayer GetLayer(MyShape shape)
        {
            foreach(MyLayer layer in layers)
                if(layer.Shapes.Contains(shape)) return layer;
            return null;
        }

        private void RemoveShape(MyShape shape)
        {
            // GetLayer searches the layers for the shape, so the shape must be on the canvas.
            GetLayer(shape).Shapes.Remove(shape);
            shape.Owner=null;
        }

        /// <summary>
        /// The topmost visible shape under the point, or null.
        /// </summary>
        private MyShape GetShapeAt(PointF point)
        {
            MyShape[] shapes=MyShapes;
            // Walks from the last painted shape down, so the one on top wins, and hidden shapes
            // can't be clicked. The tolerance 3/zoom is three screen pixels in unit coordinates,
            // for example 1.5 units at zoom 2.
            for(int i=shapes.Length-1;i>=0;i--)
                if(shapes[i].Visible && shapes[i].HitTest(point,(float)(3/zoom)))
                    return shapes[i];
            return null;
        }

        private void SelectShapes(MyShape[] shapes)
        {
            // The whole selection is replaced, never added to.
            selectedShapes.Clear();
            selectedShapes.AddRange(shapes);
            Invalidate();
        }

        //----Edit operations----
        public void Copy()
        {
            clipboard.Clear();
            // Clones go to the clipboard, so the copies don't follow later edits of the selected
            // shapes.
            foreach(MyShape shape in GetSelectedShapes())
                clipboard.Add(shape.Clone());
        }

        public void Cut()
        {
            // Copy runs first, while the selection still holds the shapes that Delete then
            // removes.
            Copy();
            Delete();
        }

        /// <summary>
        /// Adds fresh copies of the clipboard a step down and right of the last ones, selected.
        /// </summary>
        public void Paste()
        {
            MyShape[] shapes=new MyShape[clipboard.Count];
            // Each clipboard copy is itself shifted before it is cloned, so repeated pastes step
            // on: the first lands 10 units right and down of the copied shapes, the second 20, and
            // so on.
            for(int i=0;i<clipboard.Count;i++)
            {
                ((MyShape)clipboard[i]).Move(10,10);
                shapes[i]=((MyShape)clipboard[i]).Clone();
                AddShape(shapes[i]);
            }
            // With an empty clipboard this clears the selection.
            SelectShapes(shapes);
        }

        public void Delete()
        {
            // GetSelectedShapes returns an array copy, so shapes can leave their layers while the
            // loop runs.
            foreach(MyShape shape in GetSelectedShapes())
                RemoveShape(shape);
            SelectShapes(new MyShape[0]);
        }

        /// <summary>
        /// Two or more selected shapes become one group, in the place of the topmost of them.
        /// </summary>
        public void GroupWorkingShapes()
        {
            // Fewer than two selected shapes leave everything as it is.
            if(selectedShapes.Count<2) return;
            ArrayList members=new ArrayList();
            // Members are taken in painting order across layers, not in selection order, so the
            // group keeps their stacking and the last member is the topmost.
            foreach(MyShape shape in MyShapes)
                if(selectedShapes.Contains(shape)) members.Add(shape);
            MyShape top=(MyShape)members[members.Count-1];
            // Every member but the topmost leaves its layer; the topmost stays as a placeholder
            // for the group.
            for(int i=0;i<members.Count-1;i++)
                RemoveShape((MyShape)members[i]);
            // The layer and index are read after the removals, because removing members below the
            // top in the same layer lowers its index.
            MyLayer layer=GetLayer(top);
            int index=layer.Shapes.IndexOf(top);
            MyGroup group=new MyGroup();
            // The group gets a copy of the canvas pen, so later pen changes on the canvas don't
            // reach it.
            group.Pen=(Pen)pen.Clone();
            group.SetMembers((MyShape[])members.ToArray(typeof(MyShape)));
            // Writing the group into the topmost member's slot replaces that member and keeps the
            // group at the same depth.
            layer.Shapes[index]=group;
            group.Owner=this;
            SelectShapes(new MyShape[]{group});
        }

        /// <summary>
        /// A group's members back in its place, selected.
        /// </summary>
        public void UngroupShape(MyShape shape,bool isRedraw)
        {
            if(!(shape is MyGroup)) return;
            MyLayer layer=GetLayer(shape);
            int index=layer.Shapes.IndexOf(shape);
            // The released members take the group's slot in the same order, so the first member
            // ends up lowest.
            MyShape[] members=(shape as MyGroup).ReleaseMembers();
            layer.Shapes.RemoveAt(index);
            layer.Shapes.InsertRange(index,members);
            foreach(MyShape member in members)
                member.Owner=this;
            // The selection is replaced without SelectShapes so that isRedraw can hold back the
            // repaint.
            selectedShapes.Clear();
            selectedShapes.AddRange(members);
            if(isRedraw) Invalidate();
        }

        //----Order----
        public void SendToBack(MyShape shape,bool isRedraw)
        {
            MoveInLayer(shape,-1,isRedraw);
        }

        public void SendToBackByStep(MyShape shape,bool isRedraw)
        {
            MoveInLayer(shape,0,isRedraw);
        }

        public void BringToFront(MyShape shape,bool isRedraw)
        {
            MoveInLayer(shape,2,isRedraw);
        }

        public void BringToFrontByStep(MyShape shape,bool isRedraw)
        {
            MoveInLayer(shape,1,isRedraw);
        }

        /// <summary>
        /// Moves the shape in its layer's order: to the back (-1), one step back (0), one step to
        /// the front (1) or to the front (2).
        /// </summary>
        private void MoveInLayer(MyShape shape,int where,bool isRedraw)
        {
            if(shape==null) return;
            // Order changes stay inside the shape's own layer; a shape is never moved to another
            // layer.
            ArrayList shapes=GetLayer(shape).Shapes;
            int index=shapes.IndexOf(shape);
            // A where of -1, or any value other than 0, 1 and 2, leaves newIndex at 0, the back.
            // newIndex is worked out before the removal: with five shapes and the shape at index
            // 2, where 1 gives 3 and where 2 gives 4, and after RemoveAt the Insert puts it one
            // step forward or at the end.
            int newIndex=0;
            if(where==0) newIndex=Math.Max(0,index-1);
            if(where==1) newIndex=Math.Min(shapes.Count-1,index+1);
            if(where==2) newIndex=shapes.Count-1;
            shapes.RemoveAt(index);
            shapes.Insert(newIndex,shape);
            if(isRedraw) Invalidate();
        }

        public void LockUnlockforShapes(MyShape shape,bool isLock)
        {
            // A locked shape can still be selected, but moving, turning and aligning skip it, and
            // its selection mark is red.
            shape.Lock=isLock;
        }

        public void FlipHorizontal(MyShape shape)
        {
            // The flag toggles, so calling twice restores the shape.
            if(shape!=null) shape.IsFlipHorizontal=!shape.IsFlipHorizontal;
        }

        public void FlipVertical(MyShape shape)
        {
            if(shape!=null) shape.IsFlipVertical=!shape.IsFlipVertical;
        }

        //----Align----
        public void AlignLeft()
        {
            AlignShapes(0,-1);
        }

        public void AlignRight()
        {
            AlignShapes(1,-1);
        }

        public void AlignTop()
        {
            AlignShapes(-1,0);
        }

        public void AlignBottom()
        {
            AlignShapes(-1,1);
        }

        public void AlignHorizontalCenter()
        {
            // Horizontal centre lines up centres across (x); vertical centre lines them up down
            // the page (y).
            AlignShapes(0.5F,-1);
        }

        public void AlignVerticalCenter()
        {
            AlignShapes(-1,0.5F);
        }

        /// <summary>
        /// Lines up the selected unlocked shapes with the rectangle around the selection: xPart
        /// and yPart are how far across it (0 the left or top edge, 0.5 the centre, 1 the right or
        /// bottom edge) each shape's same place goes; a negative part leaves that direction.
        /// </summary>
        private void AlignShapes(float xPart,float yPart)
        {
            MyShape[] shapes=GetSelectedShapes();
            // A single shape has nothing to line up with.
            if(shapes.Length<2) return;
            // The rectangle spans every selected shape, locked ones included, so a locked shape
            // can stay put while the others line up with it.
            RectangleF area=shapes[0].GetBounds();
            for(int i=1;i<shapes.Length;i++)
                area=RectangleF.Union(area,shapes[i].GetBounds());
            foreach(MyShape shape in shapes)
            {
                if(shape.Lock) continue;
                RectangleF bounds=shape.GetBounds();
                float dx=0;
                float dy=0;
                // The shape's point at the same fraction of its own bounds moves to the area's
                // point: area X 0 width 100, shape X 20 width 10 and xPart 0.5 give dx = 50 - 25 =
                // 25, centring the shape at 50.
                if(xPart>=0) dx=area.X+area.Width*xPart-(bounds.X+bounds.Width*xPart);
                if(yPart>=0) dy=area.Y+area.Height*yPart-(bounds.Y+bounds.Height*yPart);
                shape.Move(dx,dy);
            }
        }

        //----Paint----
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g=e.Graphics;
            // The grid is drawn in screen pixels, before scaling; a zero or negative spacing draws
            // no grid.
            if(gridShow && gridWidth>0 && gridHeight>0) DrawGrid(g);
            // Shapes keep unit coordinates, so this transform scales them, pen widths included, by
            // Zoom.
            g.ScaleTransform((float)zoom,(float)zoom);
            foreach(MyShape shape in MyShapes)
                shape.Draw(g);
            // The shape being drawn is painted last, over every layer.
            if(drawingShape!=null) drawingShape.Draw(g);
            // Selection marks are drawn after the reset, in pixels, so they stay a thin dashed
            // outline 2 pixels outside the shape at any zoom; locked shapes get red, others blue.
            g.ResetTransform();
            foreach(MyShape shape in selectedShapes)
            {
                RectangleF bounds=shape.GetBounds();
                Pen markPen=new Pen(shape.Lock?Color.Red:Color.Blue);
                markPen.DashStyle=DashStyle.Dash;
                g.DrawRectangle(markPen,(float)(bounds.X*zoom)-2,(float)(bounds.Y*zoom)-2,(float)(bounds.Width*zoom)+4,(float)(bounds.Height*zoom)+4);
                markPen.Dispose();
            }
            if(isSelectingArea)
            {
                // The selecting rectangle is kept in unit coordinates and scaled to pixels here by
                // hand.
                Pen areaPen=new Pen(Color.Gray);
                areaPen.DashStyle=DashStyle.Dot;
                RectangleF area=GetSelectingArea();
                g.DrawRectangle(areaPen,(float)(area.X*zoom),(float)(area.Y*zoom),(float)(area.Width*zoom),(float)(area.Height*zoom));
                areaPen.Dispose();
            }
        }

        private void DrawGrid(Graphics g)
        {
            double stepX=gridWidth*zoom;
            double stepY=gridHeight*zoom;
            Pen gridPen=new Pen(Color.LightGray);
            if(gridType==MyGridType.Line)
            {
                for(double x=stepX;x<Width;x+=stepX)
                    g.DrawLine(gridPen,(float)x,0,(float)x,Height);
                for(double y=stepY;y<Height;y+=stepY)
                    g.DrawLine(gridPen,0,(float)y,Width,(float)y);
            }
            else
            {
                // Each crossing gets one black pixel, whatever the zoom.
                for(double x=stepX;x<Width;x+=stepX)
                    for(double y=stepY;y<Height;y+=stepY)
                        g.FillRectangle(Brushes.Black,(float)x,(float)y,1,1);
            }
            gridPen.Dispose();
        }

        private RectangleF GetSelectingArea()
        {
            // Normalised so that a drag up or to the left still gives a positive width and height.
            return RectangleF.FromLTRB(Math.Min(downPoint.X,currentPoint.X),Math.Min(downPoint.Y,currentPoint.Y),Math.Max(downPoint.X,currentPoint.X),Math.Max(downPoint.Y,currentPoint.Y));
        }

        //----Snap----
        /// <summary>
        /// With SnapShape, a point within a few pixels of another shape's point lands on it;
        /// otherwise, with Snap, on the nearest grid crossing.
        /// </summary>
        private PointF SnapPoint(PointF point)
        {
            if(snapShape)
            {
                // The search radius starts at 5 screen pixels in units and shrinks to each closer
                // point found, so the nearest point within the radius wins.
                float nearest=(float)(5/zoom);
                bool isFound=false;
                PointF found=point;
                foreach(MyShape shape in MyShapes)
                {
                    // While moving, the selected shapes are skipped so a moved shape doesn't snap
                    // onto its own points.
                    if(isMoving && selectedShapes.Contains(shape)) continue;
                    foreach(PointF shapePoint in shape.ThePoints)
                    {
                        // Measured against a segment whose two ends are both the shape's point.
                        float distance=MyShape.GetSegmentDistance(point,shapePoint,shapePoint);
                        if(distance<=nearest)
                        {
                            nearest=distance;
                            found=shapePoint;
                            isFound=true;
                        }
                    }
                }
                // A shape point wins over the grid; with none in range the grid snap below still
                // applies.
                if(isFound) return found;
            }
            // Each coordinate rounds to the nearest multiple of the grid spacing: with spacing 10,
            // 23.6 becomes 20 and 26 becomes 30. Math.Round rounds halves to even, so 25 becomes
            // 20 and 35 becomes 40.
            if(snap && gridWidth>0 && gridHeight>0)
                return new PointF((float)Math.Round(point.X/gridWidth)*gridWidth,(float)Math.Round(point.Y/gridHeight)*gridHeight);
            return point;
        }

        //----Mouse tools----
        private MyShape CreateDrawingShape()
        {
            // Select, RotateSelect, AddPoint and RemovePoint are handled in OnMouseDown before
            // this is called; each other draw type has a case.
            switch(drawType)
            {
                case MyDrawType.Line: return new MyLine();
                case MyDrawType.Polyline: return new MyPolyline();
                case MyDrawType.Polygon: return new MyPolygon();
                case MyDrawType.RuleLine: return new MyRuleLine();
                case MyDrawType.Rectangle: return new MyRectangle();
                case MyDrawType.Ellipse: return new MyEllipse();
                case MyDrawType.Image: return new MyImage();
                case MyDrawType.ElliArc: return new MyElliArc();
                case MyDrawType.PolyBezier: return new MyPolyBezier();
                case MyDrawType.Text: return new MyText();
                case MyDrawType.LinkPoint: return new MyLinkPoint();
            }
            return null;
        }

        private bool IsPolyDrawing()
        {
            // Poly shapes collect points over several clicks and end on a double-click; every
            // other shape is drawn in one press, drag and release.
            return drawType==MyDrawType.Polyline || drawType==MyDrawType.Polygon || drawType==MyDrawType.PolyBezier;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button draws or selects.
            if(e.Button!=MouseButtons.Left) return;
            // The pixel position becomes unit coordinates: at zoom 2, pixel (100, 40) is (50, 20).
            PointF point=new PointF((float)(e.X/zoom),(float)(e.Y/zoom));
            downPoint=point;
            currentPoint=point;
            float tolerance=(float)(3/zoom);
            if(drawType==MyDrawType.Select || drawType==MyDrawType.RotateSelect)
            {
                SelectAt(point);
            }
            else if(drawType==MyDrawType.AddPoint || drawType==MyDrawType.RemovePoint)
            {
                MyShape[] shapes=MyShapes;
                // A point is added to, or removed from, only the topmost shape that accepts the
                // click.
                for(int i=shapes.Length-1;i>=0;i--)
                {
                    if(drawType==MyDrawType.AddPoint && shapes[i].AddPoint(point,tolerance)) break;
                    if(drawType==MyDrawType.RemovePoint && shapes[i].RemovePoint(point,tolerance)) break;
                }
            }
            else if(drawingShape!=null)
            {
                // Each click fixes the point that follows the mouse and adds a new one; the
                // double-click drops that one and ends the shape.
                PointF[] points=drawingShape.ThePoints;
                if(e.Clicks>=2)
                {
                    // Example: a polyline pressed at A and clicked at B holds [A, B, B]; a
                    // double-click at C first arrives as a single click, giving [A, B, C, C], then
                    // with Clicks 2, dropping the last copy to leave [A, B, C].
                    PointF[] fixedPoints=new PointF[points.Length-1];
                    Array.Copy(points,fixedPoints,fixedPoints.Length);
                    drawingShape.ThePoints=fixedPoints;
                    // Too few points for the shape's kind discard the shape instead of adding it.
                    if(fixedPoints.Length>=drawingShape.MinPointsCount) FinishShape();
                    else drawingShape=null;
                }
                else
                {
                    PointF[] newPoints=new PointF[points.Length+1];
                    Array.Copy(points,newPoints,points.Length);
                    // The point that was following the mouse is fixed at the snapped click, and a
                    // new following point starts on top of it.
                    newPoints[points.Length-1]=SnapPoint(point);
                    newPoints[points.Length]=newPoints[points.Length-1];
                    drawingShape.ThePoints=newPoints;
                }
            }
            else
            {
                drawingShape=CreateDrawingShape();
                // The shape takes clones of the canvas pen, brush and font, so later changes to
                // them only affect shapes drawn afterwards.
                drawingShape.Pen=(Pen)pen.Clone();
                drawingShape.Brush=(Brush)brush.Clone();
                drawingShape.BrushShow=brushShow;
                drawingShape.Font=(Font)Font.Clone();
                PointF start=SnapPoint(point);
                // Text and link points need one point, so they are finished on the press itself.
                if(drawType==MyDrawType.Text || drawType==MyDrawType.LinkPoint)
                {
                    drawingShape.ThePoints=new PointF[]{start};
                    FinishShape();
                }
                else drawingShape.ThePoints=new PointF[]{start,start};
            }
            Invalidate();
        }

        /// <summary>
        /// A click with Select or RotateSelect: the shape under the pointer is selected, with Ctrl
        /// added or taken out; on empty canvas the selection is cleared and a selecting rectangle
        /// starts. A press on a selected shape starts moving, or with RotateSelect turning.
        /// ShapeSelected names the first selected shape, the one that the Property page edits.
        /// </summary>
        private void SelectAt(PointF point)
        {
            MyShape shape=GetShapeAt(point);
            bool isControl=(Control.ModifierKeys&Keys.Control)==Keys.Control;
            if(shape==null)
            {
                // On empty canvas with Ctrl held the selection is kept, so the selecting rectangle
                // adds to it.
                if(!isControl) selectedShapes.Clear();
                isSelectingArea=true;
            }
            else if(isControl && selectedShapes.Contains(shape)) selectedShapes.Remove(shape);
            else if(isControl) selectedShapes.Add(shape);
            else if(!selectedShapes.Contains(shape)) SelectShapes(new MyShape[]{shape});
            // A move or turn starts only if the pressed shape is selected after this click, so a
            // Ctrl-click that took it out doesn't drag it.
            if(shape!=null && selectedShapes.Contains(shape))
            {
                if(drawType==MyDrawType.RotateSelect)
                {
                    rotatingShape=shape;
                    // The turn is measured from the angle at the press, not added up move by move.
                    startAngle=shape.Angle;
                }
                else
                {
                    isMoving=true;
                    // The pressed shape's first point is the anchor that snapping in OnMouseMove
                    // lines up.
                    moveAnchor=shape.ThePoints[0];
                    movedOffset=PointF.Empty;
                }
            }
            // Fires on every click, with null when nothing ends up selected.
            OnShapeSelected(GetSelectedShape());
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PointF point=new PointF((float)(e.X/zoom),(float)(e.Y/zoom));
            currentPoint=point;
            // Poly shapes follow the mouse between clicks with no button down; other shapes follow
            // only while the left button is held.
            if(drawingShape!=null && (IsPolyDrawing() || e.Button==MouseButtons.Left))
            {
                drawingShape.ThePoints[drawingShape.ThePoints.Length-1]=SnapPoint(point);
            }
            else if(isMoving)
            {
                // The pressed shape's first point leads, so that it lands on the grid or on
                // another shape's point; the other selected shapes move with it.
                PointF target=SnapPoint(new PointF(moveAnchor.X+point.X-downPoint.X,moveAnchor.Y+point.Y-downPoint.Y));
                // Only the step since the last move is applied: with the anchor at (12, 7), a grid
                // of 10 and the mouse 5 right and 1 down, the target (17, 8) snaps to (20, 10) and
                // the selection moves by (8, 3); a further move to 9 right and 2 down snaps to the
                // same point and moves by (0, 0).
                float dx=target.X-moveAnchor.X-movedOffset.X;
                float dy=target.Y-moveAnchor.Y-movedOffset.Y;
                // Locked shapes stay put while the rest of the selection moves.
                foreach(MyShape shape in selectedShapes)
                    if(!shape.Lock) shape.Move(dx,dy);
                movedOffset=new PointF(target.X-moveAnchor.X,target.Y-moveAnchor.Y);
            }
            else if(rotatingShape!=null && !rotatingShape.Lock)
            {
                PointF center=rotatingShape.GetCenter();
                // The turn is the angle between the press and the pointer as seen from the shape's
                // centre, in radians as Math.Atan2 gives them: a press right of the centre and a
                // pointer straight below it give a quarter turn, about 1.571.
                double turn=Math.Atan2(point.Y-center.Y,point.X-center.X)-Math.Atan2(downPoint.Y-center.Y,downPoint.X-center.X);
                rotatingShape.Angle=(float)(startAngle+turn);
            }
            else if(!isSelectingArea) return;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if(e.Button!=MouseButtons.Left) return;
            if(drawingShape!=null && !IsPolyDrawing())
            {
                PointF[] points=drawingShape.ThePoints;
                // A press and release on one spot leaves both points equal, and that empty shape
                // is dropped.
                if(points[0]!=points[1]) FinishShape();
                else drawingShape=null;
            }
            if(isSelectingArea)
            {
                RectangleF area=GetSelectingArea();
                // Only visible shapes lying wholly inside the rectangle are added; shapes it
                // merely crosses are not.
                foreach(MyShape shape in MyShapes)
                    if(shape.Visible && !selectedShapes.Contains(shape) && area.Contains(shape.GetBounds()))
                        selectedShapes.Add(shape);
                if(selectedShapes.Count>0) OnShapeSelected(GetSelectedShape());
            }
            // The Property page shows the first selected shape again, with its new angle if it was the one turned.
            if(rotatingShape!=null) OnShapeSelected(GetSelectedShape());
            // Every drag state ends on release, whichever tool began it.
            isSelectingArea=false;
            isMoving=false;
            rotatingShape=null;
            Invalidate();
        }

        /// <summary>
        /// The drawn shape joins the working layer and becomes the selection; then the canvas
        /// goes back to Select.
        /// </summary>
        private void FinishShape()
        {
            MyShape shape=drawingShape;
            drawingShape=null;
            // TextOutPoint starts at the shape's first point.
            shape.TextOutPoint=shape.ThePoints[0];
            AddShape(shape);
            SelectShapes(new MyShape[]{shape});
            if(ShapeAdded!=null) ShapeAdded(this,new ShapeAddedEventArgs(shape));
            // The field is set directly instead of through DrawType, whose setter would drop
            // drawingShape and repaint, both already done here; the host learns of the switch
            // through DrawTypeToSelecting.
            drawType=MyDrawType.Select;
            if(DrawTypeToSelecting!=null) DrawTypeToSelecting(this);
        }

        private void OnShapeSelected(MyShape shape)
        {
            Invalidate();
            if(ShapeSelected!=null) ShapeSelected(this,new ShapeSelectedEventArgs(shape));
        }
    }
}
