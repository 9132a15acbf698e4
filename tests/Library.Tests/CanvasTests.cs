/*
 * Tests the MyCAD canvas on its own, without MainForm. xUnit builds a new instance for each test,
 * so each test gets a fresh 400×400 canvas whose ShapeAdded, ShapeSelected and DrawTypeToSelecting
 * events are logged as strings in events. Shapes are built with ShapeTests.Make and added through
 * CreateAddShapeByName, which stores a copy, so Add returns the canvas's own shape. Mouse input
 * goes through Ui at client coordinates. Written serializes a shape so that two shapes can be
 * compared byte for byte.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Codeidea.UltraGraphics;
using Xunit;

public class CanvasTests
{
    private MyCAD cad=new MyCAD();
    /// <summary>
    /// Holds events in firing order. EventsInOrder compares it entry by entry, and
    /// CreateAddShapeByNameAddsAnEqualCopy expects it empty.
    /// </summary>
    private ArrayList events=new ArrayList();

    public CanvasTests()
    {
        cad.Size=new Size(400,400);
        cad.ShapeAdded+=new ShapeAddedEventHandler(cad_ShapeAdded);
        cad.ShapeSelected+=new ShapeSelectedEventHandler(cad_ShapeSelected);
        cad.DrawTypeToSelecting+=new DrawTypeToSelectingEventHandler(cad_DrawTypeToSelecting);
    }

    private void cad_ShapeAdded(object sender,ShapeAddedEventArgs e)
    {
        events.Add("added "+e.WorkingShape.GetType().Name);
    }

    private void cad_ShapeSelected(object sender,ShapeSelectedEventArgs e)
    {
        events.Add("selected "+(e.SelectedShape==null?"none":e.SelectedShape.GetType().Name));
    }

    private void cad_DrawTypeToSelecting(object sender)
    {
        events.Add("select "+cad.DrawType);
    }

    private MyShape Add(MyShape shape,params float[] xy)
    {
        ShapeTests.Make(shape,xy);
        cad.CreateAddShapeByName(shape.ToString(),shape);
        // Takes the last entry of MyShapes rather than the argument, because the canvas adds a
        // copy; tests must hold this returned object to see it change.
        return cad.MyShapes[cad.GetShapesCount()-1];
    }

    private void SelectAll()
    {
        // Spans the whole 400×400 canvas at zoom 1, so area selection takes every shape that lies
        // fully inside it.
        Ui.Drag(cad,1,1,399,399);
    }

    private static byte[] Written(MyShape shape)
    {
        MemoryStream stream=new MemoryStream();
        shape.Write(new BinaryWriter(stream));
        return stream.ToArray();
    }

    //----Operations----
    [Fact]
    public void ClipboardPastesFreshCopiesStepByStep()
    {
        MyShape shape=Add(new MyRectangle(),10,10,50,50);
        Ui.Click(cad,10,30);
        cad.Copy();
        // Moving the original after Copy leaves the clipboard alone. Each Paste lands 10 further
        // right and down from the copied place (10,10): first at (20,20), then at (30,30).
        shape.Move(100,0);
        cad.Paste();
        cad.Paste();
        Assert.Equal(new PointF(30,30),cad.GetSelectedShape().ThePoints[0]);
        // Cut removes the selected paste at (30,30), and the next Paste continues the step to
        // (40,40).
        cad.Cut();
        Assert.Equal(2,cad.GetShapesCount());
        cad.Paste();
        Assert.Equal(new PointF(40,40),cad.MyShapes[2].ThePoints[0]);
        // Delete removes only that last paste and leaves nothing selected.
        cad.Delete();
        Assert.Equal(2,cad.GetShapesCount());
        Assert.Equal(0,cad.GetSelectedShapesCount());
    }

    [Fact]
    public void GroupAndUngroupKeepPlaces()
    {
        MyShape rectangle=Add(new MyRectangle(),10,10,50,50);
        Add(new MyEllipse(),100,20,160,80);
        Ui.Click(cad,10,30);
        // Grouping a single selected shape leaves the shape list at two entries.
        cad.GroupWorkingShapes();
        Assert.Equal(2,cad.GetShapesCount());
        SelectAll();
        cad.GroupWorkingShapes();
        MyShape group=cad.GetSelectedShape();
        Assert.Equal(new MyShape[]{group},cad.MyShapes);
        // The group spans both shapes: left 10, top 10, right 160, bottom 80, giving width 150 and
        // height 70.
        Assert.Equal(new RectangleF(10,10,150,70),group.GetBounds());
        // Ungrouping selects both parts and puts the same rectangle object back at index 0 with
        // its bounds unchanged.
        cad.UngroupShape(group,true);
        Assert.Equal(2,cad.GetSelectedShapesCount());
        Assert.Same(rectangle,cad.MyShapes[0]);
        Assert.Equal(new RectangleF(10,10,40,40),rectangle.GetBounds());
    }

    [Fact]
    public void OrderStaysInLayerAndNullChangesNothing()
    {
        MyShape back=Add(new MyRectangle(),10,10,50,50);
        cad.NewLayer("Layer1",true);
        MyShape front=Add(new MyRectangle(),10,10,50,50);
        MyShape top=Add(new MyRectangle(),10,10,50,50);
        // Start order is back (Layer0), front, top (both Layer1). SendToBack moves top only to the
        // back of Layer1, which is still after back, giving back, top, front. BringToFront leaves
        // back in place because it is alone in Layer0.
        cad.SendToBack(top,true);
        cad.BringToFront(back,true);
        cad.SendToBackByStep(null,true);
        Assert.Equal(new MyShape[]{back,top,front},cad.MyShapes);
    }

    [Fact]
    public void LockedShapeStaysInPlaceButCountsForAlign()
    {
        MyShape locked=Add(new MyRectangle(),5,100,25,120);
        MyShape free=Add(new MyRectangle(),50,10,90,50);
        cad.LockUnlockforShapes(locked,true);
        SelectAll();
        // The drag moves every selected shape by (10,10) except the locked one: free goes from
        // (50,10) to (60,20).
        Ui.Drag(cad,50,30,60,40);
        Assert.Equal(new PointF(5,100),locked.ThePoints[0]);
        Assert.Equal(new PointF(60,20),free.ThePoints[0]);
        // The locked shape still sets the left edge at x=5, so free moves to x=5 while its y stays
        // 20.
        cad.AlignLeft();
        Assert.Equal(new PointF(5,20),free.ThePoints[0]);
        // Two horizontal flips cancel out, and FlipVertical(null) leaves free unchanged.
        cad.FlipHorizontal(free);
        cad.FlipHorizontal(free);
        cad.FlipVertical(null);
        Assert.False(free.IsFlipHorizontal);
    }

    [Fact]
    public void ZoomResizesAndScalesTheMouse()
    {
        // Zoom 2 doubles 400 to 800 and divides mouse points by 2: a drag from (100,100) to
        // (200,100) gives a line from (50,50) to (100,50).
        cad.Zoom=2;
        Assert.Equal(new Size(800,800),cad.Size);
        cad.DrawType=MyDrawType.Line;
        Ui.Drag(cad,100,100,200,100);
        Assert.Equal(new PointF[]{new PointF(50,50),new PointF(100,50)},cad.MyShapes[0].ThePoints);
        // 0.5 gives 200, half of the 400 base size rather than half of the current 800.
        cad.Zoom=0.5;
        Assert.Equal(new Size(200,200),cad.Size);
    }

    [Fact]
    public void CreateAddShapeByNameAddsAnEqualCopy()
    {
        MyShape text=ShapeTests.Make(new MyText(),5,5);
        text.Caption="hello";
        cad.CreateAddShapeByName(text.ToString(),text);
        Assert.IsType<MyText>(cad.MyShapes[0]);
        Assert.NotSame(text,cad.MyShapes[0]);
        // Identical bytes mean every written field matches, even though the object is a different
        // one.
        Assert.Equal(Written(text),Written(cad.MyShapes[0]));
        Assert.Empty(events);
    }

    [Fact]
    public void DeleteAllShapesThenNewLayer()
    {
        Add(new MyRectangle(),10,10,50,50);
        SelectAll();
        // Clears the selection as well as the shapes, and the canvas still takes a new layer and
        // shape afterwards.
        cad.DeleteAllShapes();
        Assert.Equal(0,cad.GetShapesCount());
        Assert.Null(cad.GetSelectedShape());
        cad.NewLayer("Layer0",true);
        Add(new MyLine(),1,1,9,9);
        Assert.Equal(1,cad.GetShapesCount());
    }

    //----Mouse tools----
    [Fact]
    public void TooFewPointsOrNoDragMakeNoShape()
    {
        // A polygon ended after two points adds nothing, and neither does a click without a drag
        // for a rectangle. The tool stays Rectangle instead of switching to Select as it does
        // after a drawn shape.
        cad.DrawType=MyDrawType.Polygon;
        Ui.Click(cad,10,10);
        Ui.DoubleClick(cad,50,10);
        cad.DrawType=MyDrawType.Rectangle;
        Ui.Click(cad,10,10);
        Assert.Equal(0,cad.GetShapesCount());
        Assert.Equal(MyDrawType.Rectangle,cad.DrawType);
    }

    [Fact]
    public void SelectPicksTopmostTogglesWithControlAndTakesWholeShapesInArea()
    {
        MyShape under=Add(new MyRectangle(),10,10,50,50);
        MyShape over=Add(new MyRectangle(),10,10,50,50);
        MyShape hidden=Add(new MyRectangle(),100,100,150,150);
        hidden.Visible=false;
        // over was added after under, so it is on top and wins the click on the shared left edge.
        Ui.Click(cad,10,30);
        Assert.Same(over,cad.GetSelectedShape());
        Ui.SetControlKey(true);
        // A Control-click on a shape that is already selected deselects it.
        Ui.Click(cad,10,30);
        Ui.SetControlKey(false);
        Assert.Null(cad.GetSelectedShape());
        // The hidden shape ignores clicks.
        Ui.Click(cad,100,120);
        Assert.Null(cad.GetSelectedShape());
        // A drag to x=45 misses both rectangles, whose right edge is at 50. A drag to x=55 takes
        // both whole, listed in MyShapes order.
        Ui.Drag(cad,5,5,45,60);
        Assert.Null(cad.GetSelectedShape());
        Ui.Drag(cad,5,5,55,60);
        Assert.Equal(new MyShape[]{under,over},cad.GetSelectedShapes());
    }

    [Fact]
    public void PointsEditKeepsTheFewestAndLeavesLockedShapes()
    {
        MyShape polygon=Add(new MyPolygon(),10,10,90,10,50,60);
        cad.DrawType=MyDrawType.RemovePoint;
        // Removing a point from a triangle is refused, so it keeps 3 points.
        Ui.Click(cad,10,10);
        Assert.Equal(3,polygon.GetPointsCount());
        cad.DrawType=MyDrawType.AddPoint;
        // (30,35) lies on the closing edge from (50,60) back to (10,10), since y = 10 +
        // (30-10)×50/40 = 35. It is therefore inserted after the last point, at index 3.
        Ui.Click(cad,30,35);
        Assert.Equal(new PointF(30,35),polygon.ThePoints[3]);
        cad.DrawType=MyDrawType.RemovePoint;
        Ui.Click(cad,10,10);
        Assert.Equal(new PointF(90,10),polygon.ThePoints[0]);
        // A locked shape ignores AddPoint, so the count stays 3.
        polygon.Lock=true;
        cad.DrawType=MyDrawType.AddPoint;
        Ui.Click(cad,50,10);
        Assert.Equal(3,polygon.GetPointsCount());
    }

    [Fact]
    public void MovedShapeSnapsToGrid()
    {
        MyShape shape=Add(new MyRectangle(),10,10,40,40);
        cad.GridWidth=50;
        cad.GridHeight=50;
        cad.Snap=true;
        Ui.Click(cad,10,20);
        // The drag moves the top-left corner from (10,10) by (33,2) to (43,12), which snaps to the
        // nearest multiple of 50, giving (50,0).
        Ui.Drag(cad,10,20,43,22);
        Assert.Equal(new PointF(50,0),shape.ThePoints[0]);
    }

    [Fact]
    public void EventsInOrder()
    {
        cad.DrawType=MyDrawType.Line;
        // Drawing logs "added MyLine", then the switch back to Select logs "select Select"; the
        // click on empty space at (200,200) logs "selected none".
        Ui.Drag(cad,10,10,60,10);
        Assert.Equal(MyDrawType.Select,cad.DrawType);
        Ui.Click(cad,200,200);
        cad.DrawType=MyDrawType.RotateSelect;
        // The line's centre is (35,10). The drag starts straight right of it at (60,10) and ends
        // straight below at (35,35), a quarter turn of π/2 with y pointing down.
        Ui.Drag(cad,60,10,35,35);
        Assert.Equal(Math.PI/2,cad.MyShapes[0].Angle,3);
        Assert.Equal(new object[]{"added MyLine","select Select","selected none","selected MyLine","selected MyLine"},events.ToArray());
    }
}
