/*
 * Tests single shapes: building them from coordinate lists, writing them to a binary stream and
 * reading them back, bounds and hit tests with and without rotation, and groups that move and turn
 * their members. `Make` is also used by the library tests to build their shapes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Codeidea.UltraGraphics;
using Xunit;

public class ShapeTests
{
    /// <summary>
    /// Pairs the numbers as x,y points. Integer division drops an odd last number.
    /// </summary>
    public static MyShape Make(MyShape shape,params float[] xy)
    {
        PointF[] points=new PointF[xy.Length/2];
        for(int i=0;i<points.Length;i++) points[i]=new PointF(xy[i*2],xy[i*2+1]);
        shape.ThePoints=points;
        return shape;
    }

    /// <summary>
    /// Returns the bytes `WriteShape` produces, used here as the comparison of two shapes.
    /// </summary>
    private static byte[] Written(MyShape shape)
    {
        MemoryStream stream=new MemoryStream();
        MyShape.WriteShape(new BinaryWriter(stream),shape);
        return stream.ToArray();
    }

    [Fact]
    public void EachKindReadBackEqualsWritten()
    {
        Bitmap bitmap=new Bitmap(2,2);
        bitmap.SetPixel(1,0,Color.Red);
        MyImage image=(MyImage)Make(new MyImage(),0,0,20,20);
        image.Bitmap=bitmap;
        MyGroup group=new MyGroup();
        group.SetMembers(new MyShape[]{Make(new MyLine(),5,5,20,20),Make(new MyText(),30,30)});
        MyShape[] shapes=new MyShape[]{Make(new MyLine(),1,2,3,4),Make(new MyPolyline(),1,2,3,4,5,6),
            Make(new MyPolygon(),1,2,3,4,5,7),Make(new MyRuleLine(),1,2,30,40),Make(new MyRectangle(),1,2,30,40),
            Make(new MyEllipse(),1,2,30,40),Make(new MyElliArc(),1,2,30,40),Make(new MyPolyBezier(),1,2,3,4,5,6,7,8),
            Make(new MyText(),1,2),image,Make(new MyLinkPoint(),1,2),group};
        // Every property is set away from its default, so a property lost on write or read makes
        // the two byte arrays differ.
        foreach(MyShape shape in shapes)
        {
            shape.Pen=new Pen(Color.Blue,3);
            shape.Pen.DashStyle=DashStyle.DashDot;
            shape.Brush=new SolidBrush(Color.Yellow);
            shape.BrushShow=true;
            shape.Font=new Font(FontFamily.GenericSerif,12,FontStyle.Bold);
            shape.Angle=0.5F;
            shape.Caption="caption";
            shape.Info="info";
            shape.Tag=7;
            shape.CaptionShow=true;
            shape.IsFlipHorizontal=true;
            shape.IsFlipVertical=true;
            shape.Visible=false;
            shape.Lock=true;
            shape.TextOutPoint=new PointF(9,8);
            MyShape copy=MyShape.ReadShape(new BinaryReader(new MemoryStream(Written(shape))));
            Assert.IsType(shape.GetType(),copy);
            Assert.Equal(Written(shape),Written(copy));
        }
        // A clone keeps the bitmap's pixels, not just its size.
        Assert.Equal(Color.Red.ToArgb(),((MyImage)image.Clone()).Bitmap.GetPixel(1,0).ToArgb());
    }

    [Fact]
    public void BoundsAndHitTest()
    {
        MyShape rectangle=Make(new MyRectangle(),10,10,30,50);
        Assert.Equal(new RectangleF(10,10,20,40),rectangle.GetBounds());
        // The point (20,45) is 5 away from every edge, so it hits because the inside counts, not
        // the outline.
        Assert.True(rectangle.HitTest(new PointF(20,45),1));
        Assert.False(rectangle.HitTest(new PointF(40,30),1));
        // Turning by a quarter turn about the centre (20,30) swaps width and height, giving x
        // 0..40 and y 20..40. That is why (40,30) now hits and (20,45) misses.
        rectangle.Angle=(float)(Math.PI/2);
        RectangleF turned=rectangle.GetBounds();
        Assert.Equal(0,turned.X,3);
        Assert.Equal(20,turned.Y,3);
        Assert.Equal(40,turned.Width,3);
        Assert.True(rectangle.HitTest(new PointF(40,30),1));
        Assert.False(rectangle.HitTest(new PointF(20,45),1));
        MyShape line=Make(new MyLine(),0,0,100,0);
        Assert.True(line.HitTest(new PointF(50,2),2));
        // Hit tolerance is distance from the line: 2 away hits with tolerance 2, while 6 away
        // misses.
        Assert.False(line.HitTest(new PointF(50,6),2));
        // A link point's bounds are an 8 by 8 square centred on its point.
        Assert.Equal(new RectangleF(6,6,8,8),Make(new MyLinkPoint(),10,10).GetBounds());
    }

    [Fact]
    public void GroupMembersMoveAndTurnWithIt()
    {
        MyShape left=Make(new MyRectangle(),0,0,10,10);
        MyShape right=Make(new MyRectangle(),30,0,40,10);
        MyGroup group=new MyGroup();
        group.SetMembers(new MyShape[]{left,right});
        group.Move(5,5);
        Assert.True(group.HitTest(new PointF(40,10),1));
        // After the move the members span (5,5)-(15,15) and (35,5)-(45,15), so the gap at x 25
        // misses.
        Assert.False(group.HitTest(new PointF(25,10),1));
        group.Angle=(float)Math.PI;
        MyShape[] members=group.ReleaseMembers();
        Assert.Same(left,members[0]);
        // A half turn about the group centre (25,10) carries the left centre (10,10) to (40,10).
        // Released members keep that position and take the angle.
        Assert.Equal(40,left.GetCenter().X,3);
        Assert.Equal(10,left.GetCenter().Y,3);
        Assert.Equal(Math.PI,left.Angle,5);
        // The right member lands where the left one was, since its centre (40,10) maps to (10,10).
        Assert.Equal(new Rectangle(5,5,10,10),Rectangle.Round(right.GetBounds()));
    }
}
