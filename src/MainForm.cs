/*
 * A Windows Forms editor for libraries of composite shapes, built around a MyCAD drawing canvas.
 * The shapes drawn on the canvas are measured, stored in a MyLibrary under a name, and the library
 * is written to a .lib file. Selecting an item in the thumbnail list reads that shape back, shifts
 * it to the centre of the canvas and re-adds it there. Four fields (currentShapeName,
 * currentLibraryName, isOldShape, isOldLibrary) decide whether Save asks for a shape name or a
 * file name, or writes straight through. Toolbar buttons are routed by position to the same
 * handlers the menu items use. The property tab edits either the selected shape or the canvas
 * defaults for new shapes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Codeidea.UltraGraphics;
using System.IO;

namespace Library
{
    /// <summary>
    /// Main window that owns the canvas, the library object and every handler; all state below is
    /// read and written only on the UI thread through these event handlers.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the canvas; AutoScroll lets a canvas larger than the panel be scrolled, which
        /// AdjustCanvas relies on when it pins the canvas to the top-left corner.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.StatusBarPanel statusBarPanel2;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusBarPanel statusBarPanel3;
        /// <summary>
        /// Shared by File &gt; Open, by picking a bitmap for a new image shape, and by the reload
        /// after Rename or Delete; LoadFile always reads its FileName, so whoever calls LoadFile
        /// must set that first.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuFile;
        private System.Windows.Forms.MenuItem menuEdit;
        private System.Windows.Forms.MenuItem menuAlign;
        private System.Windows.Forms.MenuItem menuOptions;
        private System.Windows.Forms.MenuItem menuZoom;
        private System.Windows.Forms.MenuItem menuWindow;
        private System.Windows.Forms.MenuItem menuHelp;
        /// <summary>
        /// The order of buttons added to this toolbar, separators included, is the index scheme
        /// that toolBar1_ButtonClick switches on.
        /// </summary>
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton tbbFileNewLibrary;
        private System.Windows.Forms.ToolBarButton tbbFileNewShape;
        private System.Windows.Forms.ToolBarButton tbbFileOpen;
        private System.Windows.Forms.ToolBarButton tbbFileSave;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.MenuItem menuFileOpen;
        private System.Windows.Forms.MenuItem menuFileSaveLibrary;
        private System.Windows.Forms.MenuItem menuFileSave;
        private System.Windows.Forms.MenuItem menuFileExit;
        private System.Windows.Forms.MenuItem menuFileNewShape;
        private System.Windows.Forms.MenuItem menuFileNewLibrary;
        /// <summary>
        /// First page is the shape list, second is the property editor that Window &gt; Property
        /// brings forward.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        /// <summary>
        /// Filled by DrawListView with one thumbnail per library shape, in the same order the list
        /// items are added, so item i uses image i.
        /// </summary>
        private System.Windows.Forms.ImageList imageLibrary;
        private System.Windows.Forms.ListView listLibrary;

        /// <summary>
        /// Name under which Save stores or replaces the canvas contents; "NoNameShape" until the
        /// user names it or picks a shape from the list.
        /// </summary>
        private string currentShapeName;
        /// <summary>
        /// Path the library is saved to when isOldLibrary is true; before any save or open it
        /// points to NoNameLibrary in the startup folder.
        /// </summary>
        private string currentLibraryName;
        /// <summary>
        /// True once the library is tied to a file (opened, saved or overwritten); Save then writes
        /// to currentLibraryName without showing the save dialog.
        /// </summary>
        private bool isOldLibrary;
        /// <summary>
        /// True when the canvas shows a shape that already exists in the library under
        /// currentShapeName; Save then replaces it without asking for a name.
        /// </summary>
        private bool isOldShape;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuIcon;
        private System.Windows.Forms.MenuItem menuList;
        private System.Windows.Forms.MenuItem menuRename;
        private System.Windows.Forms.MenuItem menuDelete;
        private System.Windows.Forms.MenuItem menuUserDataManager;
        /// <summary>
        /// Public so that another form given this MainForm, such as UserDataForm, can reach the
        /// library.
        /// </summary>
        public MyLibrary myLibrary;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnSelecting;
        private System.Windows.Forms.Button btnLine;
        private System.Windows.Forms.Button btnText;
        private System.Windows.Forms.Button btnImage;
        private System.Windows.Forms.Button btnEllipse;
        private System.Windows.Forms.Button btnPolyBezier;
        private System.Windows.Forms.Button btnElliArc;
        private System.Windows.Forms.Button btnRuleLine;
        private System.Windows.Forms.Button btnRemovePoint;
        private System.Windows.Forms.Button btnPolygon;
        private System.Windows.Forms.Button btnAddPoint;
        private System.Windows.Forms.Button btnPolyLine;
        private System.Windows.Forms.Button btnRectangle;
        private System.Windows.Forms.Button btnRotateSelecting;
        /// <summary>
        /// Starts as a detached Button so the first tool click has something to un-highlight;
        /// MainForm_Load replaces it with btnSelecting.
        /// </summary>
        private System.Windows.Forms.Button lastButton = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button btnLinkPoint;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.ToolBarButton toolBarButton7;
        private System.Windows.Forms.ToolBarButton tbbEditCopy;
        private System.Windows.Forms.ToolBarButton tbbEditCut;
        private System.Windows.Forms.ToolBarButton tbbEditPaste;
        private System.Windows.Forms.ToolBarButton tbbEditUndo;
        private System.Windows.Forms.ToolBarButton tbbEditDelete;
        private System.Windows.Forms.MenuItem menuEditCopy;
        private System.Windows.Forms.MenuItem menuEditCut;
        private System.Windows.Forms.MenuItem menuEditPaste;
        private System.Windows.Forms.MenuItem menuEditUndo;
        private System.Windows.Forms.MenuItem menuEditDelete;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem12;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.ToolBarButton tbbEditGroup;
        private System.Windows.Forms.ToolBarButton tbbEditUngroup;
        private System.Windows.Forms.ToolBarButton tbbEditSendToBack;
        private System.Windows.Forms.ToolBarButton tbbEditSendToBackByStep;
        private System.Windows.Forms.ToolBarButton tbbEditBringToFront;
        private System.Windows.Forms.ToolBarButton tbbEditBringToFrontByStep;
        private System.Windows.Forms.ToolBarButton tbbEditLock;
        private System.Windows.Forms.ToolBarButton tbbEditUnlock;
        private System.Windows.Forms.ToolBarButton tbbEditFlipHorizontal;
        private System.Windows.Forms.MenuItem menuEditGroup;
        private System.Windows.Forms.MenuItem menuEditUngroup;
        private System.Windows.Forms.MenuItem menuEditSendToBack;
        private System.Windows.Forms.MenuItem menuEditSendToBackByStep;
        private System.Windows.Forms.MenuItem menuEditBringToFront;
        private System.Windows.Forms.MenuItem menuEditBringToFrontByStep;
        private System.Windows.Forms.MenuItem menuEditLock;
        private System.Windows.Forms.MenuItem menuEditUnlock;
        private System.Windows.Forms.MenuItem menuEditFlipHorizontal;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.MenuItem menuEditFlipVertical;
        private System.Windows.Forms.MenuItem menuAlignLeft;
        private System.Windows.Forms.MenuItem menuAlignRight;
        private System.Windows.Forms.MenuItem menuAlignTop;
        private System.Windows.Forms.MenuItem menuAlignBottom;
        private System.Windows.Forms.MenuItem menuAlignHorizontalCenter;
        private System.Windows.Forms.MenuItem menuAlignVerticalCenter;
        private System.Windows.Forms.ToolBarButton toolBarButton10;
        private System.Windows.Forms.ToolBarButton tbbEditFlipVertical;
        private System.Windows.Forms.ToolBarButton tbbAlignLeft;
        private System.Windows.Forms.ToolBarButton tbbAlignRight;
        private System.Windows.Forms.ToolBarButton tbbAlignTop;
        private System.Windows.Forms.ToolBarButton tbbAlignBottom;
        private System.Windows.Forms.ToolBarButton tbbAlignHorizontalCenter;
        private System.Windows.Forms.ToolBarButton tbbAlignVerticalCenter;
        private System.Windows.Forms.ToolBarButton tbbOptionsToggleGrid;
        private System.Windows.Forms.ToolBarButton tbbOptionsLineGrid;
        private System.Windows.Forms.ToolBarButton tbbOptionsPixelGrid;
        private System.Windows.Forms.MenuItem menuOptionsToggleGrid;
        private System.Windows.Forms.MenuItem menuOptionsLineGrid;
        private System.Windows.Forms.MenuItem menuOptionsPixelGrid;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuOptionsSnapGrid;
        private System.Windows.Forms.MenuItem menuOptionsSnapShape;
        private System.Windows.Forms.ToolBarButton tbbOptionsSnapGrid;
        private System.Windows.Forms.ToolBarButton tbbOptionsSnapShape;
        private System.Windows.Forms.MenuItem menuZoomin;
        private System.Windows.Forms.MenuItem menuZoomout;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton tbbZoomin;
        private System.Windows.Forms.ToolBarButton tbbZoomout;
        private System.Windows.Forms.TabPage pageProperty;
        private System.Windows.Forms.MenuItem menuWindowProperty;
        private System.Windows.Forms.Button btnFont;
        private System.Windows.Forms.GroupBox groupBrush;
        private System.Windows.Forms.Button btnBrushColor;
        private System.Windows.Forms.Label lblBrushColor;
        private System.Windows.Forms.CheckBox checkBrushShow;
        private System.Windows.Forms.GroupBox groupPen;
        private System.Windows.Forms.ComboBox comboPenDash;
        private System.Windows.Forms.Label lblPenDash;
        /// <summary>
        /// Pen width range is 1 to 255; assigning a value outside this range from a shape's pen
        /// throws.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericPenWidth;
        private System.Windows.Forms.Label lblPenWidth;
        private System.Windows.Forms.Button btnPenColor;
        private System.Windows.Forms.Label lblPenColor;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textTag;
        private System.Windows.Forms.Label lblTag;
        private System.Windows.Forms.TextBox textInfo;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox checkVisible;
        private System.Windows.Forms.CheckBox checkLock;
        private System.Windows.Forms.CheckBox checkFlipVertical;
        private System.Windows.Forms.CheckBox checkFlipHorizontal;
        private System.Windows.Forms.CheckBox checkCaptionShow;
        private System.Windows.Forms.TextBox textCaption;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.TextBox textAngle;
        private System.Windows.Forms.Label lblAngle;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.MenuItem menuHelpAbout;
        /// <summary>
        /// The drawing surface; its Click, ShapeAdded, ShapeSelected and DrawTypeToSelecting events
        /// drive the property page and the tool-button highlight.
        /// </summary>
        private MyCAD myCAD1;
        /// <summary>
        /// Extra data stored alongside each shape; saved with it, replaced by reference when a
        /// shape is loaded from the list, and cleared by New shape.
        /// </summary>
        public MyUserData myUserData;
        public MainForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components holds the image lists created with this container, so disposing it
                // releases them together.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.myCAD1 = new Codeidea.UltraGraphics.MyCAD();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuFileNewLibrary = new System.Windows.Forms.MenuItem();
            this.menuFileNewShape = new System.Windows.Forms.MenuItem();
            this.menuFileOpen = new System.Windows.Forms.MenuItem();
            this.menuFileSave = new System.Windows.Forms.MenuItem();
            this.menuFileSaveLibrary = new System.Windows.Forms.MenuItem();
            this.menuFileExit = new System.Windows.Forms.MenuItem();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuUserDataManager = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuEditCopy = new System.Windows.Forms.MenuItem();
            this.menuEditCut = new System.Windows.Forms.MenuItem();
            this.menuEditPaste = new System.Windows.Forms.MenuItem();
            this.menuEditUndo = new System.Windows.Forms.MenuItem();
            this.menuEditDelete = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuEditGroup = new System.Windows.Forms.MenuItem();
            this.menuEditUngroup = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuEditSendToBack = new System.Windows.Forms.MenuItem();
            this.menuEditSendToBackByStep = new System.Windows.Forms.MenuItem();
            this.menuEditBringToFront = new System.Windows.Forms.MenuItem();
            this.menuEditBringToFrontByStep = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuEditLock = new System.Windows.Forms.MenuItem();
            this.menuEditUnlock = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuEditFlipHorizontal = new System.Windows.Forms.MenuItem();
            this.menuEditFlipVertical = new System.Windows.Forms.MenuItem();
            this.menuAlign = new System.Windows.Forms.MenuItem();
            this.menuAlignLeft = new System.Windows.Forms.MenuItem();
            this.menuAlignRight = new System.Windows.Forms.MenuItem();
            this.menuAlignTop = new System.Windows.Forms.MenuItem();
            this.menuAlignBottom = new System.Windows.Forms.MenuItem();
            this.menuAlignHorizontalCenter = new System.Windows.Forms.MenuItem();
            this.menuAlignVerticalCenter = new System.Windows.Forms.MenuItem();
            this.menuOptions = new System.Windows.Forms.MenuItem();
            this.menuOptionsToggleGrid = new System.Windows.Forms.MenuItem();
            this.menuOptionsLineGrid = new System.Windows.Forms.MenuItem();
            this.menuOptionsPixelGrid = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuOptionsSnapGrid = new System.Windows.Forms.MenuItem();
            this.menuOptionsSnapShape = new System.Windows.Forms.MenuItem();
            this.menuZoom = new System.Windows.Forms.MenuItem();
            this.menuZoomin = new System.Windows.Forms.MenuItem();
            this.menuZoomout = new System.Windows.Forms.MenuItem();
            this.menuWindow = new System.Windows.Forms.MenuItem();
            this.menuWindowProperty = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuHelpAbout = new System.Windows.Forms.MenuItem();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.tbbFileNewLibrary = new System.Windows.Forms.ToolBarButton();
            this.tbbFileNewShape = new System.Windows.Forms.ToolBarButton();
            this.tbbFileOpen = new System.Windows.Forms.ToolBarButton();
            this.tbbFileSave = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.tbbEditCopy = new System.Windows.Forms.ToolBarButton();
            this.tbbEditCut = new System.Windows.Forms.ToolBarButton();
            this.tbbEditPaste = new System.Windows.Forms.ToolBarButton();
            this.tbbEditUndo = new System.Windows.Forms.ToolBarButton();
            this.tbbEditDelete = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
            this.tbbEditGroup = new System.Windows.Forms.ToolBarButton();
            this.tbbEditUngroup = new System.Windows.Forms.ToolBarButton();
            this.tbbEditSendToBack = new System.Windows.Forms.ToolBarButton();
            this.tbbEditSendToBackByStep = new System.Windows.Forms.ToolBarButton();
            this.tbbEditBringToFront = new System.Windows.Forms.ToolBarButton();
            this.tbbEditBringToFrontByStep = new System.Windows.Forms.ToolBarButton();
            this.tbbEditLock = new System.Windows.Forms.ToolBarButton();
            this.tbbEditUnlock = new System.Windows.Forms.ToolBarButton();
            this.tbbEditFlipHorizontal = new System.Windows.Forms.ToolBarButton();
            this.tbbEditFlipVertical = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.tbbAlignLeft = new System.Windows.Forms.ToolBarButton();
            this.tbbAlignRight = new System.Windows.Forms.ToolBarButton();
            this.tbbAlignTop = new System.Windows.Forms.ToolBarButton();
            this.tbbAlignBottom = new System.Windows.Forms.ToolBarButton();
            this.tbbAlignHorizontalCenter = new System.Windows.Forms.ToolBarButton();
            this.tbbAlignVerticalCenter = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
            this.tbbOptionsToggleGrid = new System.Windows.Forms.ToolBarButton();
            this.tbbOptionsLineGrid = new System.Windows.Forms.ToolBarButton();
            this.tbbOptionsPixelGrid = new System.Windows.Forms.ToolBarButton();
            this.tbbOptionsSnapGrid = new System.Windows.Forms.ToolBarButton();
            this.tbbOptionsSnapShape = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.tbbZoomin = new System.Windows.Forms.ToolBarButton();
            this.tbbZoomout = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.listLibrary = new System.Windows.Forms.ListView();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuIcon = new System.Windows.Forms.MenuItem();
            this.menuList = new System.Windows.Forms.MenuItem();
            this.menuRename = new System.Windows.Forms.MenuItem();
            this.menuDelete = new System.Windows.Forms.MenuItem();
            this.imageLibrary = new System.Windows.Forms.ImageList(this.components);
            this.pageProperty = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textTag = new System.Windows.Forms.TextBox();
            this.lblTag = new System.Windows.Forms.Label();
            this.textInfo = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.checkVisible = new System.Windows.Forms.CheckBox();
            this.checkLock = new System.Windows.Forms.CheckBox();
            this.checkFlipVertical = new System.Windows.Forms.CheckBox();
            this.checkFlipHorizontal = new System.Windows.Forms.CheckBox();
            this.checkCaptionShow = new System.Windows.Forms.CheckBox();
            this.textCaption = new System.Windows.Forms.TextBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.textAngle = new System.Windows.Forms.TextBox();
            this.lblAngle = new System.Windows.Forms.Label();
            this.btnFont = new System.Windows.Forms.Button();
            this.groupBrush = new System.Windows.Forms.GroupBox();
            this.btnBrushColor = new System.Windows.Forms.Button();
            this.lblBrushColor = new System.Windows.Forms.Label();
            this.checkBrushShow = new System.Windows.Forms.CheckBox();
            this.groupPen = new System.Windows.Forms.GroupBox();
            this.comboPenDash = new System.Windows.Forms.ComboBox();
            this.lblPenDash = new System.Windows.Forms.Label();
            this.numericPenWidth = new System.Windows.Forms.NumericUpDown();
            this.lblPenWidth = new System.Windows.Forms.Label();
            this.btnPenColor = new System.Windows.Forms.Button();
            this.lblPenColor = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnLinkPoint = new System.Windows.Forms.Button();
            this.btnSelecting = new System.Windows.Forms.Button();
            this.btnLine = new System.Windows.Forms.Button();
            this.btnText = new System.Windows.Forms.Button();
            this.btnImage = new System.Windows.Forms.Button();
            this.btnEllipse = new System.Windows.Forms.Button();
            this.btnPolyBezier = new System.Windows.Forms.Button();
            this.btnElliArc = new System.Windows.Forms.Button();
            this.btnRuleLine = new System.Windows.Forms.Button();
            this.btnRemovePoint = new System.Windows.Forms.Button();
            this.btnPolygon = new System.Windows.Forms.Button();
            this.btnAddPoint = new System.Windows.Forms.Button();
            this.btnPolyLine = new System.Windows.Forms.Button();
            this.btnRectangle = new System.Windows.Forms.Button();
            this.btnRotateSelecting = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pageProperty.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBrush.SuspendLayout();
            this.groupPen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericPenWidth)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Gray;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.myCAD1);
            this.panel1.Location = new System.Drawing.Point(56, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 472);
            this.panel1.TabIndex = 0;
            // 
            // myCAD1
            // 
            this.myCAD1.DiskFileVersion = "XP.NET200710";
            this.myCAD1.GridHeight = 50;
            this.myCAD1.GridWidth = 50;
            this.myCAD1.Location = new System.Drawing.Point(16, 16);
            this.myCAD1.Name = "myCAD1";
            this.myCAD1.PageFootFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.myCAD1.PageHeadFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.myCAD1.PageHeight = 106;
            this.myCAD1.PageWidth = 106;
            this.myCAD1.Size = new System.Drawing.Size(400, 400);
            this.myCAD1.TabIndex = 0;
            this.myCAD1.Click += new System.EventHandler(this.myCAD1_Click);
            this.myCAD1.ShapeAdded += new Codeidea.UltraGraphics.ShapeAddedEventHandler(this.myCAD1_ShapeAdded);
            this.myCAD1.ShapeSelected += new Codeidea.UltraGraphics.ShapeSelectedEventHandler(this.myCAD1_ShapeSelected);
            this.myCAD1.DrawTypeToSelecting += new Codeidea.UltraGraphics.DrawTypeToSelectingEventHandler(this.myCAD1_DrawTypeToSelecting);
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 515);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1,
																						  this.statusBarPanel2,
																						  this.statusBarPanel3});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(816, 22);
            this.statusBar1.TabIndex = 1;
            this.statusBar1.Text = "statusBar1";
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.Width = 500;
            // 
            // statusBarPanel2
            // 
            this.statusBarPanel2.Width = 250;
            // 
            // statusBarPanel3
            // 
            this.statusBarPanel3.Width = 250;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFile,
																					  this.menuEdit,
																					  this.menuAlign,
																					  this.menuOptions,
																					  this.menuZoom,
																					  this.menuWindow,
																					  this.menuHelp});
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFileNewLibrary,
																					 this.menuFileNewShape,
																					 this.menuFileOpen,
																					 this.menuFileSave,
																					 this.menuFileSaveLibrary,
																					 this.menuFileExit});
            this.menuFile.Text = "&File";
            // 
            // menuFileNewLibrary
            // 
            this.menuFileNewLibrary.Index = 0;
            this.menuFileNewLibrary.Text = "&New library";
            this.menuFileNewLibrary.Click += new System.EventHandler(this.menuFileNewLibrary_Click);
            // 
            // menuFileNewShape
            // 
            this.menuFileNewShape.Index = 1;
            this.menuFileNewShape.Text = "New &shape";
            this.menuFileNewShape.Click += new System.EventHandler(this.menuFileNewShape_Click);
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Index = 2;
            this.menuFileOpen.Text = "&Open";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // menuFileSave
            // 
            this.menuFileSave.Index = 3;
            this.menuFileSave.Text = "&Save";
            this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
            // 
            // menuFileSaveLibrary
            // 
            this.menuFileSaveLibrary.Index = 4;
            this.menuFileSaveLibrary.Text = "Save &library";
            this.menuFileSaveLibrary.Click += new System.EventHandler(this.menuFileSaveLibrary_Click);
            // 
            // menuFileExit
            // 
            this.menuFileExit.Index = 5;
            this.menuFileExit.Text = "&Exit";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.Index = 1;
            this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuUserDataManager,
																					  this.menuItem3,
																					  this.menuEditCopy,
																					  this.menuEditCut,
																					  this.menuEditPaste,
																					  this.menuEditUndo,
																					  this.menuEditDelete,
																					  this.menuItem9,
																					  this.menuEditGroup,
																					  this.menuEditUngroup,
																					  this.menuItem6,
																					  this.menuEditSendToBack,
																					  this.menuEditSendToBackByStep,
																					  this.menuEditBringToFront,
																					  this.menuEditBringToFrontByStep,
																					  this.menuItem12,
																					  this.menuEditLock,
																					  this.menuEditUnlock,
																					  this.menuItem15,
																					  this.menuEditFlipHorizontal,
																					  this.menuEditFlipVertical});
            this.menuEdit.Text = "&Edit";
            // 
            // menuUserDataManager
            // 
            this.menuUserDataManager.Index = 0;
            this.menuUserDataManager.Text = "UserData &manager";
            this.menuUserDataManager.Click += new System.EventHandler(this.menuUserDataManager_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "-";
            // 
            // menuEditCopy
            // 
            this.menuEditCopy.Index = 2;
            this.menuEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuEditCopy.Text = "&Copy";
            this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            // 
            // menuEditCut
            // 
            this.menuEditCut.Index = 3;
            this.menuEditCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.menuEditCut.Text = "C&ut";
            this.menuEditCut.Click += new System.EventHandler(this.menuEditCut_Click);
            // 
            // menuEditPaste
            // 
            this.menuEditPaste.Index = 4;
            this.menuEditPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.menuEditPaste.Text = "&Paste";
            this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            // 
            // menuEditUndo
            // 
            this.menuEditUndo.Enabled = false;
            this.menuEditUndo.Index = 5;
            this.menuEditUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.menuEditUndo.Text = "&Undo";
            // 
            // menuEditDelete
            // 
            this.menuEditDelete.Index = 6;
            this.menuEditDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.menuEditDelete.Text = "&Delete";
            this.menuEditDelete.Click += new System.EventHandler(this.menuEditDelete_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 7;
            this.menuItem9.Text = "-";
            // 
            // menuEditGroup
            // 
            this.menuEditGroup.Index = 8;
            this.menuEditGroup.Text = "&Group";
            this.menuEditGroup.Click += new System.EventHandler(this.menuEditGroup_Click);
            // 
            // menuEditUngroup
            // 
            this.menuEditUngroup.Index = 9;
            this.menuEditUngroup.Text = "Ung&roup";
            this.menuEditUngroup.Click += new System.EventHandler(this.menuEditUngroup_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 10;
            this.menuItem6.Text = "-";
            // 
            // menuEditSendToBack
            // 
            this.menuEditSendToBack.Index = 11;
            this.menuEditSendToBack.Text = "Send to &back";
            this.menuEditSendToBack.Click += new System.EventHandler(this.menuEditSendToBack_Click);
            // 
            // menuEditSendToBackByStep
            // 
            this.menuEditSendToBackByStep.Index = 12;
            this.menuEditSendToBackByStep.Text = "Send to b&ack by step";
            this.menuEditSendToBackByStep.Click += new System.EventHandler(this.menuEditSendToBackByStep_Click);
            // 
            // menuEditBringToFront
            // 
            this.menuEditBringToFront.Index = 13;
            this.menuEditBringToFront.Text = "Bring to &front";
            this.menuEditBringToFront.Click += new System.EventHandler(this.menuEditBringToFront_Click);
            // 
            // menuEditBringToFrontByStep
            // 
            this.menuEditBringToFrontByStep.Index = 14;
            this.menuEditBringToFrontByStep.Text = "Bring to fr&ont by step";
            this.menuEditBringToFrontByStep.Click += new System.EventHandler(this.menuEditBringToFrontByStep_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 15;
            this.menuItem12.Text = "-";
            // 
            // menuEditLock
            // 
            this.menuEditLock.Index = 16;
            this.menuEditLock.Text = "&Lock";
            this.menuEditLock.Click += new System.EventHandler(this.menuEditLock_Click);
            // 
            // menuEditUnlock
            // 
            this.menuEditUnlock.Index = 17;
            this.menuEditUnlock.Text = "Unloc&k";
            this.menuEditUnlock.Click += new System.EventHandler(this.menuEditUnlock_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 18;
            this.menuItem15.Text = "-";
            // 
            // menuEditFlipHorizontal
            // 
            this.menuEditFlipHorizontal.Index = 19;
            this.menuEditFlipHorizontal.Text = "Flip &horizontal";
            this.menuEditFlipHorizontal.Click += new System.EventHandler(this.menuEditFlipHorizontal_Click);
            // 
            // menuEditFlipVertical
            // 
            this.menuEditFlipVertical.Index = 20;
            this.menuEditFlipVertical.Text = "Flip &vertical";
            this.menuEditFlipVertical.Click += new System.EventHandler(this.menuEditFlipVertical_Click);
            // 
            // menuAlign
            // 
            this.menuAlign.Index = 2;
            this.menuAlign.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuAlignLeft,
																					   this.menuAlignRight,
																					   this.menuAlignTop,
																					   this.menuAlignBottom,
																					   this.menuAlignHorizontalCenter,
																					   this.menuAlignVerticalCenter});
            this.menuAlign.Text = "&Align";
            // 
            // menuAlignLeft
            // 
            this.menuAlignLeft.Index = 0;
            this.menuAlignLeft.Text = "Align &left";
            this.menuAlignLeft.Click += new System.EventHandler(this.menuAlignLeft_Click);
            // 
            // menuAlignRight
            // 
            this.menuAlignRight.Index = 1;
            this.menuAlignRight.Text = "Align &right";
            this.menuAlignRight.Click += new System.EventHandler(this.menuAlignRight_Click);
            // 
            // menuAlignTop
            // 
            this.menuAlignTop.Index = 2;
            this.menuAlignTop.Text = "Align &top";
            this.menuAlignTop.Click += new System.EventHandler(this.menuAlignTop_Click);
            // 
            // menuAlignBottom
            // 
            this.menuAlignBottom.Index = 3;
            this.menuAlignBottom.Text = "Align &bottom";
            this.menuAlignBottom.Click += new System.EventHandler(this.menuAlignBottom_Click);
            // 
            // menuAlignHorizontalCenter
            // 
            this.menuAlignHorizontalCenter.Index = 4;
            this.menuAlignHorizontalCenter.Text = "Align &horizontal center";
            this.menuAlignHorizontalCenter.Click += new System.EventHandler(this.menuAlignHorizontalCenter_Click);
            // 
            // menuAlignVerticalCenter
            // 
            this.menuAlignVerticalCenter.Index = 5;
            this.menuAlignVerticalCenter.Text = "Align &vertical center";
            this.menuAlignVerticalCenter.Click += new System.EventHandler(this.menuAlignVerticalCenter_Click);
            // 
            // menuOptions
            // 
            this.menuOptions.Index = 3;
            this.menuOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuOptionsToggleGrid,
																						this.menuOptionsLineGrid,
																						this.menuOptionsPixelGrid,
																						this.menuItem8,
																						this.menuOptionsSnapGrid,
																						this.menuOptionsSnapShape});
            this.menuOptions.Text = "&Options";
            // 
            // menuOptionsToggleGrid
            // 
            this.menuOptionsToggleGrid.Index = 0;
            this.menuOptionsToggleGrid.Text = "&Toggle grid";
            this.menuOptionsToggleGrid.Click += new System.EventHandler(this.menuOptionsToggleGrid_Click);
            // 
            // menuOptionsLineGrid
            // 
            this.menuOptionsLineGrid.Index = 1;
            this.menuOptionsLineGrid.Text = "&Line grid";
            this.menuOptionsLineGrid.Click += new System.EventHandler(this.menuOptionsLineGrid_Click);
            // 
            // menuOptionsPixelGrid
            // 
            this.menuOptionsPixelGrid.Index = 2;
            this.menuOptionsPixelGrid.Text = "&Pixel grid";
            this.menuOptionsPixelGrid.Click += new System.EventHandler(this.menuOptionsPixelGrid_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 3;
            this.menuItem8.Text = "-";
            // 
            // menuOptionsSnapGrid
            // 
            this.menuOptionsSnapGrid.Index = 4;
            this.menuOptionsSnapGrid.Text = "&Snap grid";
            this.menuOptionsSnapGrid.Click += new System.EventHandler(this.menuOptionsSnapGrid_Click);
            // 
            // menuOptionsSnapShape
            // 
            this.menuOptionsSnapShape.Index = 5;
            this.menuOptionsSnapShape.Text = "S&nap shape";
            this.menuOptionsSnapShape.Click += new System.EventHandler(this.menuOptionsSnapShape_Click);
            // 
            // menuZoom
            // 
            this.menuZoom.Index = 4;
            this.menuZoom.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuZoomin,
																					  this.menuZoomout});
            this.menuZoom.Text = "&Zoom";
            // 
            // menuZoomin
            // 
            this.menuZoomin.Index = 0;
            this.menuZoomin.Text = "Zoom&in";
            this.menuZoomin.Click += new System.EventHandler(this.menuZoomin_Click);
            // 
            // menuZoomout
            // 
            this.menuZoomout.Index = 1;
            this.menuZoomout.Text = "Zoom&out";
            this.menuZoomout.Click += new System.EventHandler(this.menuZoomout_Click);
            // 
            // menuWindow
            // 
            this.menuWindow.Index = 5;
            this.menuWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuWindowProperty});
            this.menuWindow.Text = "&Window";
            // 
            // menuWindowProperty
            // 
            this.menuWindowProperty.Index = 0;
            this.menuWindowProperty.Text = "&Property";
            this.menuWindowProperty.Click += new System.EventHandler(this.menuWindowProperty_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.Index = 6;
            this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuHelpAbout});
            this.menuHelp.Text = "&Help";
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Index = 0;
            this.menuHelpAbout.Text = "&About";
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            // 
            // toolBar1
            // 
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbbFileNewLibrary,
																						this.tbbFileNewShape,
																						this.tbbFileOpen,
																						this.tbbFileSave,
																						this.toolBarButton5,
																						this.tbbEditCopy,
																						this.tbbEditCut,
																						this.tbbEditPaste,
																						this.tbbEditUndo,
																						this.tbbEditDelete,
																						this.toolBarButton7,
																						this.tbbEditGroup,
																						this.tbbEditUngroup,
																						this.tbbEditSendToBack,
																						this.tbbEditSendToBackByStep,
																						this.tbbEditBringToFront,
																						this.tbbEditBringToFrontByStep,
																						this.tbbEditLock,
																						this.tbbEditUnlock,
																						this.tbbEditFlipHorizontal,
																						this.tbbEditFlipVertical,
																						this.toolBarButton1,
																						this.tbbAlignLeft,
																						this.tbbAlignRight,
																						this.tbbAlignTop,
																						this.tbbAlignBottom,
																						this.tbbAlignHorizontalCenter,
																						this.tbbAlignVerticalCenter,
																						this.toolBarButton10,
																						this.tbbOptionsToggleGrid,
																						this.tbbOptionsLineGrid,
																						this.tbbOptionsPixelGrid,
																						this.tbbOptionsSnapGrid,
																						this.tbbOptionsSnapShape,
																						this.toolBarButton2,
																						this.tbbZoomin,
																						this.tbbZoomout});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(816, 28);
            this.toolBar1.TabIndex = 5;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // tbbFileNewLibrary
            // 
            this.tbbFileNewLibrary.ImageIndex = 0;
            this.tbbFileNewLibrary.ToolTipText = "New library";
            // 
            // tbbFileNewShape
            // 
            this.tbbFileNewShape.ImageIndex = 1;
            this.tbbFileNewShape.ToolTipText = "New shape";
            // 
            // tbbFileOpen
            // 
            this.tbbFileOpen.ImageIndex = 2;
            this.tbbFileOpen.ToolTipText = "Open library";
            // 
            // tbbFileSave
            // 
            this.tbbFileSave.ImageIndex = 3;
            this.tbbFileSave.ToolTipText = "Save shape";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbbEditCopy
            // 
            this.tbbEditCopy.ImageIndex = 5;
            // 
            // tbbEditCut
            // 
            this.tbbEditCut.ImageIndex = 6;
            // 
            // tbbEditPaste
            // 
            this.tbbEditPaste.ImageIndex = 7;
            // 
            // tbbEditUndo
            // 
            this.tbbEditUndo.Enabled = false;
            this.tbbEditUndo.ImageIndex = 8;
            // 
            // tbbEditDelete
            // 
            this.tbbEditDelete.ImageIndex = 9;
            // 
            // toolBarButton7
            // 
            this.toolBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbbEditGroup
            // 
            this.tbbEditGroup.ImageIndex = 10;
            // 
            // tbbEditUngroup
            // 
            this.tbbEditUngroup.ImageIndex = 11;
            // 
            // tbbEditSendToBack
            // 
            this.tbbEditSendToBack.ImageIndex = 12;
            // 
            // tbbEditSendToBackByStep
            // 
            this.tbbEditSendToBackByStep.ImageIndex = 13;
            // 
            // tbbEditBringToFront
            // 
            this.tbbEditBringToFront.ImageIndex = 14;
            // 
            // tbbEditBringToFrontByStep
            // 
            this.tbbEditBringToFrontByStep.ImageIndex = 15;
            // 
            // tbbEditLock
            // 
            this.tbbEditLock.ImageIndex = 16;
            // 
            // tbbEditUnlock
            // 
            this.tbbEditUnlock.ImageIndex = 17;
            // 
            // tbbEditFlipHorizontal
            // 
            this.tbbEditFlipHorizontal.ImageIndex = 18;
            // 
            // tbbEditFlipVertical
            // 
            this.tbbEditFlipVertical.ImageIndex = 19;
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbbAlignLeft
            // 
            this.tbbAlignLeft.ImageIndex = 20;
            // 
            // tbbAlignRight
            // 
            this.tbbAlignRight.ImageIndex = 21;
            // 
            // tbbAlignTop
            // 
            this.tbbAlignTop.ImageIndex = 22;
            // 
            // tbbAlignBottom
            // 
            this.tbbAlignBottom.ImageIndex = 23;
            // 
            // tbbAlignHorizontalCenter
            // 
            this.tbbAlignHorizontalCenter.ImageIndex = 24;
            // 
            // tbbAlignVerticalCenter
            // 
            this.tbbAlignVerticalCenter.ImageIndex = 25;
            // 
            // toolBarButton10
            // 
            this.toolBarButton10.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbbOptionsToggleGrid
            // 
            this.tbbOptionsToggleGrid.ImageIndex = 26;
            // 
            // tbbOptionsLineGrid
            // 
            this.tbbOptionsLineGrid.ImageIndex = 27;
            // 
            // tbbOptionsPixelGrid
            // 
            this.tbbOptionsPixelGrid.ImageIndex = 28;
            // 
            // tbbOptionsSnapGrid
            // 
            this.tbbOptionsSnapGrid.ImageIndex = 29;
            // 
            // tbbOptionsSnapShape
            // 
            this.tbbOptionsSnapShape.ImageIndex = 30;
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbbZoomin
            // 
            this.tbbZoomin.ImageIndex = 31;
            // 
            // tbbZoomout
            // 
            this.tbbZoomout.ImageIndex = 32;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Bottom)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.pageProperty);
            this.tabControl1.Location = new System.Drawing.Point(544, 40);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(264, 472);
            this.tabControl1.TabIndex = 7;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listLibrary);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(256, 444);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Library";
            // 
            // listLibrary
            // 
            this.listLibrary.BackColor = System.Drawing.SystemColors.Desktop;
            this.listLibrary.ContextMenu = this.contextMenu1;
            this.listLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listLibrary.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listLibrary.LargeImageList = this.imageLibrary;
            this.listLibrary.Location = new System.Drawing.Point(0, 0);
            this.listLibrary.MultiSelect = false;
            this.listLibrary.Name = "listLibrary";
            this.listLibrary.Size = new System.Drawing.Size(256, 444);
            this.listLibrary.SmallImageList = this.imageLibrary;
            this.listLibrary.StateImageList = this.imageLibrary;
            this.listLibrary.TabIndex = 0;
            this.listLibrary.Resize += new System.EventHandler(this.listLibrary_Resize);
            this.listLibrary.SelectedIndexChanged += new System.EventHandler(this.listLibrary_SelectedIndexChanged);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItem1,
																						  this.menuItem2,
																						  this.menuIcon,
																						  this.menuList,
																						  this.menuRename,
																						  this.menuDelete});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "View style";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "-";
            // 
            // menuIcon
            // 
            this.menuIcon.Index = 2;
            this.menuIcon.Text = "Icon";
            this.menuIcon.Click += new System.EventHandler(this.menuIcon_Click);
            // 
            // menuList
            // 
            this.menuList.Index = 3;
            this.menuList.Text = "List";
            this.menuList.Click += new System.EventHandler(this.menuList_Click);
            // 
            // menuRename
            // 
            this.menuRename.Index = 4;
            this.menuRename.Text = "Rename";
            this.menuRename.Click += new System.EventHandler(this.menuRename_Click);
            // 
            // menuDelete
            // 
            this.menuDelete.Index = 5;
            this.menuDelete.Text = "Delete";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // imageLibrary
            // 
            this.imageLibrary.ImageSize = new System.Drawing.Size(16, 16);
            this.imageLibrary.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageLibrary.ImageStream")));
            this.imageLibrary.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pageProperty
            // 
            this.pageProperty.Controls.Add(this.groupBox1);
            this.pageProperty.Controls.Add(this.btnFont);
            this.pageProperty.Controls.Add(this.groupBrush);
            this.pageProperty.Controls.Add(this.groupPen);
            this.pageProperty.Location = new System.Drawing.Point(4, 21);
            this.pageProperty.Name = "pageProperty";
            this.pageProperty.Size = new System.Drawing.Size(256, 447);
            this.pageProperty.TabIndex = 1;
            this.pageProperty.Text = "Property";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textTag);
            this.groupBox1.Controls.Add(this.lblTag);
            this.groupBox1.Controls.Add(this.textInfo);
            this.groupBox1.Controls.Add(this.lblInfo);
            this.groupBox1.Controls.Add(this.checkVisible);
            this.groupBox1.Controls.Add(this.checkLock);
            this.groupBox1.Controls.Add(this.checkFlipVertical);
            this.groupBox1.Controls.Add(this.checkFlipHorizontal);
            this.groupBox1.Controls.Add(this.checkCaptionShow);
            this.groupBox1.Controls.Add(this.textCaption);
            this.groupBox1.Controls.Add(this.lblCaption);
            this.groupBox1.Controls.Add(this.textAngle);
            this.groupBox1.Controls.Add(this.lblAngle);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(12, 248);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 184);
            this.groupBox1.TabIndex = 32;
            this.groupBox1.TabStop = false;
            // 
            // textTag
            // 
            this.textTag.Location = new System.Drawing.Point(16, 152);
            this.textTag.Name = "textTag";
            this.textTag.Size = new System.Drawing.Size(64, 21);
            this.textTag.TabIndex = 38;
            this.textTag.Text = "";
            this.textTag.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textTag_KeyDown);
            // 
            // lblTag
            // 
            this.lblTag.AutoSize = true;
            this.lblTag.Location = new System.Drawing.Point(16, 136);
            this.lblTag.Name = "lblTag";
            this.lblTag.Size = new System.Drawing.Size(26, 17);
            this.lblTag.TabIndex = 37;
            this.lblTag.Text = "Tag";
            // 
            // textInfo
            // 
            this.textInfo.Location = new System.Drawing.Point(16, 112);
            this.textInfo.Name = "textInfo";
            this.textInfo.Size = new System.Drawing.Size(64, 21);
            this.textInfo.TabIndex = 36;
            this.textInfo.Text = "";
            this.textInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textInfo_KeyDown);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(16, 96);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(25, 17);
            this.lblInfo.TabIndex = 35;
            this.lblInfo.Text = "Info";
            // 
            // checkVisible
            // 
            this.checkVisible.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkVisible.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkVisible.Location = new System.Drawing.Point(96, 120);
            this.checkVisible.Name = "checkVisible";
            this.checkVisible.Size = new System.Drawing.Size(112, 24);
            this.checkVisible.TabIndex = 34;
            this.checkVisible.Text = "Visible";
            this.checkVisible.Click += new System.EventHandler(this.checkVisible_Click);
            // 
            // checkLock
            // 
            this.checkLock.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkLock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkLock.Location = new System.Drawing.Point(96, 152);
            this.checkLock.Name = "checkLock";
            this.checkLock.Size = new System.Drawing.Size(112, 24);
            this.checkLock.TabIndex = 33;
            this.checkLock.Text = "Lock";
            this.checkLock.Click += new System.EventHandler(this.checkLock_Click);
            // 
            // checkFlipVertical
            // 
            this.checkFlipVertical.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkFlipVertical.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkFlipVertical.Location = new System.Drawing.Point(96, 88);
            this.checkFlipVertical.Name = "checkFlipVertical";
            this.checkFlipVertical.Size = new System.Drawing.Size(112, 24);
            this.checkFlipVertical.TabIndex = 32;
            this.checkFlipVertical.Text = "FlipVertical";
            this.checkFlipVertical.Click += new System.EventHandler(this.checkFlipVertical_Click);
            // 
            // checkFlipHorizontal
            // 
            this.checkFlipHorizontal.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkFlipHorizontal.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkFlipHorizontal.Location = new System.Drawing.Point(96, 56);
            this.checkFlipHorizontal.Name = "checkFlipHorizontal";
            this.checkFlipHorizontal.Size = new System.Drawing.Size(112, 24);
            this.checkFlipHorizontal.TabIndex = 31;
            this.checkFlipHorizontal.Text = "FlipHorizontal";
            this.checkFlipHorizontal.Click += new System.EventHandler(this.checkFlipHorizontal_Click);
            // 
            // checkCaptionShow
            // 
            this.checkCaptionShow.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkCaptionShow.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkCaptionShow.Location = new System.Drawing.Point(96, 24);
            this.checkCaptionShow.Name = "checkCaptionShow";
            this.checkCaptionShow.Size = new System.Drawing.Size(112, 24);
            this.checkCaptionShow.TabIndex = 30;
            this.checkCaptionShow.Text = "CaptionShow";
            this.checkCaptionShow.Click += new System.EventHandler(this.checkCaptionShow_Click);
            // 
            // textCaption
            // 
            this.textCaption.Location = new System.Drawing.Point(16, 72);
            this.textCaption.Name = "textCaption";
            this.textCaption.Size = new System.Drawing.Size(64, 21);
            this.textCaption.TabIndex = 29;
            this.textCaption.Text = "";
            this.textCaption.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textCaption_KeyDown);
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.Location = new System.Drawing.Point(16, 56);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(47, 17);
            this.lblCaption.TabIndex = 28;
            this.lblCaption.Text = "Caption";
            // 
            // textAngle
            // 
            this.textAngle.Location = new System.Drawing.Point(16, 32);
            this.textAngle.Name = "textAngle";
            this.textAngle.Size = new System.Drawing.Size(64, 21);
            this.textAngle.TabIndex = 27;
            this.textAngle.Text = "";
            this.textAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textAngle_KeyDown);
            // 
            // lblAngle
            // 
            this.lblAngle.AutoSize = true;
            this.lblAngle.Location = new System.Drawing.Point(16, 16);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.Size = new System.Drawing.Size(36, 17);
            this.lblAngle.TabIndex = 26;
            this.lblAngle.Text = "Angle";
            // 
            // btnFont
            // 
            this.btnFont.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnFont.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnFont.Location = new System.Drawing.Point(12, 224);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(112, 23);
            this.btnFont.TabIndex = 30;
            this.btnFont.Text = "Font";
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // groupBrush
            // 
            this.groupBrush.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.groupBrush.Controls.Add(this.btnBrushColor);
            this.groupBrush.Controls.Add(this.lblBrushColor);
            this.groupBrush.Controls.Add(this.checkBrushShow);
            this.groupBrush.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBrush.Location = new System.Drawing.Point(12, 136);
            this.groupBrush.Name = "groupBrush";
            this.groupBrush.Size = new System.Drawing.Size(232, 80);
            this.groupBrush.TabIndex = 29;
            this.groupBrush.TabStop = false;
            this.groupBrush.Text = "Brush options";
            // 
            // btnBrushColor
            // 
            this.btnBrushColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrushColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBrushColor.Location = new System.Drawing.Point(56, 48);
            this.btnBrushColor.Name = "btnBrushColor";
            this.btnBrushColor.Size = new System.Drawing.Size(72, 23);
            this.btnBrushColor.TabIndex = 2;
            this.btnBrushColor.Text = "...";
            this.btnBrushColor.Click += new System.EventHandler(this.btnBrushColor_Click);
            // 
            // lblBrushColor
            // 
            this.lblBrushColor.AutoSize = true;
            this.lblBrushColor.Location = new System.Drawing.Point(16, 56);
            this.lblBrushColor.Name = "lblBrushColor";
            this.lblBrushColor.Size = new System.Drawing.Size(34, 17);
            this.lblBrushColor.TabIndex = 1;
            this.lblBrushColor.Text = "Color";
            // 
            // checkBrushShow
            // 
            this.checkBrushShow.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBrushShow.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBrushShow.Location = new System.Drawing.Point(16, 24);
            this.checkBrushShow.Name = "checkBrushShow";
            this.checkBrushShow.Size = new System.Drawing.Size(96, 24);
            this.checkBrushShow.TabIndex = 0;
            this.checkBrushShow.Text = "Show";
            this.checkBrushShow.Click += new System.EventHandler(this.checkBrushShow_Click);
            // 
            // groupPen
            // 
            this.groupPen.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.groupPen.Controls.Add(this.comboPenDash);
            this.groupPen.Controls.Add(this.lblPenDash);
            this.groupPen.Controls.Add(this.numericPenWidth);
            this.groupPen.Controls.Add(this.lblPenWidth);
            this.groupPen.Controls.Add(this.btnPenColor);
            this.groupPen.Controls.Add(this.lblPenColor);
            this.groupPen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupPen.Location = new System.Drawing.Point(12, 8);
            this.groupPen.Name = "groupPen";
            this.groupPen.Size = new System.Drawing.Size(232, 120);
            this.groupPen.TabIndex = 28;
            this.groupPen.TabStop = false;
            this.groupPen.Text = "Pen options";
            // 
            // comboPenDash
            // 
            this.comboPenDash.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPenDash.Items.AddRange(new object[] {
															  "Solid",
															  "Dash",
															  "DashDot",
															  "DashDotDot",
															  "Dot",
															  "Custom"});
            this.comboPenDash.Location = new System.Drawing.Point(56, 88);
            this.comboPenDash.Name = "comboPenDash";
            this.comboPenDash.Size = new System.Drawing.Size(72, 23);
            this.comboPenDash.TabIndex = 7;
            this.comboPenDash.SelectedIndexChanged += new System.EventHandler(this.comboPenDash_SelectedIndexChanged);
            // 
            // lblPenDash
            // 
            this.lblPenDash.AutoSize = true;
            this.lblPenDash.Location = new System.Drawing.Point(16, 96);
            this.lblPenDash.Name = "lblPenDash";
            this.lblPenDash.Size = new System.Drawing.Size(33, 17);
            this.lblPenDash.TabIndex = 6;
            this.lblPenDash.Text = "Dash";
            // 
            // numericPenWidth
            // 
            this.numericPenWidth.Location = new System.Drawing.Point(56, 56);
            this.numericPenWidth.Maximum = new System.Decimal(new int[] {
																			255,
																			0,
																			0,
																			0});
            this.numericPenWidth.Minimum = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
            this.numericPenWidth.Name = "numericPenWidth";
            this.numericPenWidth.Size = new System.Drawing.Size(72, 21);
            this.numericPenWidth.TabIndex = 5;
            this.numericPenWidth.Value = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
            this.numericPenWidth.ValueChanged += new System.EventHandler(this.numericPenWidth_ValueChanged);
            // 
            // lblPenWidth
            // 
            this.lblPenWidth.AutoSize = true;
            this.lblPenWidth.Location = new System.Drawing.Point(16, 64);
            this.lblPenWidth.Name = "lblPenWidth";
            this.lblPenWidth.Size = new System.Drawing.Size(36, 17);
            this.lblPenWidth.TabIndex = 4;
            this.lblPenWidth.Text = "Width";
            // 
            // btnPenColor
            // 
            this.btnPenColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPenColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPenColor.Location = new System.Drawing.Point(56, 24);
            this.btnPenColor.Name = "btnPenColor";
            this.btnPenColor.Size = new System.Drawing.Size(72, 23);
            this.btnPenColor.TabIndex = 1;
            this.btnPenColor.Text = "...";
            this.btnPenColor.Click += new System.EventHandler(this.btnPenColor_Click);
            // 
            // lblPenColor
            // 
            this.lblPenColor.AutoSize = true;
            this.lblPenColor.Location = new System.Drawing.Point(16, 32);
            this.lblPenColor.Name = "lblPenColor";
            this.lblPenColor.Size = new System.Drawing.Size(34, 17);
            this.lblPenColor.TabIndex = 0;
            this.lblPenColor.Text = "Color";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnLinkPoint);
            this.panel2.Controls.Add(this.btnSelecting);
            this.panel2.Controls.Add(this.btnLine);
            this.panel2.Controls.Add(this.btnText);
            this.panel2.Controls.Add(this.btnImage);
            this.panel2.Controls.Add(this.btnEllipse);
            this.panel2.Controls.Add(this.btnPolyBezier);
            this.panel2.Controls.Add(this.btnElliArc);
            this.panel2.Controls.Add(this.btnRuleLine);
            this.panel2.Controls.Add(this.btnRemovePoint);
            this.panel2.Controls.Add(this.btnPolygon);
            this.panel2.Controls.Add(this.btnAddPoint);
            this.panel2.Controls.Add(this.btnPolyLine);
            this.panel2.Controls.Add(this.btnRectangle);
            this.panel2.Controls.Add(this.btnRotateSelecting);
            this.panel2.Location = new System.Drawing.Point(8, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(40, 376);
            this.panel2.TabIndex = 8;
            // 
            // btnLinkPoint
            // 
            this.btnLinkPoint.BackColor = System.Drawing.SystemColors.Control;
            this.btnLinkPoint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLinkPoint.ForeColor = System.Drawing.Color.Gray;
            this.btnLinkPoint.Image = ((System.Drawing.Image)(resources.GetObject("btnLinkPoint.Image")));
            this.btnLinkPoint.Location = new System.Drawing.Point(8, 344);
            this.btnLinkPoint.Name = "btnLinkPoint";
            this.btnLinkPoint.Size = new System.Drawing.Size(24, 24);
            this.btnLinkPoint.TabIndex = 21;
            this.btnLinkPoint.TabStop = false;
            this.btnLinkPoint.Click += new System.EventHandler(this.btnLinkPoint_Click);
            // 
            // btnSelecting
            // 
            this.btnSelecting.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelecting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSelecting.ForeColor = System.Drawing.Color.Gray;
            this.btnSelecting.Image = ((System.Drawing.Image)(resources.GetObject("btnSelecting.Image")));
            this.btnSelecting.Location = new System.Drawing.Point(8, 8);
            this.btnSelecting.Name = "btnSelecting";
            this.btnSelecting.Size = new System.Drawing.Size(24, 24);
            this.btnSelecting.TabIndex = 19;
            this.btnSelecting.TabStop = false;
            this.btnSelecting.Click += new System.EventHandler(this.btnSelecting_Click);
            // 
            // btnLine
            // 
            this.btnLine.BackColor = System.Drawing.SystemColors.Control;
            this.btnLine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLine.ForeColor = System.Drawing.Color.Gray;
            this.btnLine.Image = ((System.Drawing.Image)(resources.GetObject("btnLine.Image")));
            this.btnLine.Location = new System.Drawing.Point(8, 56);
            this.btnLine.Name = "btnLine";
            this.btnLine.Size = new System.Drawing.Size(24, 24);
            this.btnLine.TabIndex = 20;
            this.btnLine.TabStop = false;
            this.btnLine.Click += new System.EventHandler(this.btnLine_Click);
            // 
            // btnText
            // 
            this.btnText.BackColor = System.Drawing.SystemColors.Control;
            this.btnText.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnText.ForeColor = System.Drawing.Color.Gray;
            this.btnText.Image = ((System.Drawing.Image)(resources.GetObject("btnText.Image")));
            this.btnText.Location = new System.Drawing.Point(8, 272);
            this.btnText.Name = "btnText";
            this.btnText.Size = new System.Drawing.Size(24, 24);
            this.btnText.TabIndex = 18;
            this.btnText.TabStop = false;
            this.btnText.Click += new System.EventHandler(this.btnText_Click);
            // 
            // btnImage
            // 
            this.btnImage.BackColor = System.Drawing.SystemColors.Control;
            this.btnImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImage.ForeColor = System.Drawing.Color.Gray;
            this.btnImage.Image = ((System.Drawing.Image)(resources.GetObject("btnImage.Image")));
            this.btnImage.Location = new System.Drawing.Point(8, 248);
            this.btnImage.Name = "btnImage";
            this.btnImage.Size = new System.Drawing.Size(24, 24);
            this.btnImage.TabIndex = 17;
            this.btnImage.TabStop = false;
            this.btnImage.Click += new System.EventHandler(this.btnImage_Click);
            // 
            // btnEllipse
            // 
            this.btnEllipse.BackColor = System.Drawing.SystemColors.Control;
            this.btnEllipse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEllipse.ForeColor = System.Drawing.Color.Gray;
            this.btnEllipse.Image = ((System.Drawing.Image)(resources.GetObject("btnEllipse.Image")));
            this.btnEllipse.Location = new System.Drawing.Point(8, 224);
            this.btnEllipse.Name = "btnEllipse";
            this.btnEllipse.Size = new System.Drawing.Size(24, 24);
            this.btnEllipse.TabIndex = 15;
            this.btnEllipse.TabStop = false;
            this.btnEllipse.Click += new System.EventHandler(this.btnEllipse_Click);
            // 
            // btnPolyBezier
            // 
            this.btnPolyBezier.BackColor = System.Drawing.SystemColors.Control;
            this.btnPolyBezier.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPolyBezier.ForeColor = System.Drawing.Color.Gray;
            this.btnPolyBezier.Image = ((System.Drawing.Image)(resources.GetObject("btnPolyBezier.Image")));
            this.btnPolyBezier.Location = new System.Drawing.Point(8, 320);
            this.btnPolyBezier.Name = "btnPolyBezier";
            this.btnPolyBezier.Size = new System.Drawing.Size(24, 24);
            this.btnPolyBezier.TabIndex = 14;
            this.btnPolyBezier.TabStop = false;
            this.btnPolyBezier.Click += new System.EventHandler(this.btnPolyBezier_Click);
            // 
            // btnElliArc
            // 
            this.btnElliArc.BackColor = System.Drawing.SystemColors.Control;
            this.btnElliArc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnElliArc.ForeColor = System.Drawing.Color.Gray;
            this.btnElliArc.Image = ((System.Drawing.Image)(resources.GetObject("btnElliArc.Image")));
            this.btnElliArc.Location = new System.Drawing.Point(8, 296);
            this.btnElliArc.Name = "btnElliArc";
            this.btnElliArc.Size = new System.Drawing.Size(24, 24);
            this.btnElliArc.TabIndex = 13;
            this.btnElliArc.TabStop = false;
            this.btnElliArc.Click += new System.EventHandler(this.btnElliArc_Click);
            // 
            // btnRuleLine
            // 
            this.btnRuleLine.BackColor = System.Drawing.SystemColors.Control;
            this.btnRuleLine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRuleLine.ForeColor = System.Drawing.Color.Gray;
            this.btnRuleLine.Image = ((System.Drawing.Image)(resources.GetObject("btnRuleLine.Image")));
            this.btnRuleLine.Location = new System.Drawing.Point(8, 176);
            this.btnRuleLine.Name = "btnRuleLine";
            this.btnRuleLine.Size = new System.Drawing.Size(24, 24);
            this.btnRuleLine.TabIndex = 12;
            this.btnRuleLine.TabStop = false;
            this.btnRuleLine.Click += new System.EventHandler(this.btnRuleLine_Click);
            // 
            // btnRemovePoint
            // 
            this.btnRemovePoint.BackColor = System.Drawing.SystemColors.Control;
            this.btnRemovePoint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRemovePoint.ForeColor = System.Drawing.Color.Gray;
            this.btnRemovePoint.Image = ((System.Drawing.Image)(resources.GetObject("btnRemovePoint.Image")));
            this.btnRemovePoint.Location = new System.Drawing.Point(8, 152);
            this.btnRemovePoint.Name = "btnRemovePoint";
            this.btnRemovePoint.Size = new System.Drawing.Size(24, 24);
            this.btnRemovePoint.TabIndex = 11;
            this.btnRemovePoint.TabStop = false;
            this.btnRemovePoint.Click += new System.EventHandler(this.btnRemovePoint_Click);
            // 
            // btnPolygon
            // 
            this.btnPolygon.BackColor = System.Drawing.SystemColors.Control;
            this.btnPolygon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPolygon.ForeColor = System.Drawing.Color.Gray;
            this.btnPolygon.Image = ((System.Drawing.Image)(resources.GetObject("btnPolygon.Image")));
            this.btnPolygon.Location = new System.Drawing.Point(8, 104);
            this.btnPolygon.Name = "btnPolygon";
            this.btnPolygon.Size = new System.Drawing.Size(24, 24);
            this.btnPolygon.TabIndex = 10;
            this.btnPolygon.TabStop = false;
            this.btnPolygon.Click += new System.EventHandler(this.btnPolygon_Click);
            // 
            // btnAddPoint
            // 
            this.btnAddPoint.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddPoint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddPoint.ForeColor = System.Drawing.Color.Gray;
            this.btnAddPoint.Image = ((System.Drawing.Image)(resources.GetObject("btnAddPoint.Image")));
            this.btnAddPoint.Location = new System.Drawing.Point(8, 128);
            this.btnAddPoint.Name = "btnAddPoint";
            this.btnAddPoint.Size = new System.Drawing.Size(24, 24);
            this.btnAddPoint.TabIndex = 9;
            this.btnAddPoint.TabStop = false;
            this.btnAddPoint.Click += new System.EventHandler(this.btnAddPoint_Click);
            // 
            // btnPolyLine
            // 
            this.btnPolyLine.BackColor = System.Drawing.SystemColors.Control;
            this.btnPolyLine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPolyLine.ForeColor = System.Drawing.Color.Gray;
            this.btnPolyLine.Image = ((System.Drawing.Image)(resources.GetObject("btnPolyLine.Image")));
            this.btnPolyLine.Location = new System.Drawing.Point(8, 80);
            this.btnPolyLine.Name = "btnPolyLine";
            this.btnPolyLine.Size = new System.Drawing.Size(24, 24);
            this.btnPolyLine.TabIndex = 8;
            this.btnPolyLine.TabStop = false;
            this.btnPolyLine.Click += new System.EventHandler(this.btnPolyLine_Click);
            // 
            // btnRectangle
            // 
            this.btnRectangle.BackColor = System.Drawing.SystemColors.Control;
            this.btnRectangle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRectangle.ForeColor = System.Drawing.Color.Gray;
            this.btnRectangle.Image = ((System.Drawing.Image)(resources.GetObject("btnRectangle.Image")));
            this.btnRectangle.Location = new System.Drawing.Point(8, 200);
            this.btnRectangle.Name = "btnRectangle";
            this.btnRectangle.Size = new System.Drawing.Size(24, 24);
            this.btnRectangle.TabIndex = 7;
            this.btnRectangle.TabStop = false;
            this.btnRectangle.Click += new System.EventHandler(this.btnRectangle_Click);
            // 
            // btnRotateSelecting
            // 
            this.btnRotateSelecting.BackColor = System.Drawing.SystemColors.Control;
            this.btnRotateSelecting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRotateSelecting.ForeColor = System.Drawing.Color.Gray;
            this.btnRotateSelecting.Image = ((System.Drawing.Image)(resources.GetObject("btnRotateSelecting.Image")));
            this.btnRotateSelecting.Location = new System.Drawing.Point(8, 32);
            this.btnRotateSelecting.Name = "btnRotateSelecting";
            this.btnRotateSelecting.Size = new System.Drawing.Size(24, 24);
            this.btnRotateSelecting.TabIndex = 4;
            this.btnRotateSelecting.TabStop = false;
            this.btnRotateSelecting.Click += new System.EventHandler(this.btnRotateSelecting_Click);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(816, 537);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Library manager for .NET";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.pageProperty.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBrush.ResumeLayout(false);
            this.groupPen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericPenWidth)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs the message loop until the main form closes; the STAThread attribute is needed
            // for the common dialogs and the clipboard.
            Application.Run(new MainForm());
        }

        //----Redim function----
        public static Array Redim(Array origArray, long desiredSize)
        {
            // Works for any element type by reading it from the array itself, so callers cast the
            // result back, e.g. (MyShape[]).
            Type elementType = origArray.GetType().GetElementType();
            Array newArray = Array.CreateInstance(elementType, desiredSize);
            // Copies only the shorter length: resizing a 3-element array to 5 keeps the 3 items
            // and leaves 2 null slots, and resizing it to 0 yields an empty array.
            Array.Copy(origArray, newArray, Math.Min(origArray.Length, desiredSize));
            return newArray;
        }
       
        //----DrawListView----
        private void DrawListView(string encoding)
        {
            // Thumbnails and list items are added in the same shape order, so image index i in
            // imageLibrary belongs to item i.
            imageLibrary.Images.Clear();
            // One thumbnail per shape, rendered at the image list width (16) on the list's
            // background colour, so the icons blend in.
            for(int i=0;i<myLibrary.CombineShapesCount;i++)
            {
                string shapeName=myLibrary.GetCombineShapeNameById(i, encoding);
                // The 1x1 bitmap is passed by ref to GetCombineShapeImage, which draws the named
                // shape into it; the local copy is disposed after it is added to the list.
                Bitmap tempBitmap=new Bitmap(1,1);
                myLibrary.GetCombineShapeImage(shapeName,imageLibrary.ImageSize.Width,ref tempBitmap,this.listLibrary.BackColor, encoding);
                imageLibrary.Images.Add(tempBitmap);
                tempBitmap.Dispose();
            }
            	
            // The list is rebuilt after the images, so each item's image index i points at the
            // thumbnail made for shape i.
            this.listLibrary.Clear();
            for(int i=0;i<myLibrary.CombineShapesCount;i++)
            {
                string shapeName=myLibrary.GetCombineShapeNameById(i, encoding);
                // Items are keyed only by display text; the rename, delete and load handlers pass
                // this text back to the library as the shape name.
                this.listLibrary.Items.Add(shapeName, i);
            }		
			
        }
        //---AdjustCanvas---
        private void AdjustCanvas()
        {
            // Centres the canvas in panel1 when it fits and pins it to 0 otherwise, so the panel's
            // scroll bars reach the whole canvas; e.g. panel 480 wide, canvas 400 gives Left = 40.
            try
            {
                // myCAD1.Parent is panel1, so the fit test and the centring offset measure the
                // same panel.
                if(myCAD1.Parent.Width<myCAD1.Width) myCAD1.Left=0;
                else myCAD1.Left=(panel1.Width-myCAD1.Width)/2;
	
                if(myCAD1.Parent.Height<myCAD1.Height) myCAD1.Top=0;
                else myCAD1.Top=(panel1.Height-myCAD1.Height)/2;		
            }
            catch(Exception e)
            {
                // Any layout error is shown to the user instead of propagating out of the resize
                // or zoom handler that called this.
                MessageBox.Show(e.Message);
            }
        }
        //----DisplayStatus----
        private void DisplayStatus()
        {
            // Panels 0, 1 and 2 show library path, shape count and current shape name; call this
            // after any of those three change.
            statusBar1.Panels[0].Text="Library name:"+currentLibraryName;
            statusBar1.Panels[1].Text ="Shapes count:"+myLibrary.CombineShapesCount.ToString();
            statusBar1.Panels[2].Text="Current shape:"+currentShapeName;  
        }
        //----LoadFile----
        private void LoadFile()
        {
            // Cleared before the load attempt, so a file that fails to load leaves an empty list
            // while the canvas and the name fields keep their old values.
            listLibrary.Items.Clear();
            // LoadFile reads openFileDialog1.FileName: the file chosen in File > Open, or the
            // library that Rename and Delete have just saved, which they put there.
            if(myLibrary.LoadFromFile(this.openFileDialog1.FileName)==true)
            {
                // A successful load is followed by converting the library and writing it back to
                // the same path, so opening a file also rewrites it.
                myLibrary.UpdateToCurrent(this.openFileDialog1.FileName);
                myLibrary.SaveToFile(this.openFileDialog1.FileName);

                //Clear shapes of myCAD
                myCAD1.DeleteAllShapes();
                //Redefine the working layer
                myCAD1.NewLayer("Layer0",true);
                //Draw items of ListView
                DrawListView(myLibrary.Encoding);
                // The library now has a file, so later saves go there directly; the canvas is
                // empty, so the next Save asks for a shape name.
                isOldLibrary=true;
                isOldShape=false;
                currentLibraryName=this.openFileDialog1.FileName;
                currentShapeName="NoNameShape";
                DisplayStatus();
            }
        }
        //----MainForm_Load----
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            // The grey back colour marks the active tool; lastButton remembers which button to
            // turn back to transparent on the next tool change.
            btnSelecting.BackColor=System.Drawing.Color.Gray;
            lastButton=btnSelecting;

            currentShapeName="NoNameShape";
            // Default path, also used by Save as the suggested file name in the save dialog.
            currentLibraryName=Application.StartupPath+"\\NoNameLibrary";
            isOldLibrary=false;
            isOldShape=false;
            myLibrary=new MyLibrary();
            // This encoding string is passed to every name and shape lookup in the library.
            myLibrary.Encoding="gb2312";
            myUserData=new MyUserData();
            DisplayStatus();
            AdjustCanvas();
            //Update Options
            menuOptionsToggleGrid.Checked=myCAD1.GridShow;
            // Menu checks and toolbar push states are copied from the canvas so both controls
            // start in step with its real grid and snap settings.
            menuOptionsLineGrid.Checked=(myCAD1.GridType==MyGridType.Line);
            menuOptionsPixelGrid.Checked=!menuOptionsLineGrid.Checked;
            menuOptionsSnapGrid.Checked=myCAD1.Snap;
            menuOptionsSnapShape.Checked=myCAD1.SnapShape;
            tbbOptionsToggleGrid.Pushed=myCAD1.GridShow;
            tbbOptionsLineGrid.Pushed=(myCAD1.GridType==MyGridType.Line);
            tbbOptionsPixelGrid.Pushed=!tbbOptionsLineGrid.Pushed;
            tbbOptionsSnapGrid.Pushed=myCAD1.Snap;
            tbbOptionsSnapShape.Pushed=myCAD1.SnapShape;

        }
        /// <summary>
        /// Handles File &gt; Open and toolbar index 2; on OK, LoadFile reads the chosen path from
        /// this same dialog.
        /// </summary>
        private void menuFileOpen_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.InitialDirectory=Application.StartupPath;
            // The filter is reset each time because the image-picking path in myCAD1_ShapeAdded
            // changes it on the same dialog.
            openFileDialog1.Filter="TCAD library file(*.lib)|*.lib";
            openFileDialog1.FilterIndex=1;
            if (openFileDialog1.ShowDialog()==DialogResult.OK)
            {
                LoadFile();
            }
           

        }

        /// <summary>
        /// Writes the whole in-memory library under a new name and makes that path current, so
        /// later Saves go to it without the dialog.
        /// </summary>
        private void menuFileSaveLibrary_Click(object sender, System.EventArgs e)
        {
            saveFileDialog1.InitialDirectory=Application.StartupPath;
            saveFileDialog1.Filter="TCAD library file(*.lib)|*.lib";
            saveFileDialog1.FilterIndex=1;

            if(saveFileDialog1.ShowDialog()==DialogResult.OK)
            {
                myLibrary.SaveToFile(saveFileDialog1.FileName);
                currentLibraryName=saveFileDialog1.FileName;
                isOldLibrary=true;
                DisplayStatus();	
            }

        }

        /// <summary>
        /// Closes the form, then ends the message loop.
        /// </summary>
        private void menuFileExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
            Application.Exit();
        }

        /// <summary>
        /// Maps a button's position in toolBar1.Buttons to its menu handler; separators (4, 10, 21,
        /// 28, 34) take positions, so adding or moving a button shifts every case after it.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            switch(toolBar1.Buttons.IndexOf(e.Button))
            {
                case 0:
                    menuFileNewLibrary_Click(sender,e);
                    break;
                case 1:
                    menuFileNewShape_Click(sender,e);
                    break;
                case 2:
                    menuFileOpen_Click(sender,e);
                    break;
                case 3:
                    menuFileSave_Click(sender,e);
                    break;
                case 5:
                    menuEditCopy_Click(sender,e);
                    break;
                case 6:
                    menuEditCut_Click(sender,e);
                    break;
                case 7:
                    menuEditPaste_Click(sender,e);
                    break;
                // Index 8 is the undo button, which InitializeComponent disables; this switch runs
                // nothing for it.
                case 8:
                    break;
                case 9:
                    menuEditDelete_Click(sender,e);
                    break;
                case 11:
                    menuEditGroup_Click(sender,e);
                    break;
                case 12:
                    menuEditUngroup_Click(sender,e);
                    break;
                case 13:
                    menuEditSendToBack_Click(sender,e);
                    break;
                case 14:
                    menuEditSendToBackByStep_Click(sender,e);
                    break;
                case 15:
                    menuEditBringToFront_Click(sender,e);
                    break;
                case 16:
                    menuEditBringToFrontByStep_Click(sender,e);
                    break;
                case 17:
                    menuEditLock_Click(sender,e);
                    break;
                case 18:
                    menuEditUnlock_Click(sender,e);
                    break;
                case 19:
                    menuEditFlipHorizontal_Click(sender,e);
                    break;
                case 20:
                    menuEditFlipVertical_Click(sender,e);
                    break;
                case 22:
                    menuAlignLeft_Click(sender, e);
                    break;
                case 23:
                    menuAlignRight_Click(sender, e);
                    break;
                case 24:
                    menuAlignTop_Click(sender, e);
                    break;
                case 25:
                    menuAlignBottom_Click(sender, e);
                    break;
                case 26:
                    menuAlignHorizontalCenter_Click(sender, e);
                    break;
                case 27:
                    menuAlignVerticalCenter_Click(sender, e);
                    break;
                case 29:
                    this.menuOptionsToggleGrid_Click(sender, e);
                    break;
                case 30:
                    this.menuOptionsLineGrid_Click(sender, e);
                    break;
                case 31:
                    this.menuOptionsPixelGrid_Click(sender, e);
                    break;
                case 32:
                    this.menuOptionsSnapGrid_Click(sender, e);
                    break;
                case 33:
                    this.menuOptionsSnapShape_Click(sender, e);
                    break;
                case 35:
                    this.menuZoomin_Click(sender, e);//Button zoomin
                    break;
                case 36:
                    this.menuZoomout_Click(sender, e);//Button zoomout
                    break;

            }
        }

        /// <summary>
        /// Runs the Save flow first, so the current drawing can be stored (with its name and file
        /// prompts); cancelling those prompts still goes on to clear everything below.
        /// </summary>
        private void menuFileNewLibrary_Click(object sender, System.EventArgs e)
        {
            menuFileSave_Click(sender,e);
            isOldShape=false;
            isOldLibrary=false;
            // Empties the in-memory library and resets both names, so the next Save asks for a
            // shape name and a file name.
            myLibrary.Clear();
            currentShapeName="NoNameShape";
            currentLibraryName=Application.StartupPath+"\\NoNameLibrary";
            myCAD1.DeleteAllShapes();
            myCAD1.ClearAllUndoStuff();
            // After DeleteAllShapes a working layer is created again so that new drawing has a
            // layer to go on.
            myCAD1.NewLayer("Layer0",true);
            DrawListView(myLibrary.Encoding);
            DisplayStatus();	

        }

        /// <summary>
        /// Clears the canvas only; the library and its file stay as they are, and the next Save
        /// will ask for a new shape name.
        /// </summary>
        private void menuFileNewShape_Click(object sender, System.EventArgs e)
        {
            isOldShape=false;
            currentShapeName="NoNameShape";

            myCAD1.DeleteAllShapes();
            myCAD1.ClearAllUndoStuff();
            // Zoom goes back to 1 before AdjustCanvas so the centring uses the unzoomed canvas
            // size.
            myCAD1.Zoom=1;
            myUserData.ClearAll();
            AdjustCanvas();

            DisplayStatus();		
        }
        //----menuFileSave_Click----

        private void menuFileSave_Click(object sender, System.EventArgs e)
        {
            // Save flow: measure the canvas shapes, store them in the library under a name (asking
            // if needed), then write the library to disk (asking for a path if it has none).
            long i;
            MyShape[] _tempShapes=new MyShape[0];
            long tempIndex=0;
            long tempId=0;
            bool isNewOne=false;
            // Shapes are measured at zoom 1 so the width and height stored with the shape do not
            // depend on the current view.
            myCAD1.Zoom=1;
            AdjustCanvas();
            // An empty canvas saves nothing, not even the library file.
            if(myCAD1.GetShapesCount()==0) return;
            //Redim shapesArray
            for(i=0;i<myCAD1.GetShapesCount();i++)
                if(!(myCAD1.MyShapes[i] is MyLinkPoint))
                {
                    // The array grows by one element per non-link-point shape through Redim; link
                    // points are left out only of the size measurement.
                    _tempShapes=(MyShape[])Redim(_tempShapes,_tempShapes.Length+1);
                    _tempShapes[_tempShapes.Length-1]=myCAD1.MyShapes[i];
                }
            //Gets the area			
            Rectangle tempArea=myCAD1.GetShapesRectangle(_tempShapes);			
            // Width and height of the bounding rectangle of the non-link-point shapes; these are
            // stored with the shape and later used to centre it when it is loaded.
            int _width=tempArea.Width;
            int _height=tempArea.Height;

            //Redim with zero
            _tempShapes=(MyShape[])Redim(_tempShapes,0);
            			
            // A shape loaded from the list or already saved is replaced under its current name
            // without any prompt; note the full MyShapes array, link points included, is stored.
            if(isOldShape==true)
                myLibrary.ReplaceExistShape(currentShapeName,myCAD1.MyShapes,myUserData,_width,_height, myLibrary.Encoding);
            else
                if(myCAD1.GetShapesCount()>0)
            {
                //inputform
                InputForm inputForm=new InputForm();
                // The name box starts with the current name, "NoNameShape" for a new drawing.
                inputForm.textBox1.Text=currentShapeName;
                inputForm.ShowDialog();
                // The dialog signals cancel by leaving the int 1 in textBox1.Tag; in that case
                // nothing is stored and the method ends.
                if(1.Equals(inputForm.textBox1.Tag))
                {
                    inputForm.Dispose();
                    return;
                }
                                   		
                // The typed name becomes current before the existence check, so it stays current
                // even if the replace prompt below is cancelled.
                currentShapeName=inputForm.textBox1.Text;
                inputForm.Dispose();
                // GetExistShape reports whether the name is taken and returns its index and id by
                // ref; they are not used further here.
                if(myLibrary.GetExistShape(currentShapeName,ref tempIndex,ref tempId, myLibrary.Encoding)==true) 
                {
                    isNewOne=true;
                    // Yes replaces the existing shape and marks the canvas as that shape; No
                    // leaves the library's shapes as they were and continues to the file step;
                    // Cancel ends the save.
                    DialogResult tempResult=MessageBox.Show("This User-Define shape exist, do you want to replace it ?","Library",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
                    if(tempResult==System.Windows.Forms.DialogResult.Yes)
                    {
                        myLibrary.ReplaceExistShape(currentShapeName,myCAD1.MyShapes,myUserData,_width,_height, myLibrary.Encoding);
                        isOldShape=true;
                        isNewOne=false;
                    }
                    if(tempResult==System.Windows.Forms.DialogResult.No) isNewOne=true;
                    if(tempResult==System.Windows.Forms.DialogResult.Cancel) return;		
                }
                else
                {
                    // A new name is appended, and from now on the canvas is treated as that stored
                    // shape.
                    myLibrary.AppendNewShape(currentShapeName,myCAD1.MyShapes,myUserData,_width,_height);
                    isOldShape=true;
                }
				
            }
            // Nothing to write if the library still holds no shapes, e.g. after No on the replace
            // prompt for an otherwise empty library.
            if(myLibrary.CombineShapesCount==0) return;

                    
            // A library with a known file is written there directly and the thumbnails are redrawn
            // to include the new or changed shape.
            if(isOldLibrary==true)
            {
                myLibrary.SaveToFile(currentLibraryName);
                DrawListView(myLibrary.Encoding);  
            }
            else
            {
                // isNewOne is reused here as the loop flag: the save dialog repeats until a path
                // is accepted or the user cancels.
                isNewOne=true;
                while(isNewOne==true)
                {
                    saveFileDialog1.FileName=currentLibraryName;
                    saveFileDialog1.InitialDirectory=Application.StartupPath;
                    saveFileDialog1.Filter="TCAD library file(*.lib)|*.lib";
                    saveFileDialog1.FilterIndex=1;

                    // Cancelling the dialog ends the method, with the shape already added to the
                    // in-memory library but not written to a file.
                    if(saveFileDialog1.ShowDialog()==DialogResult.OK)
                        currentLibraryName=saveFileDialog1.FileName;						
                    else
                        return;
                    if(File.Exists(currentLibraryName)==true)
                    {
                        // Yes overwrites and ties the library to that path; No loops back to the
                        // save dialog; Cancel ends without writing.
                        DialogResult tempResult=MessageBox.Show("This library exist,do you want to  overwrite it?","Library" ,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
                        if(tempResult==System.Windows.Forms.DialogResult.Yes)
                        {
                            myLibrary.SaveToFile(currentLibraryName);
                            DrawListView(myLibrary.Encoding);  
                            isNewOne=false;
                            this.isOldLibrary=true;
                        }
                        if(tempResult==System.Windows.Forms.DialogResult.No) isNewOne=true;
                        if(tempResult==System.Windows.Forms.DialogResult.Cancel) return;		
                    }
                    else
                    {
                        myLibrary.SaveToFile(currentLibraryName);
                        DrawListView(myLibrary.Encoding);  
                        isNewOne=false;
                        this.isOldLibrary=true;
                    }
                }       
            }			

            // Status is refreshed only on paths that reach here; early returns leave the status
            // bar as it was.
            DisplayStatus();
        }

        /// <summary>
        /// The canvas raises this when it switches itself back to select mode, so the tool panel
        /// highlight follows it.
        /// </summary>
        private void myCAD1_DrawTypeToSelecting(object sender)
        {
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnSelecting.BackColor=System.Drawing.Color.Gray;
            lastButton=btnSelecting;
        }

        /// <summary>
        /// Every tool button handler follows this pattern: set the canvas DrawType, un-highlight
        /// lastButton, highlight this button and remember it.
        /// </summary>
        private void btnSelecting_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.Select;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnSelecting.BackColor=System.Drawing.Color.Gray;
            lastButton=btnSelecting;
        }

        private void btnLine_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.Line;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnLine.BackColor=System.Drawing.Color.Gray;
            lastButton=btnLine;
        }

        private void btnPolyLine_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.Polyline;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnPolyLine.BackColor=System.Drawing.Color.Gray;
            lastButton=btnPolyLine;
        }

        private void btnPolygon_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.Polygon;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnPolygon.BackColor=System.Drawing.Color.Gray;
            lastButton=btnPolygon;
        }

        private void btnRuleLine_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.RuleLine;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnRuleLine.BackColor=System.Drawing.Color.Gray;
            lastButton=btnRuleLine;
        }

        private void btnRectangle_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.Rectangle;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnRectangle.BackColor=System.Drawing.Color.Gray;
            lastButton=btnRectangle;
        }

        private void btnEllipse_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.Ellipse;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnEllipse.BackColor=System.Drawing.Color.Gray;
            lastButton=btnEllipse;
        }

        private void btnImage_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.Image;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnImage.BackColor=System.Drawing.Color.Gray;
            lastButton=btnImage;
        }
        private void btnRotateSelecting_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.RotateSelect;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnRotateSelecting.BackColor=System.Drawing.Color.Gray;
            lastButton=btnRotateSelecting;
        }

        private void btnElliArc_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.ElliArc;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnElliArc.BackColor=System.Drawing.Color.Gray;
            lastButton=btnElliArc;
        }

        private void btnPolyBezier_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.PolyBezier;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnPolyBezier.BackColor=System.Drawing.Color.Gray;
            lastButton=btnPolyBezier;
        }

        private void btnText_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.Text;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnText.BackColor=System.Drawing.Color.Gray;
            lastButton=btnText;
        }


        private void btnAddPoint_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.AddPoint;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnAddPoint.BackColor=System.Drawing.Color.Gray;
            lastButton=btnAddPoint;
        }

        private void btnRemovePoint_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.RemovePoint;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnRemovePoint.BackColor=System.Drawing.Color.Gray;
            lastButton=btnRemovePoint;
        }

        /// <summary>
        /// Raised when a shape is finished on the canvas; image shapes ask for a bitmap file first,
        /// then the property page shows the new shape's values.
        /// </summary>
        private void myCAD1_ShapeAdded(object sender, ShapeAddedEventArgs e)
        {
            if(e.WorkingShape is MyImage)
            {
                openFileDialog1.InitialDirectory=Application.StartupPath;
                openFileDialog1.Filter="BMP(*.bmp)|*.bmp|JPEG(*.jpg;*.jpe;*.jpeg)|*.jpg;*.jpe;*.jpeg|All files(*.*)|*.*";
                if(openFileDialog1.ShowDialog()==DialogResult.OK)
                {
                    // If the user cancels the file dialog the image shape keeps whatever Bitmap it
                    // already had.
                    Bitmap tempBitmap=new Bitmap(this.openFileDialog1.FileName);
                    (e.WorkingShape as MyImage).Bitmap=tempBitmap;
                }
            }
            //----Set the info for the property page----
              
            btnPenColor.BackColor=e.WorkingShape.Pen.Color;
            // Assigning Value or SelectedIndex raises the control's change event when the value
            // differs, which writes the same setting back to the selected shape or canvas pen
            // through the handlers below.
            numericPenWidth.Value=Convert.ToDecimal(e.WorkingShape.Pen.Width);
            // The combo items are listed in DashStyle enum order (Solid = 0 ... Custom = 5), so
            // the enum value is used directly as the index.
            comboPenDash.SelectedIndex=Convert.ToInt32(e.WorkingShape.Pen.DashStyle);
            checkBrushShow.Checked=e.WorkingShape.BrushShow;																								   
            // Only a solid brush has a single colour to show; for other brushes the button keeps
            // its previous colour.
            if(e.WorkingShape.Brush is System.Drawing.SolidBrush)
                btnBrushColor.BackColor=(e.WorkingShape.Brush as System.Drawing.SolidBrush).Color;
            // Angles are kept in radians and shown in degrees rounded to 2 places, e.g. 0.7854 rad
            // shows as 45.
            textAngle.Text=(Math.Round(e.WorkingShape.Angle*180/Math.PI,2).ToString());
            textCaption.Text=e.WorkingShape.Caption;
            textInfo.Text=e.WorkingShape.Info;
            textTag.Text=e.WorkingShape.Tag.ToString();
            checkCaptionShow.Checked=e.WorkingShape.CaptionShow;
            checkFlipHorizontal.Checked=e.WorkingShape.IsFlipHorizontal;
            checkFlipVertical.Checked=e.WorkingShape.IsFlipVertical;
            checkVisible.Checked=e.WorkingShape.Visible;
            checkLock.Checked=e.WorkingShape.Lock;
        }
        //----listLibrary_SelectedIndexChanged----

        private void listLibrary_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Loads the picked library shape onto a cleared canvas; MultiSelect is off, so the
            // loop runs once, or not at all when the selection is cleared.
            MyShape[] shapesArray=new MyShape[0];
            PointF[] thePoints=new PointF[0];
            int width=0;
            int height=0; 			
			
            foreach(ListViewItem tempItem in listLibrary.SelectedItems)
            {
                // Marks the canvas as an existing library shape so the next Save replaces it under
                // this name without prompting.
                isOldShape=true;
                myCAD1.DeleteAllShapes();
                // Fills shapesArray, myUserData and the stored width and height by ref; the shapes
                // come back with coordinates relative to their own bounding box.
                myLibrary.GetCombineShape(tempItem.Text,ref thePoints,ref shapesArray,ref myUserData, ref width,ref height,false, myLibrary.Encoding);
                //Zoom() must proceed before AdjustCanvas()
                myCAD1.Zoom=1;
                // The canvas grows to fit a larger shape but is never shrunk here.
                if(myCAD1.Width<width) myCAD1.Width=width;
                if(myCAD1.Height<height) myCAD1.Height=height;
                // Offsets that centre the shape, e.g. canvas 400x400 and shape 100x60 give a start
                // of (150, 170).
                int startXpos=(myCAD1.Width-width)/2;
                int startYpos=(myCAD1.Height-height)/2;

                AdjustCanvas();
				
                currentShapeName=tempItem.Text;
                //Center the shapes on the canvas and add them
                for(int k=0;k<shapesArray.Length;k++)
                {
                    // Every control point and the caption anchor are moved by the same offset so
                    // the shape keeps its layout.
                    for(int i=0;i<shapesArray[k].GetPointsCount();i++)
                    {
                        shapesArray[k].ThePoints[i].X=startXpos+shapesArray[k].ThePoints[i].X;
                        shapesArray[k].ThePoints[i].Y=startYpos+shapesArray[k].ThePoints[i].Y;
                    }
                    shapesArray[k].TextOutPoint.X=startXpos+shapesArray[k].TextOutPoint.X;
                    shapesArray[k].TextOutPoint.Y=startYpos+shapesArray[k].TextOutPoint.Y;
                    // ToString gives the shape's type name, which the canvas uses to create and
                    // add a shape of that kind from the loaded one.
                    myCAD1.CreateAddShapeByName(shapesArray[k].ToString(),shapesArray[k]);	
                }
                //Redim
                shapesArray=(MyShape[])Redim(shapesArray,0);
				
                DisplayStatus();
                // Redraws the canvas with the newly added shapes.
                myCAD1.Refresh();
            }
        }
        //----menuIcon_Click----
        private void menuIcon_Click(object sender, System.EventArgs e)
        {
            // Context-menu choice between large icons and a plain list; both use the same
            // thumbnail image list.
            listLibrary.View=View.LargeIcon;
        }
        //----menuList_Click----
        private void menuList_Click(object sender, System.EventArgs e)
        {
            listLibrary.View=View.List;
        }


        /// <summary>
        /// Renames the selected shape after an OK with a non-blank name, saves the library to
        /// currentLibraryName and reloads it, which also clears the canvas and rebuilds the list.
        /// </summary>
        private void menuRename_Click(object sender, System.EventArgs e)
        {
            foreach(ListViewItem tempItem in listLibrary.SelectedItems)
            {
                RenameForm renameForm=new RenameForm();
                renameForm.textOldName.Text=tempItem.Text;
                renameForm.textNewName.Text=tempItem.Text;
                renameForm.ShowDialog();
                if(renameForm.DialogResult==DialogResult.OK)
                {
                    // A name of only spaces is rejected silently; the name itself is passed on
                    // untrimmed.
                    if(renameForm.textNewName.Text.Trim().Length>0)
                    {
                        if(myLibrary.RenameCombineShapeName(tempItem.Text,renameForm.textNewName.Text,myLibrary.Encoding)==true)
                        {
                            myLibrary.SaveToFile(currentLibraryName);
                            // LoadFile reads openFileDialog1.FileName, so it is pointed at the
                            // library just saved before the reload.
                            openFileDialog1.FileName=currentLibraryName;
                            LoadFile();
                            MessageBox.Show("Rename ok!","Library",MessageBoxButtons.OK,MessageBoxIcon.Information);
                        }
                    }
                }
                renameForm.Dispose();
            }	
        }

        /// <summary>
        /// Removes the selected shape with no confirmation, writes the library to
        /// currentLibraryName (the NoNameLibrary path if it was never saved) and reloads it.
        /// </summary>
        private void menuDelete_Click(object sender, System.EventArgs e)
        {
            foreach(ListViewItem tempItem in listLibrary.SelectedItems)
            {
                myLibrary.DeleteShape(tempItem.Text, myLibrary.Encoding);
                myLibrary.SaveToFile(currentLibraryName);
                openFileDialog1.FileName=currentLibraryName;
                LoadFile();
            }
        }

        /// <summary>
        /// The user-data form gets this form so it can work on the public myLibrary and myUserData.
        /// </summary>
        private void menuUserDataManager_Click(object sender, System.EventArgs e)
        {
            UserDataForm userDataForm=new UserDataForm();
            userDataForm.mainForm=this;
            userDataForm.ShowDialog();
        }

        private void btnLinkPoint_Click(object sender, System.EventArgs e)
        {
            myCAD1.DrawType=MyDrawType.LinkPoint;
            lastButton.BackColor=System.Drawing.Color.Transparent;
            btnLinkPoint.BackColor=System.Drawing.Color.Gray;
            lastButton=btnLinkPoint;
        }

        /// <summary>
        /// Keeps the canvas centred, or pinned to the corner, as the window size changes.
        /// </summary>
        private void MainForm_Resize(object sender, System.EventArgs e)
        {
            AdjustCanvas();
        }

        //----Edit toolbar----
        private void menuEditCopy_Click(object sender, System.EventArgs e)
        {
            myCAD1.Copy();
        }

        private void menuEditCut_Click(object sender, System.EventArgs e)
        {
            myCAD1.Cut();
        }

        private void menuEditPaste_Click(object sender, System.EventArgs e)
        {
            myCAD1.Paste();
        }

        private void menuEditDelete_Click(object sender, System.EventArgs e)
        {
            myCAD1.Delete();
        }

        private void menuEditGroup_Click(object sender, System.EventArgs e)
        {
            myCAD1.GroupWorkingShapes();
        }

        private void menuEditUngroup_Click(object sender, System.EventArgs e)
        {
            // Ungroup needs exactly one selected shape; zero or several show a message instead.
            if(myCAD1.GetSelectedShapesCount()==1) 
                myCAD1.UngroupShape(myCAD1.GetSelectedShape(),true);
            else MessageBox.Show("No shape selected or more shapes selected.");
        }

        private void menuEditSendToBack_Click(object sender, System.EventArgs e)
        {
            myCAD1.SendToBack(myCAD1.GetSelectedShape(),true);
        }

        private void menuEditSendToBackByStep_Click(object sender, System.EventArgs e)
        {
            myCAD1.SendToBackByStep(myCAD1.GetSelectedShape(),true);
        }

        private void menuEditBringToFront_Click(object sender, System.EventArgs e)
        {
            myCAD1.BringToFront(myCAD1.GetSelectedShape(),true);
        }

        private void menuEditBringToFrontByStep_Click(object sender, System.EventArgs e)
        {
            myCAD1.BringToFrontByStep(myCAD1.GetSelectedShape(),true);
        }

        /// <summary>
        /// Locks every selected shape, skipping null entries in the array the canvas returns.
        /// </summary>
        private void menuEditLock_Click(object sender, System.EventArgs e)
        {
            for(long i=0;i<myCAD1.GetSelectedShapes().Length;i++)
                if(myCAD1.GetSelectedShapes()[i]!=null)
                    myCAD1.LockUnlockforShapes(myCAD1.GetSelectedShapes()[i],true);
        }

        private void menuEditUnlock_Click(object sender, System.EventArgs e)
        {
            for(long i=0;i<myCAD1.GetSelectedShapes().Length;i++)
                if(myCAD1.GetSelectedShapes()[i]!=null)
                    myCAD1.LockUnlockforShapes(myCAD1.GetSelectedShapes()[i],false);
        }

        private void menuEditFlipHorizontal_Click(object sender, System.EventArgs e)
        {
            myCAD1.FlipHorizontal(myCAD1.GetSelectedShape());
        }

        private void menuEditFlipVertical_Click(object sender, System.EventArgs e)
        {
            myCAD1.FlipVertical(myCAD1.GetSelectedShape());
        }

        private void menuAlignLeft_Click(object sender, System.EventArgs e)
        {
            myCAD1.AlignLeft();
        }

        private void menuAlignRight_Click(object sender, System.EventArgs e)
        {
            myCAD1.AlignRight();
        }

        private void menuAlignTop_Click(object sender, System.EventArgs e)
        {
            myCAD1.AlignTop();
        }

        private void menuAlignBottom_Click(object sender, System.EventArgs e)
        {
            myCAD1.AlignBottom();
        }

        private void menuAlignHorizontalCenter_Click(object sender, System.EventArgs e)
        {
            myCAD1.AlignHorizontalCenter();
        }

        private void menuAlignVerticalCenter_Click(object sender, System.EventArgs e)
        {
            myCAD1.AlignVerticalCenter();
        }
        //----Options----
        private void menuOptionsToggleGrid_Click(object sender, System.EventArgs e)
        {
            // Each option handler changes the canvas setting and then copies it to both the menu
            // check and the toolbar button, so menu and toolbar cannot disagree.
            myCAD1.GridShow=!myCAD1.GridShow;
            menuOptionsToggleGrid.Checked=myCAD1.GridShow;
            tbbOptionsToggleGrid.Pushed=myCAD1.GridShow;
        }

        private void menuOptionsLineGrid_Click(object sender, System.EventArgs e)
        {
            // Line and pixel grids are exclusive: choosing one unchecks and un-pushes the other.
            myCAD1.GridType=MyGridType.Line;
            menuOptionsLineGrid.Checked=(myCAD1.GridType==MyGridType.Line);
            menuOptionsPixelGrid.Checked=!menuOptionsLineGrid.Checked;
            tbbOptionsLineGrid.Pushed=menuOptionsLineGrid.Checked;
            tbbOptionsPixelGrid.Pushed=menuOptionsPixelGrid.Checked;
        }

        private void menuOptionsPixelGrid_Click(object sender, System.EventArgs e)
        {
            myCAD1.GridType=MyGridType.Pixel;
            menuOptionsPixelGrid.Checked=myCAD1.GridType==MyGridType.Pixel;
            menuOptionsLineGrid.Checked=!menuOptionsPixelGrid.Checked;
            tbbOptionsLineGrid.Pushed=menuOptionsLineGrid.Checked;
            tbbOptionsPixelGrid.Pushed=menuOptionsPixelGrid.Checked;
        }

        private void menuOptionsSnapGrid_Click(object sender, System.EventArgs e)
        {
            myCAD1.Snap=!myCAD1.Snap;
            menuOptionsSnapGrid.Checked=myCAD1.Snap;
            tbbOptionsSnapGrid.Pushed=menuOptionsSnapGrid.Checked;
        }

        private void menuOptionsSnapShape_Click(object sender, System.EventArgs e)
        {
            myCAD1.SnapShape=!myCAD1.SnapShape;
            menuOptionsSnapShape.Checked=myCAD1.SnapShape;
            tbbOptionsSnapShape.Pushed=menuOptionsSnapShape.Checked;
        }
        //----End----

        //---Zoom in----
        private void menuZoomin_Click(object sender, System.EventArgs e)
        {
            // Doubles the zoom (1, 2, 4 ...) only while the canvas is under 5000 pixels wide, then
            // re-centres it.
            if(myCAD1.Width<5000)
            {
                myCAD1.Zoom=myCAD1.Zoom*2;
                AdjustCanvas();
            }
        }
        //---Zoom out---
        private void menuZoomout_Click(object sender, System.EventArgs e)
        {
            // Halves the zoom while the result stays above 0.01; from 1 the smallest reachable
            // value is 1/64 = 0.015625.
            if((myCAD1.Zoom/2)>0.01)
            {
                myCAD1.Zoom=myCAD1.Zoom/2;
                AdjustCanvas();
            }
        }
        //----End----

        private void menuWindowProperty_Click(object sender, System.EventArgs e)
        {
            // Brings the property page to the front; it does not change what it shows.
            tabControl1.SelectedTab=this.pageProperty;
        }

        /// <summary>
        /// With nothing selected, a canvas click shows the canvas pen and brush defaults, which
        /// apply to shapes drawn next.
        /// </summary>
        private void myCAD1_Click(object sender, System.EventArgs e)
        {
            if(myCAD1.GetSelectedShape()==null)
            {
                btnPenColor.BackColor=myCAD1.Pen.Color;
                numericPenWidth.Value=Convert.ToDecimal(myCAD1.Pen.Width);
                comboPenDash.SelectedIndex=Convert.ToInt32(myCAD1.Pen.DashStyle);
                checkBrushShow.Checked=myCAD1.BrushShow;
                if(myCAD1.Brush is System.Drawing.SolidBrush)
                    btnBrushColor.BackColor=(myCAD1.Brush as System.Drawing.SolidBrush).Color;
            }
        }

        /// <summary>
        /// Same fill as in myCAD1_ShapeAdded, for the newly selected shape; a null selection leaves
        /// the page unchanged.
        /// </summary>
        private void myCAD1_ShapeSelected(object sender, ShapeSelectedEventArgs e)
        {
            //----Set the info for the property page----
            if(e.SelectedShape!=null)
            {
                btnPenColor.BackColor=e.SelectedShape.Pen.Color;
                numericPenWidth.Value=Convert.ToDecimal(e.SelectedShape.Pen.Width);
                comboPenDash.SelectedIndex=Convert.ToInt32(e.SelectedShape.Pen.DashStyle);
                checkBrushShow.Checked=e.SelectedShape.BrushShow;																								   
                if(e.SelectedShape.Brush is System.Drawing.SolidBrush) 
                    btnBrushColor.BackColor=(e.SelectedShape.Brush as System.Drawing.SolidBrush).Color;
                textAngle.Text=(Math.Round(e.SelectedShape.Angle*180/Math.PI,2).ToString());
                textCaption.Text=e.SelectedShape.Caption;
                textInfo.Text=e.SelectedShape.Info;
                textTag.Text=e.SelectedShape.Tag.ToString();
                checkCaptionShow.Checked=e.SelectedShape.CaptionShow;
                checkFlipHorizontal.Checked=e.SelectedShape.IsFlipHorizontal;
                checkFlipVertical.Checked=e.SelectedShape.IsFlipVertical;
                checkVisible.Checked=e.SelectedShape.Visible;
                checkLock.Checked=e.SelectedShape.Lock;
            }
        }

        /// <summary>
        /// Each pen and brush handler edits the selected shape if there is one, otherwise the
        /// canvas defaults for new shapes, then redraws.
        /// </summary>
        private void btnPenColor_Click(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
            {
                // The dialog opens on the current colour, so OK without changes keeps it.
                this.colorDialog1.Color=myCAD1.GetSelectedShape().Pen.Color;
                if(colorDialog1.ShowDialog()==DialogResult.OK)
                    myCAD1.GetSelectedShape().Pen.Color=colorDialog1.Color;
            }
            else
            {
                this.colorDialog1.Color=myCAD1.Pen.Color;
                if(colorDialog1.ShowDialog()==DialogResult.OK)
                    myCAD1.Pen.Color=colorDialog1.Color;

            }
            myCAD1.Refresh();
        }

        private void numericPenWidth_ValueChanged(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
                myCAD1.GetSelectedShape().Pen.Width=Convert.ToInt32(numericPenWidth.Value);
            else
                myCAD1.Pen.Width=Convert.ToInt32(numericPenWidth.Value);
            myCAD1.Refresh();
        }

        private void comboPenDash_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
                myCAD1.GetSelectedShape().Pen.DashStyle=(System.Drawing.Drawing2D.DashStyle)comboPenDash.SelectedIndex;
            else
                myCAD1.Pen.DashStyle=(System.Drawing.Drawing2D.DashStyle)comboPenDash.SelectedIndex;
            myCAD1.Refresh();
        }

        private void checkBrushShow_Click(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
                myCAD1.GetSelectedShape().BrushShow=checkBrushShow.Checked;
            else
                myCAD1.BrushShow=checkBrushShow.Checked;
        }

        private void btnBrushColor_Click(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
            {
                // The dialog is seeded only when the brush is solid; otherwise it opens on the
                // last colour it held.
                if (myCAD1.GetSelectedShape().Brush is System.Drawing.SolidBrush)
                    colorDialog1.Color=(myCAD1.GetSelectedShape().Brush as System.Drawing.SolidBrush).Color;
                if(colorDialog1.ShowDialog()==DialogResult.OK)
                    (myCAD1.GetSelectedShape().Brush as System.Drawing.SolidBrush).Color=colorDialog1.Color;
            }
            else
            {

                if (myCAD1.Brush is System.Drawing.SolidBrush)
                    colorDialog1.Color=(myCAD1.Brush as System.Drawing.SolidBrush).Color;
                if(colorDialog1.ShowDialog()==DialogResult.OK)
                    (myCAD1.Brush as System.Drawing.SolidBrush).Color=colorDialog1.Color;
            }
            myCAD1.Refresh();
        }

        /// <summary>
        /// The font dialog starts on the selected shape's font, or the canvas font when nothing is
        /// selected; OK applies the choice to the same target.
        /// </summary>
        private void btnFont_Click(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
            {
                fontDialog1.Font=myCAD1.GetSelectedShape().Font;
                if(fontDialog1.ShowDialog()==DialogResult.OK)
                    myCAD1.GetSelectedShape().Font=fontDialog1.Font;
            }
            else
            {
                fontDialog1.Font=myCAD1.Font;
                if(fontDialog1.ShowDialog()==DialogResult.OK)
                    myCAD1.Font=fontDialog1.Font;
            }
        }

        /// <summary>
        /// Enter applies the typed angle to the selected shape, converting degrees to radians, e.g.
        /// 90 becomes about 1.5708.
        /// </summary>
        private void textAngle_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(myCAD1.GetSelectedShape()!=null)
            {
                if(e.KeyCode==Keys.Enter) 
                    myCAD1.GetSelectedShape().Angle=(float)((Convert.ToSingle(textAngle.Text)*Math.PI)/180);
            }
        }

        /// <summary>
        /// Caption, info and tag are applied only on Enter and only to a selected shape; there is
        /// no canvas default for them.
        /// </summary>
        private void textCaption_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(myCAD1.GetSelectedShape()!=null)
                if(e.KeyCode==Keys.Enter) 
                    myCAD1.GetSelectedShape().Caption=textCaption.Text;
        }

        private void textInfo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(myCAD1.GetSelectedShape()!=null)
                if(e.KeyCode==Keys.Enter) 
                    myCAD1.GetSelectedShape().Info=textInfo.Text;	
        }

        private void textTag_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(myCAD1.GetSelectedShape()!=null)
                if(e.KeyCode==Keys.Enter)
                    myCAD1.GetSelectedShape().Tag=Convert.ToInt32(textTag.Text);	
        }

        /// <summary>
        /// Each check box here sets its flag on the selected shape only; with nothing selected the
        /// click changes the box but nothing else.
        /// </summary>
        private void checkCaptionShow_Click(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
                myCAD1.GetSelectedShape().CaptionShow=this.checkCaptionShow.Checked;
        }

        private void checkFlipHorizontal_Click(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
                myCAD1.GetSelectedShape().IsFlipHorizontal=this.checkFlipHorizontal.Checked;
        }

        private void checkFlipVertical_Click(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
                myCAD1.GetSelectedShape().IsFlipVertical=this.checkFlipVertical.Checked;
        }

        private void checkVisible_Click(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
                myCAD1.GetSelectedShape().Visible=this.checkVisible.Checked;
        }

        private void checkLock_Click(object sender, System.EventArgs e)
        {
            if (myCAD1.GetSelectedShape()!=null)
                myCAD1.GetSelectedShape().Lock=checkLock.Checked;
        }

        private void menuHelpAbout_Click(object sender, System.EventArgs e)
        {
            // Shown modally and disposed once it closes.
            AboutForm aboutForm=new AboutForm();
            aboutForm.ShowDialog();
            aboutForm.Dispose();
            
        }

        private void listLibrary_Resize(object sender, System.EventArgs e)
        {
        }

    }
}
