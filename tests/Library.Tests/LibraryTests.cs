/*
 * Tests the named shape library. Shapes are appended under a name with user data and a size, then
 * looked up, replaced, renamed, deleted, saved to a file, loaded back and drawn as a thumbnail.
 * Each test builds its library through the `Append` and `GetShapes` helpers and the shape factory
 * in `ShapeTests`. It then checks the stored copies, not the shapes it passed in.
 */
using System;
using System.Drawing;
using System.IO;
using Codeidea.UltraGraphics;
using Xunit;

public class LibraryTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own empty library and its
    /// own temp file, which `Dispose` removes afterwards.
    /// </summary>
    private string path=Path.GetTempFileName();
    private MyLibrary library=new MyLibrary();

    public void Dispose()
    {
        File.Delete(path);
    }

    private void Append(string name,params MyShape[] shapes)
    {
        // Every entry added here gets empty user data and a fixed 50 by 30 size, since the tests
        // using it check neither.
        library.AppendNewShape(name,shapes,new MyUserData(),50,30);
    }

    private MyShape[] GetShapes(string name,bool isWithoutLinkPoints,ref PointF[] thePoints,ref MyUserData userData)
    {
        MyShape[] shapes=new MyShape[0];
        int width=0;
        int height=0;
        // Fails the test at once if the name is missing. The link point positions and the user
        // data come back through the ref parameters.
        Assert.True(library.GetCombineShape(name,ref thePoints,ref shapes,ref userData,ref width,ref height,isWithoutLinkPoints,"utf-8"));
        return shapes;
    }

    [Fact]
    public void SaveAndLoadBack()
    {
        MyUserData userData=new MyUserData();
        userData.AddItem("colour","red");
        MyShape rectangle=ShapeTests.Make(new MyRectangle(),0,0,50,30);
        rectangle.Caption="box";
        library.AppendNewShape("first",new MyShape[]{rectangle},userData,50,30);
        Append("second",ShapeTests.Make(new MyLine(),0,0,10,10));
        library.SaveToFile(path);
        MyLibrary loaded=new MyLibrary();
        Assert.True(loaded.LoadFromFile(path));
        Assert.Equal(2,loaded.CombineShapesCount);
        long index=0;
        long id=0;
        // Index counts from zero and id from one, so the second entry reads back as index 1, id 2.
        Assert.True(loaded.GetExistShape("second",ref index,ref id,"utf-8"));
        Assert.Equal(1,index);
        Assert.Equal(2,id);
        PointF[] thePoints=new PointF[0];
        MyShape[] shapes=new MyShape[0];
        MyUserData loadedData=null;
        int width=0;
        int height=0;
        loaded.GetCombineShape("first",ref thePoints,ref shapes,ref loadedData,ref width,ref height,false,"utf-8");
        Assert.Equal("box",shapes[0].Caption);
        // The 50 by 30 corner read back shows that the stored shape kept its points through the
        // file.
        Assert.Equal(new PointF(50,30),shapes[0].ThePoints[1]);
        Assert.Equal("red",loadedData.GetItemValue(0));
        Assert.Equal(50,width);
        Assert.Equal(30,height);
    }

    [Fact]
    public void ReplaceKeepsPlaceAndId()
    {
        Append("first",ShapeTests.Make(new MyLine(),0,0,10,10));
        Append("second",ShapeTests.Make(new MyLine(),0,0,10,10));
        // Replacing an existing name succeeds, while an unknown name is refused.
        Assert.True(library.ReplaceExistShape("first",new MyShape[]{ShapeTests.Make(new MyEllipse(),0,0,9,9)},new MyUserData(),9,9,"utf-8"));
        Assert.False(library.ReplaceExistShape("third",new MyShape[0],new MyUserData(),9,9,"utf-8"));
        long index=-1;
        long id=0;
        library.GetExistShape("first",ref index,ref id,"utf-8");
        // The replaced entry keeps index 0 and id 1 instead of moving to the end.
        Assert.Equal(0,index);
        Assert.Equal(1,id);
        PointF[] thePoints=null;
        MyUserData userData=null;
        Assert.IsType<MyEllipse>(GetShapes("first",false,ref thePoints,ref userData)[0]);
    }

    [Fact]
    public void RenameRefusesMissingAndUsedNames()
    {
        Append("first",ShapeTests.Make(new MyLine(),0,0,10,10));
        Append("second",ShapeTests.Make(new MyLine(),0,0,10,10));
        Assert.False(library.RenameCombineShapeName("third","fourth","utf-8"));
        // Renaming onto a name already in use is refused, just like renaming a missing name.
        Assert.False(library.RenameCombineShapeName("first","second","utf-8"));
        Assert.True(library.RenameCombineShapeName("first","renamed","utf-8"));
        Assert.Equal("renamed",library.GetCombineShapeNameById(0,"utf-8"));
    }

    [Fact]
    public void Delete()
    {
        Append("first",ShapeTests.Make(new MyLine(),0,0,10,10));
        Append("second",ShapeTests.Make(new MyLine(),0,0,10,10));
        library.DeleteShape("first","utf-8");
        Assert.Equal(1,library.CombineShapesCount);
        // Deleting the first entry moves the second down to index 0.
        Assert.Equal("second",library.GetCombineShapeNameById(0,"utf-8"));
    }

    [Fact]
    public void StoredCopiesStartAtZeroWithoutLinkPoints()
    {
        MyShape rectangle=ShapeTests.Make(new MyRectangle(),100,50,150,80);
        rectangle.TextOutPoint=new PointF(100,50);
        Append("first",rectangle,ShapeTests.Make(new MyLinkPoint(),20,20));
        // Moving the original after appending must not reach the stored copy.
        rectangle.Move(5,5);
        PointF[] thePoints=null;
        MyUserData userData=null;
        MyShape[] shapes=GetShapes("first",false,ref thePoints,ref userData);
        // The rectangle (100,50)-(150,80) is stored shifted by (100,50) so it starts at (0,0), and
        // its text point moves with it.
        Assert.Equal(new PointF[]{new PointF(0,0),new PointF(50,30)},shapes[0].ThePoints);
        Assert.Equal(new PointF(0,0),shapes[0].TextOutPoint);
        // The link point at (20,20) is shifted by the same (100,50) to (-80,-30), so link points
        // do not set the origin.
        Assert.Equal(new PointF[]{new PointF(-80,-30)},thePoints);
        Assert.IsType<MyLinkPoint>(shapes[1]);
        // Asking without link points leaves only the rectangle.
        Assert.Single(GetShapes("first",true,ref thePoints,ref userData));
    }

    [Fact]
    public void NotLibraryFileRefused()
    {
        Append("first",ShapeTests.Make(new MyLine(),0,0,10,10));
        File.WriteAllText(path,"not a library");
        Assert.False(library.LoadFromFile(path));
        Assert.False(library.LoadFromFile(path+".missing"));
        // A failed load, whether from a wrong file or a missing one, leaves the entries already
        // held unchanged.
        Assert.Equal("first",library.GetCombineShapeNameById(0,"utf-8"));
    }

    [Fact]
    public void Gb2312NameRoundTrip()
    {
        library.Encoding="gb2312";
        Append("圆形",ShapeTests.Make(new MyLine(),0,0,10,10));
        library.SaveToFile(path);
        MyLibrary loaded=new MyLibrary();
        loaded.LoadFromFile(path);
        Assert.Equal("圆形",loaded.GetCombineShapeNameById(0,"gb2312"));
        long index=0;
        long id=0;
        Assert.True(loaded.GetExistShape("圆形",ref index,ref id,"gb2312"));
    }

    [Fact]
    public void ThumbnailIsNotBlank()
    {
        Append("first",ShapeTests.Make(new MyLine(),0,0,50,30));
        Bitmap bitmap=new Bitmap(1,1);
        library.GetCombineShapeImage("first",16,ref bitmap,Color.White,"utf-8");
        Assert.Equal(16,bitmap.Width);
        int marked=0;
        for(int x=0;x<16;x++)
            for(int y=0;y<16;y++)
                if(bitmap.GetPixel(x,y).ToArgb()!=Color.White.ToArgb()) marked++;
        // A drawn diagonal marks some of the 256 pixels but far fewer than a filled square would.
        Assert.InRange(marked,8,64);
    }
}
