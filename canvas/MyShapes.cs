using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Codeidea.UltraGraphics
{
    //----MyLine----
    /// <summary>
    /// A straight line between its two points.
    /// </summary>
    public class MyLine : MyShape
    {
    }

    //----MyPolyline----
    public class MyPolyline : MyShape
    {
        public override int MinPointsCount
        {
            get { return 2; }
        }
    }

    //----MyPolygon----
    public class MyPolygon : MyShape
    {
        protected override bool IsClosed
        {
            get { return true; }
        }

        public override int MinPointsCount
        {
            get { return 3; }
        }

        protected override GraphicsPath GetPath()
        {
            if(thePoints.Length<3) return base.GetPath();
            GraphicsPath path=new GraphicsPath();
            path.AddPolygon(thePoints);
            return path;
        }
    }

    //----MyRuleLine----
    /// <summary>
    /// A measuring line that shows its length at its middle.
    /// </summary>
    public class MyRuleLine : MyShape
    {
        public double GetLength()
        {
            float dx=thePoints[1].X-thePoints[0].X;
            float dy=thePoints[1].Y-thePoints[0].Y;
            return Math.Sqrt(dx*dx+dy*dy);
        }

        protected override void DrawShape(Graphics g)
        {
            base.DrawShape(g);
            SolidBrush textBrush=new SolidBrush(Pen.Color);
            PointF middle=new PointF((thePoints[0].X+thePoints[1].X)/2,(thePoints[0].Y+thePoints[1].Y)/2);
            g.DrawString(Math.Round(GetLength(),1).ToString(),Font,textBrush,middle);
            textBrush.Dispose();
        }
    }

    //----MyRectangle----
    public class MyRectangle : MyShape
    {
        protected override bool IsClosed
        {
            get { return true; }
        }

        protected override GraphicsPath GetPath()
        {
            GraphicsPath path=new GraphicsPath();
            path.AddRectangle(GetPointsRectangle());
            return path;
        }
    }

    //----MyEllipse----
    public class MyEllipse : MyShape
    {
        protected override bool IsClosed
        {
            get { return true; }
        }

        protected override GraphicsPath GetPath()
        {
            GraphicsPath path=new GraphicsPath();
            path.AddEllipse(GetPointsRectangle());
            return path;
        }
    }

    //----MyElliArc----
    /// <summary>
    /// The upper half of the ellipse in the rectangle of its two points.
    /// </summary>
    public class MyElliArc : MyShape
    {
        protected override GraphicsPath GetPath()
        {
            GraphicsPath path=new GraphicsPath();
            RectangleF rect=GetPointsRectangle();
            if(rect.Width>0 && rect.Height>0) path.AddArc(rect,180,180);
            else path.AddLine(thePoints[0],thePoints[1]);
            return path;
        }
    }

    //----MyPolyBezier----
    /// <summary>
    /// Bezier curves through its points: each curve takes three points after the one it starts
    /// at, so 3n+1 points draw n curves and any points past those are left out.
    /// </summary>
    public class MyPolyBezier : MyShape
    {
        public override int MinPointsCount
        {
            get { return 4; }
        }

        protected override GraphicsPath GetPath()
        {
            if(thePoints.Length<4) return base.GetPath();
            PointF[] curvePoints=new PointF[(thePoints.Length-1)/3*3+1];
            Array.Copy(thePoints,curvePoints,curvePoints.Length);
            GraphicsPath path=new GraphicsPath();
            path.AddBeziers(curvePoints);
            return path;
        }
    }

    //----MyText----
    /// <summary>
    /// Its Caption, written in its Font from its one point.
    /// </summary>
    public class MyText : MyShape
    {
        private static Graphics measureGraphics=Graphics.FromImage(new Bitmap(1,1));

        public MyText()
        {
            Caption="Text";
        }

        protected override bool IsClosed
        {
            get { return true; }
        }

        protected override GraphicsPath GetPath()
        {
            GraphicsPath path=new GraphicsPath();
            path.AddRectangle(new RectangleF(thePoints[0],measureGraphics.MeasureString(Caption,Font)));
            return path;
        }

        protected override void DrawShape(Graphics g)
        {
            SolidBrush textBrush=new SolidBrush(Pen.Color);
            g.DrawString(Caption,Font,textBrush,thePoints[0]);
            textBrush.Dispose();
        }
    }

    //----MyImage----
    /// <summary>
    /// Its Bitmap stretched over the rectangle of its two points; the rectangle alone while it
    /// has none.
    /// </summary>
    public class MyImage : MyShape
    {
        private Bitmap bitmap;

        public Bitmap Bitmap
        {
            get { return bitmap; }
            set { bitmap=value; Changed(); }
        }

        protected override bool IsClosed
        {
            get { return true; }
        }

        protected override GraphicsPath GetPath()
        {
            GraphicsPath path=new GraphicsPath();
            path.AddRectangle(GetPointsRectangle());
            return path;
        }

        protected override void DrawShape(Graphics g)
        {
            if(bitmap!=null) g.DrawImage(bitmap,GetPointsRectangle());
            else base.DrawShape(g);
        }

        public override void Write(BinaryWriter writer)
        {
            base.Write(writer);
            if(bitmap==null)
            {
                writer.Write(0);
                return;
            }
            MemoryStream stream=new MemoryStream();
            bitmap.Save(stream,ImageFormat.Png);
            writer.Write((int)stream.Length);
            writer.Write(stream.ToArray());
        }

        public override void Read(BinaryReader reader)
        {
            base.Read(reader);
            int length=reader.ReadInt32();
            bitmap=null;
            if(length==0) return;
            Bitmap streamBitmap=new Bitmap(new MemoryStream(reader.ReadBytes(length)));
            bitmap=new Bitmap(streamBitmap);
            streamBitmap.Dispose();
        }
    }

    //----MyLinkPoint----
    /// <summary>
    /// A connection point: a small circled cross at its one point.
    /// </summary>
    public class MyLinkPoint : MyShape
    {
        private const float Size=4;

        protected override bool IsClosed
        {
            get { return true; }
        }

        protected override GraphicsPath GetPath()
        {
            GraphicsPath path=new GraphicsPath();
            path.AddRectangle(new RectangleF(thePoints[0].X-Size,thePoints[0].Y-Size,Size*2,Size*2));
            return path;
        }

        protected override void DrawShape(Graphics g)
        {
            PointF p=thePoints[0];
            g.DrawLine(Pen,p.X-Size,p.Y,p.X+Size,p.Y);
            g.DrawLine(Pen,p.X,p.Y-Size,p.X,p.Y+Size);
            g.DrawEllipse(Pen,p.X-Size+1,p.Y-Size+1,Size*2-2,Size*2-2);
        }
    }

    //----MyGroup----
    /// <summary>
    /// Shapes made one by Edit > Group. Its two points are the corners of the rectangle around
    /// its members, which are kept relative to the first corner, so moving the points moves them.
    /// </summary>
    public class MyGroup : MyShape
    {
        private MyShape[] members=new MyShape[0];

        public void SetMembers(MyShape[] shapes)
        {
            Rectangle area=GetShapesRectangle(shapes);
            thePoints=new PointF[]{new PointF(area.Left,area.Top),new PointF(area.Right,area.Bottom)};
            TextOutPoint=thePoints[0];
            members=shapes;
            for(int i=0;i<members.Length;i++)
            {
                members[i].Owner=null;
                members[i].Move(-area.Left,-area.Top);
            }
        }

        /// <summary>
        /// Gives the members back where the group shows them: the group's offset, turn and
        /// mirroring are passed on to each.
        /// </summary>
        public MyShape[] ReleaseMembers()
        {
            Matrix matrix=GetMatrix();
            // A mirrored group turns its members the other way.
            float sign=(IsFlipHorizontal!=IsFlipVertical)?-1:1;
            for(int i=0;i<members.Length;i++)
            {
                MyShape member=members[i];
                member.Move(thePoints[0].X,thePoints[0].Y);
                PointF[] center=new PointF[]{member.GetCenter()};
                PointF oldCenter=center[0];
                matrix.TransformPoints(center);
                member.Move(center[0].X-oldCenter.X,center[0].Y-oldCenter.Y);
                member.Angle=Angle+sign*member.Angle;
                member.IsFlipHorizontal=member.IsFlipHorizontal!=IsFlipHorizontal;
                member.IsFlipVertical=member.IsFlipVertical!=IsFlipVertical;
            }
            MyShape[] shapes=members;
            members=new MyShape[0];
            return shapes;
        }

        protected override GraphicsPath GetPath()
        {
            GraphicsPath path=new GraphicsPath();
            path.AddRectangle(GetPointsRectangle());
            return path;
        }

        public override bool HitTest(PointF point,float tolerance)
        {
            PointF p=ToShapePoint(point);
            for(int i=0;i<members.Length;i++)
                if(members[i].Visible && members[i].HitTest(new PointF(p.X-thePoints[0].X,p.Y-thePoints[0].Y),tolerance))
                    return true;
            return false;
        }

        protected override void DrawShape(Graphics g)
        {
            g.TranslateTransform(thePoints[0].X,thePoints[0].Y);
            for(int i=0;i<members.Length;i++)
                members[i].Draw(g);
        }

        public override void Write(BinaryWriter writer)
        {
            base.Write(writer);
            writer.Write(members.Length);
            for(int i=0;i<members.Length;i++)
                WriteShape(writer,members[i]);
        }

        public override void Read(BinaryReader reader)
        {
            base.Read(reader);
            members=new MyShape[reader.ReadInt32()];
            for(int i=0;i<members.Length;i++)
                members[i]=ReadShape(reader);
        }
    }
}
