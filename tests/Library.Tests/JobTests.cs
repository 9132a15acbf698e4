/*
 * Drives the whole program through a shown MainForm, the way a user would. Controls are found by
 * field name through Ui.Get and pressed with PerformClick, and canvas mouse work goes through Ui.
 * Answers for the dialogs an action opens are given beforehand with ui.Answer, in the order the
 * dialogs appear, and ui.Answered lists the names of the dialogs that were met. Library files are
 * written to a per-test temporary folder that Dispose deletes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Codeidea.UltraGraphics;
using Library;
using Xunit;

/// <summary>
/// One test a job of the program, through MainForm as Main creates it.
/// </summary>
public class JobTests : IDisposable
{
    private MainForm form;
    private MyCAD cad;
    private Ui ui;
    /// <summary>
    /// A GUID-named folder keeps each test's files apart from the others.
    /// </summary>
    private string folder=Path.Combine(Path.GetTempPath(),Guid.NewGuid().ToString());

    public JobTests()
    {
        Directory.CreateDirectory(folder);
        form=new MainForm();
        // Showing the form makes its controls visible and creates their handles, which the clicks
        // and mouse input below rely on.
        form.Show();
        cad=(MyCAD)Get("myCAD1");
        ui=new Ui(form);
    }

    public void Dispose()
    {
        ui.Dispose();
        form.Dispose();
        Directory.Delete(folder,true);
    }

    //----Helpers----
    private object Get(string name)
    {
        // Looks a member up by its field name, which lets tests reach private controls such as
        // lastButton.
        return Ui.Get(form,name);
    }

    private void Menu(string name)
    {
        ((MenuItem)Get(name)).PerformClick();
    }

    private MyShape Draw(string tool,int x1,int y1,int x2,int y2)
    {
        ((Button)Get(tool)).PerformClick();
        Ui.Drag(cad,x1,y1,x2,y2);
        // Returns the last shape in MyShapes, which is the drawn one only when the drag actually
        // produced a shape.
        return cad.MyShapes[cad.GetShapesCount()-1];
    }

    private MyShape DrawByClicks(string tool,int count)
    {
        ((Button)Get(tool)).PerformClick();
        // Points zig-zag: point i is at x=20+30i, with y=20 for even i and y=60 for odd i. For
        // count 3 that gives (20,20), (50,60), (80,20), and the double-click places the last point
        // and ends the shape.
        for(int i=0;i<count-1;i++) Ui.Click(cad,20+i*30,20+(i%2)*40);
        Ui.DoubleClick(cad,20+(count-1)*30,20+((count-1)%2)*40);
        return cad.MyShapes[cad.GetShapesCount()-1];
    }

    private void SelectAll()
    {
        ((Button)Get("btnSelecting")).PerformClick();
        // Uses the canvas's current size, so the drag covers it at any zoom.
        Ui.Drag(cad,1,1,cad.Width-1,cad.Height-1);
    }

    private string Status(int index)
    {
        // Panel 0 shows the library name, panel 1 a shape count and panel 2 the current shape
        // name.
        return ((StatusBar)Get("statusBar1")).Panels[index].Text;
    }

    private ListView List()
    {
        return (ListView)Get("listLibrary");
    }

    private string SaveShape(string name)
    {
        // Gives the shape name and then the library path that File > Save asks for here, creating
        // shapes.lib in the test folder.
        string path=Path.Combine(folder,"shapes.lib");
        ui.Answer(name,path);
        Menu("menuFileSave");
        return path;
    }

    /// <summary>
    /// For InputForm this runs btnCancel_Click, which tags textBox1 so that the save stops.
    /// </summary>
    private static void Cancel(Form dialog)
    {
        ((Button)dialog.CancelButton).PerformClick();
    }

    /// <summary>
    /// Adds one pair, colour = red, through the UserDataForm's own controls and then closes it.
    /// </summary>
    private static void AddUserData(Form dialog)
    {
        ((TextBox)Ui.Get(dialog,"textName")).Text="colour";
        ((TextBox)Ui.Get(dialog,"textValue")).Text="red";
        ((Button)Ui.Get(dialog,"btnAdd")).PerformClick();
        ((Button)Ui.Get(dialog,"btnClose")).PerformClick();
    }

    //----Jobs----
    [Fact]
    public void Start()
    {
        Assert.Equal("Library manager for .NET",form.Text);
        Assert.Same(Get("panel1"),cad.Parent);
        Assert.StartsWith("Library name:",Status(0));
        Assert.Equal("Shapes count:0",Status(1));
        Assert.Equal("Current shape:NoNameShape",Status(2));
        Assert.Equal("Property",((TabPage)Get("pageProperty")).Text);
    }

    [Fact]
    public void DrawEachTool()
    {
        string picture=Path.Combine(folder,"picture.bmp");
        // A 4×4 bitmap file for the Image tool, whose file dialog is answered with this path.
        new Bitmap(4,4).Save(picture);
        // Each new shape takes the canvas pen's colour, which the loop at the end checks for all
        // eleven shapes.
        cad.Pen.Color=Color.Red;
        Assert.IsType<MyLine>(Draw("btnLine",10,10,60,60));
        Assert.IsType<MyRuleLine>(Draw("btnRuleLine",10,10,60,60));
        Assert.IsType<MyRectangle>(Draw("btnRectangle",10,10,60,60));
        Assert.IsType<MyEllipse>(Draw("btnEllipse",10,10,60,60));
        Assert.IsType<MyElliArc>(Draw("btnElliArc",10,10,60,60));
        ui.Answer(picture);
        Assert.NotNull(((MyImage)Draw("btnImage",10,10,60,60)).Bitmap);
        Assert.Equal(3,((MyPolyline)DrawByClicks("btnPolyLine",3)).GetPointsCount());
        Assert.Equal(3,((MyPolygon)DrawByClicks("btnPolygon",3)).GetPointsCount());
        Assert.Equal(4,((MyPolyBezier)DrawByClicks("btnPolyBezier",4)).GetPointsCount());
        ((Button)Get("btnText")).PerformClick();
        // The nine tools drawn so far fill indexes 0 to 8, so the text lands at 9 and the link
        // point at 10.
        Ui.Click(cad,100,100);
        ((Button)Get("btnLinkPoint")).PerformClick();
        Ui.Click(cad,100,100);
        Assert.IsType<MyLinkPoint>(cad.MyShapes[10]);
        Assert.IsType<MyText>(cad.MyShapes[9]);
        foreach(MyShape shape in cad.MyShapes) Assert.Equal(Color.Red.ToArgb(),shape.Pen.Color.ToArgb());
        Assert.True(((CheckBox)Get("checkVisible")).Checked);
        // After each shape the form goes back to the select tool, marks its button gray and keeps
        // it as lastButton.
        Assert.Same(Get("btnSelecting"),Get("lastButton"));
        Assert.Equal(Color.Gray,((Button)Get("btnSelecting")).BackColor);
    }

    [Fact]
    public void SelectAndMove()
    {
        MyShape first=Draw("btnRectangle",10,10,50,50);
        MyShape second=Draw("btnRectangle",100,10,150,50);
        ((NumericUpDown)Get("numericPenWidth")).Value=3;
        // Width 3 was set before first was selected, and selecting does not apply it, so first
        // keeps width 1.
        Ui.Click(cad,10,30);
        Ui.SetControlKey(true);
        Ui.Click(cad,100,30);
        Ui.SetControlKey(false);
        Assert.Equal(2,cad.GetSelectedShapesCount());
        Assert.Equal(1,first.Pen.Width);
        // The drag of (10,20) moves both selected shapes: (10,10) becomes (20,30) and (100,10)
        // becomes (110,30).
        Ui.Drag(cad,10,30,20,50);
        Assert.Equal(new PointF(20,30),first.ThePoints[0]);
        Assert.Equal(new PointF(110,30),second.ThePoints[0]);
        cad.Pen.Color=Color.Blue;
        // Clicking empty space clears the selection, and the pen colour button then shows
        // cad.Pen's new colour.
        Ui.Click(cad,300,300);
        Assert.Null(cad.GetSelectedShape());
        Assert.Equal(Color.Blue,((Button)Get("btnPenColor")).BackColor);
    }

    [Fact]
    public void Rotate()
    {
        MyShape shape=Draw("btnRectangle",100,100,200,200);
        ((Button)Get("btnRotateSelecting")).PerformClick();
        // The rectangle's centre is (150,150). The drag runs from straight right of it to straight
        // below it, a quarter turn shown in textAngle as the whole degrees "90".
        Ui.Drag(cad,200,150,150,200);
        Assert.Equal(Math.PI/2,shape.Angle,3);
        Assert.Equal("90",((TextBox)Get("textAngle")).Text);
    }

    [Fact]
    public void AddAndRemovePoint()
    {
        MyShape shape=DrawByClicks("btnPolyLine",3);
        ((Button)Get("btnAddPoint")).PerformClick();
        // (35,40) is the midpoint of the first segment from (20,20) to (50,60), so it is inserted
        // at index 1.
        Ui.Click(cad,35,40);
        Assert.Equal(new PointF(35,40),shape.ThePoints[1]);
        ((Button)Get("btnRemovePoint")).PerformClick();
        // Clicking (50,60) removes that point, leaving the three points checked below.
        Ui.Click(cad,50,60);
        Assert.Equal(new PointF[]{new PointF(20,20),new PointF(35,40),new PointF(80,20)},shape.ThePoints);
    }

    [Fact]
    public void EditProperties()
    {
        MyShape shape=Draw("btnRectangle",10,10,60,60);
        // The rectangle just drawn is still selected, so each property control below writes to it.
        Assert.Equal("Solid",((ComboBox)Get("comboPenDash")).SelectedItem);
        Menu("menuWindowProperty");
        ((NumericUpDown)Get("numericPenWidth")).Value=5;
        ((ComboBox)Get("comboPenDash")).SelectedIndex=1;
        ui.Answer(Color.Green);
        ((Button)Get("btnPenColor")).PerformClick();
        ((TextBox)Get("textAngle")).Text="45";
        // Angle and Tag take effect on Enter: 45 degrees becomes π/4 radians and the text "7"
        // becomes the int 7.
        Ui.Enter((Control)Get("textAngle"));
        ((TextBox)Get("textTag")).Text="7";
        Ui.Enter((Control)Get("textTag"));
        Ui.Call(Get("checkLock"),"OnClick",EventArgs.Empty);
        Assert.Equal(5,shape.Pen.Width);
        Assert.Equal(System.Drawing.Drawing2D.DashStyle.Dash,shape.Pen.DashStyle);
        Assert.Equal(Color.Green.ToArgb(),shape.Pen.Color.ToArgb());
        Assert.Equal(Math.PI/4,shape.Angle,5);
        Assert.Equal(7,shape.Tag);
        Assert.True(shape.Lock);
        // With nothing selected, the width goes to cad.Pen only and the shape keeps width 5.
        Ui.Click(cad,300,300);
        ((NumericUpDown)Get("numericPenWidth")).Value=3;
        Assert.Equal(3,cad.Pen.Width);
        Assert.Equal(5,shape.Pen.Width);
    }

    [Fact]
    public void Clipboard()
    {
        Draw("btnRectangle",10,10,60,60);
        Menu("menuEditCopy");
        Menu("menuEditPaste");
        // A single paste lands 10 right and down from the copied (10,10).
        Assert.Equal(new PointF(20,20),cad.GetSelectedShape().ThePoints[0]);
        Menu("menuEditCut");
        Assert.Equal(1,cad.GetShapesCount());
        Menu("menuEditPaste");
        Assert.Equal(2,cad.GetShapesCount());
        Menu("menuEditDelete");
        Assert.Equal(1,cad.GetShapesCount());
    }

    [Fact]
    public void GroupAndUngroup()
    {
        Draw("btnRectangle",10,10,60,60);
        Draw("btnEllipse",100,10,160,60);
        SelectAll();
        // Ungroup with plain shapes selected brings up a message box, which the OK answer closes.
        ui.Answer(DialogResult.OK);
        Menu("menuEditUngroup");
        Assert.Equal("MessageBoxForm",ui.Answered[0]);
        // Group makes a single MyGroup at index 0, and Ungroup brings back the rectangle and the
        // ellipse in their earlier order.
        Menu("menuEditGroup");
        Assert.IsType<MyGroup>(cad.MyShapes[0]);
        Menu("menuEditUngroup");
        Assert.IsType<MyRectangle>(cad.MyShapes[0]);
        Assert.IsType<MyEllipse>(cad.MyShapes[1]);
    }

    [Fact]
    public void Order()
    {
        MyShape first=Draw("btnRectangle",10,10,60,60);
        MyShape second=Draw("btnRectangle",100,10,160,60);
        MyShape third=Draw("btnRectangle",200,10,260,60);
        // first is selected and moved step by step: one step forward swaps it with second, to the
        // front puts it last, one step back puts it in the middle, and to the back puts it first.
        Ui.Click(cad,10,30);
        Menu("menuEditBringToFrontByStep");
        Assert.Equal(new MyShape[]{second,first,third},cad.MyShapes);
        Menu("menuEditBringToFront");
        Assert.Equal(new MyShape[]{second,third,first},cad.MyShapes);
        Menu("menuEditSendToBackByStep");
        Assert.Equal(new MyShape[]{second,first,third},cad.MyShapes);
        Menu("menuEditSendToBack");
        Assert.Equal(new MyShape[]{first,second,third},cad.MyShapes);
    }

    [Fact]
    public void LockAndUnlock()
    {
        MyShape shape=Draw("btnRectangle",10,10,60,60);
        Menu("menuEditLock");
        // The locked shape ignores the drag. After Unlock, the same drag of 20 moves it to x=30.
        Ui.Drag(cad,10,30,30,30);
        Assert.Equal(new PointF(10,10),shape.ThePoints[0]);
        Menu("menuEditUnlock");
        Ui.Drag(cad,10,30,30,30);
        Assert.Equal(new PointF(30,10),shape.ThePoints[0]);
    }

    [Fact]
    public void Flip()
    {
        MyShape shape=Draw("btnRectangle",10,10,60,60);
        Menu("menuEditFlipHorizontal");
        Menu("menuEditFlipVertical");
        Assert.True(shape.IsFlipHorizontal);
        Assert.True(shape.IsFlipVertical);
    }

    [Fact]
    public void Align()
    {
        MyShape first=Draw("btnRectangle",10,10,60,60);
        MyShape second=Draw("btnRectangle",100,100,120,140);
        SelectAll();
        // second is 20×40. Left and top align it to first's (10,10). Right and bottom to first's
        // 60 edges give x=40, y=20. Centres to (35,35) give x=25, y=15. first never moves.
        Menu("menuAlignLeft");
        Menu("menuAlignTop");
        Assert.Equal(new RectangleF(10,10,20,40),second.GetBounds());
        Menu("menuAlignRight");
        Menu("menuAlignBottom");
        Assert.Equal(new RectangleF(40,20,20,40),second.GetBounds());
        Menu("menuAlignHorizontalCenter");
        Menu("menuAlignVerticalCenter");
        Assert.Equal(new RectangleF(25,15,20,40),second.GetBounds());
        Assert.Equal(new RectangleF(10,10,50,50),first.GetBounds());
    }

    [Fact]
    public void GridAndSnap()
    {
        // The grid starts shown. Toggling hides it and releases the toolbar button, and Pixel grid
        // unpushes the Line grid button.
        Menu("menuOptionsToggleGrid");
        Assert.False(cad.GridShow);
        Assert.False(((ToolBarButton)Get("tbbOptionsToggleGrid")).Pushed);
        Menu("menuOptionsPixelGrid");
        Assert.Equal(MyGridType.Pixel,cad.GridType);
        Assert.True(((MenuItem)Get("menuOptionsPixelGrid")).Checked);
        Assert.False(((ToolBarButton)Get("tbbOptionsLineGrid")).Pushed);
        Menu("menuOptionsSnapGrid");
        // With grid snap on, points here round to the nearest multiple of 50: (60,140) becomes
        // (50,150) and (110,160) becomes (100,150).
        MyShape line=Draw("btnLine",60,140,110,160);
        Assert.Equal(new PointF[]{new PointF(50,150),new PointF(100,150)},line.ThePoints);
        Menu("menuOptionsSnapGrid");
        Menu("menuOptionsSnapShape");
        Assert.True(((MenuItem)Get("menuOptionsSnapShape")).Checked);
        // With shape snap on, the start (103,152) is pulled onto the existing line's end at
        // (100,150).
        Assert.Equal(new PointF(100,150),Draw("btnLine",103,152,200,200).ThePoints[0]);
    }

    [Fact]
    public void Zoom()
    {
        int width=cad.Width;
        Panel panel=(Panel)Get("panel1");
        Menu("menuZoomin");
        Assert.Equal(2,cad.Zoom);
        Assert.Equal(width*2,cad.Width);
        Menu("menuZoomout");
        // Two zoom-outs go from 2 to 1 to 0.5, halving the original width, and the narrower canvas
        // is centred horizontally in panel1.
        Menu("menuZoomout");
        Assert.Equal(width/2,cad.Width);
        Assert.Equal((panel.Width-cad.Width)/2,cad.Left);
    }

    [Fact]
    public void NewShape()
    {
        Draw("btnRectangle",10,10,60,60);
        Menu("menuZoomin");
        form.myUserData.AddItem("a","b");
        // A new shape clears the canvas, resets zoom to 1 and empties the user data.
        Menu("menuFileNewShape");
        Assert.Equal(0,cad.GetShapesCount());
        Assert.Equal(1,cad.Zoom);
        Assert.Equal(0,form.myUserData.GetItemsCount());
    }

    [Fact]
    public void SaveShapeJob()
    {
        Draw("btnRectangle",10,10,60,60);
        ui.Answer(new FormAnswer(Cancel));
        Menu("menuFileSave");
        Assert.Equal(0,form.myLibrary.CombineShapesCount);
        string path=Path.Combine(folder,"shapes.lib");
        // An empty file already exists at the path. The name and path answer the first two
        // dialogs, and the two Yes answers close the message boxes that follow.
        File.WriteAllText(path,"");
        ui.Answer("first",path,DialogResult.Yes,DialogResult.Yes);
        Menu("menuFileSave");
        Assert.True(new MyLibrary().LoadFromFile(path));
        Assert.Equal("first",List().Items[0].Text);
        Assert.Equal("Shapes count:1",Status(1));
        Menu("menuFileNewShape");
        Draw("btnEllipse",10,10,60,60);
        // Saving another shape under the existing name "first" brings up a message box, and the
        // library still holds one shape afterwards.
        ui.Answer("first",DialogResult.Yes);
        Menu("menuFileSave");
        Assert.Equal(1,form.myLibrary.CombineShapesCount);
        Assert.Equal("MessageBoxForm",ui.Answered[ui.Answered.Count-1]);
    }

    [Fact]
    public void SaveLibrary()
    {
        Draw("btnRectangle",10,10,60,60);
        string path=SaveShape("first");
        string copy=Path.Combine(folder,"copy.lib");
        ui.Answer(copy);
        Menu("menuFileSaveLibrary");
        // Saving the library under a new path writes a byte-identical file, and the status bar
        // switches to the new name.
        Assert.Equal(File.ReadAllBytes(path),File.ReadAllBytes(copy));
        Assert.Equal("Library name:"+copy,Status(0));
    }

    [Fact]
    public void OpenLibrary()
    {
        Draw("btnRectangle",10,10,60,60);
        string path=SaveShape("first");
        Menu("menuFileNewLibrary");
        Assert.Empty(List().Items);
        Draw("btnEllipse",10,10,60,60);
        ui.Answer(path);
        // Opening the library clears the canvas, discarding the ellipse, and lists the file's
        // shapes.
        Menu("menuFileOpen");
        Assert.Equal(0,cad.GetShapesCount());
        Assert.Equal("first",List().Items[0].Text);
    }

    [Fact]
    public void LoadLibraryShape()
    {
        Draw("btnRectangle",10,10,60,60);
        SaveShape("first");
        Menu("menuFileNewShape");
        // Selecting a list item loads that shape onto the canvas, centred horizontally so its left
        // margin equals its right margin.
        List().Items[0].Selected=true;
        MyShape shape=cad.MyShapes[0];
        Assert.IsType<MyRectangle>(shape);
        Assert.Equal(cad.Width-shape.GetBounds().Right,shape.GetBounds().Left);
        Draw("btnEllipse",10,10,60,60);
        int answered=ui.Answered.Count;
        Menu("menuFileSave");
        // A shape loaded from the library is saved back without any dialog, and the library keeps
        // a single shape.
        Assert.Equal(answered,ui.Answered.Count);
        Assert.Equal(1,form.myLibrary.CombineShapesCount);
    }

    [Fact]
    public void ListViewStyle()
    {
        Menu("menuList");
        Assert.Equal(View.List,List().View);
        Menu("menuIcon");
        Assert.Equal(View.LargeIcon,List().View);
    }

    [Fact]
    public void Rename()
    {
        Draw("btnRectangle",10,10,60,60);
        string path=SaveShape("first");
        List().Items[0].Selected=true;
        // A name of a single space leaves the shape named "first".
        ui.Answer(" ");
        Menu("menuRename");
        Assert.Equal("first",List().Items[0].Text);
        ui.Answer("renamed",DialogResult.OK);
        Menu("menuRename");
        Assert.Equal("renamed",List().Items[0].Text);
        MyLibrary library=new MyLibrary();
        library.LoadFromFile(path);
        // The new name reaches the file too, read back here as UTF-8.
        Assert.Equal("renamed",library.GetCombineShapeNameById(0,"utf-8"));
    }

    [Fact]
    public void Delete()
    {
        Draw("btnRectangle",10,10,60,60);
        string path=SaveShape("first");
        List().Items[0].Selected=true;
        Menu("menuDelete");
        Assert.Empty(List().Items);
        MyLibrary library=new MyLibrary();
        library.LoadFromFile(path);
        // Deleting removes the shape from the file as well as from the list.
        Assert.Equal(0,library.CombineShapesCount);
    }

    [Fact]
    public void NewLibrary()
    {
        Draw("btnRectangle",10,10,60,60);
        // With a shape on the canvas, New Library first asks for a shape name and a path and
        // creates the file there. It then leaves the library, the list and the canvas empty.
        ui.Answer("first",Path.Combine(folder,"shapes.lib"));
        Menu("menuFileNewLibrary");
        Assert.True(File.Exists(Path.Combine(folder,"shapes.lib")));
        Assert.Equal(0,form.myLibrary.CombineShapesCount);
        Assert.Empty(List().Items);
        Assert.Equal(0,cad.GetShapesCount());
    }

    [Fact]
    public void UserData()
    {
        Draw("btnRectangle",10,10,60,60);
        ui.Answer(new FormAnswer(AddUserData));
        // The user data is saved with the shape, cleared by New Shape and restored when the shape
        // is loaded again.
        Menu("menuUserDataManager");
        SaveShape("first");
        Menu("menuFileNewShape");
        Assert.Equal(0,form.myUserData.GetItemsCount());
        List().Items[0].Selected=true;
        Assert.Equal("red",form.myUserData.GetItemValue(0));
    }

    [Fact]
    public void PropertyPage()
    {
        Menu("menuWindowProperty");
        Assert.Same(Get("pageProperty"),((TabControl)Get("tabControl1")).SelectedTab);
    }

    [Fact]
    public void About()
    {
        ui.Answer(DialogResult.OK);
        Menu("menuHelpAbout");
        // Help > About opens an AboutForm, closed here by the OK answer.
        Assert.Equal("AboutForm",ui.Answered[0]);
    }

    [Fact]
    public void Exit()
    {
        Menu("menuFileExit");
        Assert.True(form.IsDisposed);
        // Takes the quit message that Application.Exit posted, which would end the next dialog.
        Application.DoEvents();
    }
}
