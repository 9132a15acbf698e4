/*
 * Holds a shape's points in its own unturned space and derives everything else from them. GetPath
 * builds the outline that each kind overrides, and GetMatrix turns and mirrors that outline about
 * its centre. Bounds, hit testing, drawing and point editing all go through that one matrix, and
 * canvas points are brought back into shape space with the inverted matrix before they are
 * compared or inserted. Most property setters call Changed to repaint Owner; Info and Tag do not,
 * and Read fills fields directly without repainting. Write and Read must keep the same field
 * order, because CopyFrom, Clone and ReadShape all read back exactly what Write produced.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace Codeidea.UltraGraphics
{
    /// <summary>
    /// What every shape kind shares: its points, pen, brush, font and flags, drawing turned and
    /// mirrored about its centre, bounds, hit testing, moving and the stream form that the library
    /// file and the canvas's copies use. ToString() gives the kind's full type name, from which
    /// CreateShape makes the kind back.
    /// </summary>
    public abstract class MyShape
    {
        /// <summary>
        /// Where the caption is drawn, in canvas coordinates: Draw uses it after the turn and
        /// mirror are undone, so the caption stays upright, and Move shifts it along with the
        /// points.
        /// </summary>
        public PointF TextOutPoint;
        /// <summary>
        /// Starts empty so that length checks work before any points are set; each kind decides how
        /// many points it needs.
        /// </summary>
        protected PointF[] thePoints=new PointF[0];
        private Pen pen=new Pen(Color.Black,1);
        private Brush brush=new SolidBrush(Color.White);
        private bool brushShow;
        private Font font=new Font("Arial",9F);
        private float angle;
        private string caption="";
        private string info="";
        private int tag;
        private bool captionShow;
        private bool isFlipHorizontal;
        private bool isFlipVertical;
        private bool visible=true;
        private bool isLock;
        /// <summary>
        /// The canvas that shows this shape, repainted when a property changes.
        /// </summary>
        internal Control Owner;

        //----Properties----
        public PointF[] ThePoints
        {
            get { return thePoints; }
            set { thePoints=value; Changed(); }
        }

        public Pen Pen
        {
            get { return pen; }
            set { pen=value; Changed(); }
        }

        public Brush Brush
        {
            get { return brush; }
            set { brush=value; Changed(); }
        }

        public bool BrushShow
        {
            get { return brushShow; }
            set { brushShow=value; Changed(); }
        }

        public Font Font
        {
            get { return font; }
            set { font=value; Changed(); }
        }

        /// <summary>
        /// The turn about the shape's centre, in radians.
        /// </summary>
        public float Angle
        {
            get { return angle; }
            set { angle=value; Changed(); }
        }

        public string Caption
        {
            get { return caption; }
            set { caption=value; Changed(); }
        }

        public string Info
        {
            get { return info; }
            set { info=value; }
        }

        public int Tag
        {
            get { return tag; }
            set { tag=value; }
        }

        public bool CaptionShow
        {
            get { return captionShow; }
            set { captionShow=value; Changed(); }
        }

        public bool IsFlipHorizontal
        {
            get { return isFlipHorizontal; }
            set { isFlipHorizontal=value; Changed(); }
        }

        public bool IsFlipVertical
        {
            get { return isFlipVertical; }
            set { isFlipVertical=value; Changed(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible=value; Changed(); }
        }

        public bool Lock
        {
            get { return isLock; }
            set { isLock=value; Changed(); }
        }

        public int GetPointsCount()
        {
            return thePoints.Length;
        }

        protected void Changed()
        {
            // Repaints only when the shape is on a canvas; a shape with no Owner changes without
            // any repaint.
            if(Owner!=null) Owner.Invalidate();
        }

        //----Kind----
        /// <summary>
        /// True for kinds with an inside: the brush fills it and a click in it hits the shape.
        /// </summary>
        protected virtual bool IsClosed
        {
            get { return false; }
        }

        /// <summary>
        /// The fewest points of a kind whose points the AddPoint and RemovePoint tools edit; 0 for
        /// the other kinds.
        /// </summary>
        public virtual int MinPointsCount
        {
            get { return 0; }
        }

        /// <summary>
        /// The outline before turning and mirroring.
        /// </summary>
        protected virtual GraphicsPath GetPath()
        {
            GraphicsPath path=new GraphicsPath();
            // Fewer than two points give an empty path, so the shape draws nothing and has no
            // outline to hit.
            if(thePoints.Length>1) path.AddLines(thePoints);
            return path;
        }

        protected RectangleF GetPointsRectangle()
        {
            // The first two points are opposite corners in either order; for example, (10,20) and
            // (4,5) give X 4, Y 5, width 6 and height 15. At least two points are needed.
            float left=Math.Min(thePoints[0].X,thePoints[1].X);
            float top=Math.Min(thePoints[0].Y,thePoints[1].Y);
            return new RectangleF(left,top,Math.Abs(thePoints[1].X-thePoints[0].X),Math.Abs(thePoints[1].Y-thePoints[0].Y));
        }

        //----Geometry----
        public PointF GetCenter()
        {
            // The centre of the unturned outline. Because GetMatrix turns and mirrors about this
            // point, it stays in place under the transform.
            GraphicsPath path=GetPath();
            RectangleF rect=path.GetBounds();
            path.Dispose();
            return new PointF(rect.X+rect.Width/2,rect.Y+rect.Height/2);
        }

        /// <summary>
        /// Turns by Angle and mirrors by the flip flags, both about the centre.
        /// </summary>
        public Matrix GetMatrix()
        {
            PointF center=GetCenter();
            Matrix matrix=new Matrix();
            // With the default prepend order, a point is first moved so the centre sits at the
            // origin, then mirrored, then turned, then moved back. An Angle of π/2 becomes a
            // 90-degree Rotate.
            matrix.Translate(center.X,center.Y);
            matrix.Rotate((float)(angle*180/Math.PI));
            matrix.Scale(isFlipHorizontal?-1:1,isFlipVertical?-1:1);
            matrix.Translate(-center.X,-center.Y);
            return matrix;
        }

        public RectangleF GetBounds()
        {
            GraphicsPath path=GetPath();
            // Bounds are taken after turning and mirroring, so a turned rectangle reports the
            // larger box around its corners.
            path.Transform(GetMatrix());
            RectangleF rect=path.GetBounds();
            path.Dispose();
            return rect;
        }

        public virtual bool HitTest(PointF point,float tolerance)
        {
            GraphicsPath path=GetPath();
            path.Transform(GetMatrix());
            // Widening the pen by the tolerance on each side makes a click count if it is within
            // tolerance of the stroke; for example, a pen 1 wide with tolerance 3 tests a band 7
            // wide, 3.5 on each side of the line.
            Pen widePen=new Pen(Color.Black,pen.Width+tolerance*2);
            // Kinds with an inside also hit anywhere within it; open kinds hit only near the
            // outline.
            bool hit=path.IsOutlineVisible(point,widePen) || (IsClosed && path.IsVisible(point));
            widePen.Dispose();
            path.Dispose();
            return hit;
        }

        public void Move(float dx,float dy)
        {
            // Points change in place and the centre moves with them, so the turn and mirror follow
            // the shape.
            for(int i=0;i<thePoints.Length;i++)
            {
                thePoints[i].X+=dx;
                thePoints[i].Y+=dy;
            }
            TextOutPoint.X+=dx;
            TextOutPoint.Y+=dy;
            Changed();
        }

        /// <summary>
        /// The point under a canvas point, before turning and mirroring.
        /// </summary>
        protected PointF ToShapePoint(PointF point)
        {
            // The matrix only turns and mirrors, so it can always be inverted and it keeps
            // distances; tolerances can therefore be compared in shape space unchanged.
            Matrix matrix=GetMatrix();
            matrix.Invert();
            PointF[] points=new PointF[]{point};
            matrix.TransformPoints(points);
            return points[0];
        }

        //----Points editing----
        /// <summary>
        /// Inserts a point where the given point lies on a segment between two points.
        /// </summary>
        public bool AddPoint(PointF point,float tolerance)
        {
            // Kinds with no editable points, and locked shapes, are left unchanged.
            if(MinPointsCount==0 || isLock) return false;
            PointF p=ToShapePoint(point);
            int count=thePoints.Length;
            // Closed kinds also have the segment from the last point back to the first; for
            // example, four points give four segments for a closed kind and three for an open one.
            int segments=IsClosed?count:count-1;
            for(int i=0;i<segments;i++)
            {
                // The first segment within tolerance wins, even if a later one is nearer.
                if(GetSegmentDistance(p,thePoints[i],thePoints[(i+1)%count])<=tolerance)
                {
                    PointF[] newPoints=new PointF[count+1];
                    // Points 0 to i stay, the new point goes in at i+1 and the rest shift up by
                    // one. On the closing segment i is the last point, so the new point is
                    // appended at the end.
                    Array.Copy(thePoints,0,newPoints,0,i+1);
                    newPoints[i+1]=p;
                    Array.Copy(thePoints,i+1,newPoints,i+2,count-i-1);
                    // The setter is used so that the canvas repaints.
                    ThePoints=newPoints;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the point at the given point, not below the kind's fewest points.
        /// </summary>
        public bool RemovePoint(PointF point,float tolerance)
        {
            // A shape never drops below MinPointsCount; for example, a kind with a minimum of
            // three keeps at least three points.
            if(MinPointsCount==0 || isLock || thePoints.Length<=MinPointsCount) return false;
            PointF p=ToShapePoint(point);
            for(int i=0;i<thePoints.Length;i++)
            {
                // A segment from a point to itself gives the plain distance to that point; the
                // first point within tolerance is the one removed.
                if(GetSegmentDistance(p,thePoints[i],thePoints[i])<=tolerance)
                {
                    PointF[] newPoints=new PointF[thePoints.Length-1];
                    Array.Copy(thePoints,0,newPoints,0,i);
                    Array.Copy(thePoints,i+1,newPoints,i,thePoints.Length-i-1);
                    ThePoints=newPoints;
                    return true;
                }
            }
            return false;
        }

        public static float GetSegmentDistance(PointF p,PointF a,PointF b)
        {
            float dx=b.X-a.X;
            float dy=b.Y-a.Y;
            float t=0;
            // t is how far along the segment the nearest point lies, clamped to 0..1 so it stays
            // between the ends; a zero-length segment keeps t at 0 and measures to a. For example,
            // p (5,5), a (0,0) and b (10,0) give t 0.5, nearest point (5,0) and distance 5, while
            // p (15,0) gives t 1.5, clamped to 1, and distance 5.
            if(dx!=0 || dy!=0) t=Math.Max(0,Math.Min(1,((p.X-a.X)*dx+(p.Y-a.Y)*dy)/(dx*dx+dy*dy)));
            float x=a.X+t*dx-p.X;
            float y=a.Y+t*dy-p.Y;
            return (float)Math.Sqrt(x*x+y*y);
        }

        //----Draw----
        public void Draw(Graphics g)
        {
            // Hidden shapes draw nothing, not even the caption.
            if(!visible) return;
            // Saving and restoring the state keeps this shape's matrix, and any transform
            // DrawShape adds, from affecting the next shape drawn.
            GraphicsState state=g.Save();
            g.MultiplyTransform(GetMatrix());
            DrawShape(g);
            g.Restore(state);
            // The caption is drawn after the restore, in the pen's colour, so it is neither turned
            // nor mirrored.
            if(captionShow)
            {
                SolidBrush textBrush=new SolidBrush(pen.Color);
                g.DrawString(caption,font,textBrush,TextOutPoint);
                textBrush.Dispose();
            }
        }

        protected virtual void DrawShape(Graphics g)
        {
            GraphicsPath path=GetPath();
            // Filling first leaves the outline on top; open kinds are never filled.
            if(brushShow && IsClosed) g.FillPath(brush,path);
            g.DrawPath(pen,path);
            path.Dispose();
        }

        //----Write and Read----
        public virtual void Write(BinaryWriter writer)
        {
            // The layout is fixed: count, points, text point, pen, brush colour, font, then the
            // remaining fields. Read must take them in exactly this order, and kinds that add data
            // write it after all of this.
            writer.Write(thePoints.Length);
            for(int i=0;i<thePoints.Length;i++)
            {
                writer.Write(thePoints[i].X);
                writer.Write(thePoints[i].Y);
            }
            writer.Write(TextOutPoint.X);
            writer.Write(TextOutPoint.Y);
            writer.Write(pen.Color.ToArgb());
            writer.Write(pen.Width);
            writer.Write((int)pen.DashStyle);
            writer.Write((brush as SolidBrush).Color.ToArgb());
            writer.Write(brushShow);
            writer.Write(font.Name);
            writer.Write(font.Size);
            writer.Write((int)font.Style);
            writer.Write((int)font.Unit);
            writer.Write(font.GdiCharSet);
            writer.Write(angle);
            writer.Write(caption);
            writer.Write(info);
            writer.Write(tag);
            writer.Write(captionShow);
            writer.Write(isFlipHorizontal);
            writer.Write(isFlipVertical);
            writer.Write(visible);
            writer.Write(isLock);
        }

        public virtual void Read(BinaryReader reader)
        {
            // Each field gets a new value or object, and nothing here calls Changed, so callers
            // must repaint themselves, as CopyFrom does.
            thePoints=new PointF[reader.ReadInt32()];
            for(int i=0;i<thePoints.Length;i++)
                thePoints[i]=new PointF(reader.ReadSingle(),reader.ReadSingle());
            TextOutPoint=new PointF(reader.ReadSingle(),reader.ReadSingle());
            pen=new Pen(Color.FromArgb(reader.ReadInt32()),reader.ReadSingle());
            pen.DashStyle=(DashStyle)reader.ReadInt32();
            brush=new SolidBrush(Color.FromArgb(reader.ReadInt32()));
            brushShow=reader.ReadBoolean();
            string fontName=reader.ReadString();
            float fontSize=reader.ReadSingle();
            FontStyle fontStyle=(FontStyle)reader.ReadInt32();
            GraphicsUnit fontUnit=(GraphicsUnit)reader.ReadInt32();
            // The character set is read as a single byte, matching the byte written from
            // GdiCharSet.
            font=new Font(fontName,fontSize,fontStyle,fontUnit,reader.ReadByte());
            angle=reader.ReadSingle();
            caption=reader.ReadString();
            info=reader.ReadString();
            tag=reader.ReadInt32();
            captionShow=reader.ReadBoolean();
            isFlipHorizontal=reader.ReadBoolean();
            isFlipVertical=reader.ReadBoolean();
            visible=reader.ReadBoolean();
            isLock=reader.ReadBoolean();
        }

        /// <summary>
        /// Takes over everything of the given shape, by writing it and reading it back.
        /// </summary>
        public void CopyFrom(MyShape shape)
        {
            // This relies on the given shape's data having the layout that this kind reads, which
            // holds when both are the same kind, as they are in Clone.
            MemoryStream stream=new MemoryStream();
            shape.Write(new BinaryWriter(stream));
            // Rewinding makes Read start at the first byte just written.
            stream.Position=0;
            Read(new BinaryReader(stream));
            Changed();
        }

        public MyShape Clone()
        {
            // ToString gives the full type name, so the copy is the same kind before its data is
            // read in.
            MyShape shape=CreateShape(ToString());
            shape.CopyFrom(this);
            return shape;
        }

        public static MyShape CreateShape(string typeName)
        {
            // The name is looked up in this library's own assembly and must match a type there,
            // otherwise GetType throws; the kind also needs a public parameterless constructor.
            return (MyShape)Activator.CreateInstance(typeof(MyShape).Assembly.GetType(typeName,true));
        }

        public static void WriteShape(BinaryWriter writer,MyShape shape)
        {
            // The type name goes first so that ReadShape can create the right kind before reading
            // its data.
            writer.Write(shape.ToString());
            shape.Write(writer);
        }

        public static MyShape ReadShape(BinaryReader reader)
        {
            MyShape shape=CreateShape(reader.ReadString());
            shape.Read(reader);
            return shape;
        }

        /// <summary>
        /// The whole-pixel rectangle around the given shapes, empty for none.
        /// </summary>
        public static Rectangle GetShapesRectangle(MyShape[] shapes)
        {
            if(shapes.Length==0) return Rectangle.Empty;
            RectangleF area=shapes[0].GetBounds();
            for(int i=1;i<shapes.Length;i++)
                area=RectangleF.Union(area,shapes[i].GetBounds());
            // Rounding outward keeps the whole area inside the result; for example, a left of 1.5
            // and a right of 10.2 become 1 and 11.
            return Rectangle.FromLTRB((int)Math.Floor(area.Left),(int)Math.Floor(area.Top),(int)Math.Ceiling(area.Right),(int)Math.Ceiling(area.Bottom));
        }
    }
}
