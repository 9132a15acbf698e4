/*
 * Editor that views mainForm.myUserData by position: DrawUserData rebuilds every row from the
 * store, so after each redraw row i shows item i. Selecting a row copies that item into the two
 * text boxes. Add, Change and Delete each call the store first and then redraw the whole list, so
 * the list never holds data of its own. mainForm must be set before the form is shown, because
 * Load already reads through it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// Edit > UserData manager. Lists the name and value pairs of mainForm.myUserData and adds,
    /// changes and deletes them in place.
    /// </summary>
    public class UserDataForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView listUserData;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colValue;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textValue;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnClose;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set by the caller before ShowDialog. myUserData is read through it each time, since
        /// MainForm replaces that object when a library shape is loaded.
        /// </summary>
        public MainForm mainForm;

        public UserDataForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listUserData = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colValue = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textValue = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listUserData
            // 
            this.listUserData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.colName,
                this.colValue});
            this.listUserData.FullRowSelect = true;
            this.listUserData.GridLines = true;
            this.listUserData.HideSelection = false;
            this.listUserData.Location = new System.Drawing.Point(8, 8);
            this.listUserData.MultiSelect = false;
            this.listUserData.Name = "listUserData";
            this.listUserData.Size = new System.Drawing.Size(376, 184);
            this.listUserData.TabIndex = 0;
            this.listUserData.View = System.Windows.Forms.View.Details;
            this.listUserData.SelectedIndexChanged += new System.EventHandler(this.listUserData_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 150;
            // 
            // colValue
            // 
            this.colValue.Text = "Value";
            this.colValue.Width = 200;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 204);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(56, 200);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(328, 21);
            this.textName.TabIndex = 2;
            this.textName.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 236);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Value";
            // 
            // textValue
            // 
            this.textValue.Location = new System.Drawing.Point(56, 232);
            this.textValue.Name = "textValue";
            this.textValue.Size = new System.Drawing.Size(328, 21);
            this.textValue.TabIndex = 4;
            this.textValue.Text = "";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(8, 268);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 24);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnChange
            // 
            this.btnChange.Location = new System.Drawing.Point(89, 268);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(75, 24);
            this.btnChange.TabIndex = 6;
            this.btnChange.Text = "Change";
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(170, 268);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 24);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(309, 268);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 24);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // UserDataForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(392, 300);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.textValue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listUserData);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UserData manager";
            this.Load += new System.EventHandler(this.UserDataForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        //----DrawUserData----
        private void DrawUserData()
        {
            // Row i of the list is item i of myUserData.
            listUserData.Items.Clear();
            // The item count is read again on every pass; an empty store leaves the list empty.
            for(int i=0;i<mainForm.myUserData.GetItemsCount();i++)
            {
                ListViewItem tempItem=new ListViewItem(mainForm.myUserData.GetItemName(i));
                tempItem.SubItems.Add(mainForm.myUserData.GetItemValue(i));
                listUserData.Items.Add(tempItem);
            }
        }

        //----UserDataForm_Load----
        private void UserDataForm_Load(object sender, System.EventArgs e)
        {
            DrawUserData();
        }

        //----listUserData_SelectedIndexChanged----
        private void listUserData_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndexChanged also fires when a selection is lost, for example when
            // Items.Clear in DrawUserData drops it. In that case the text boxes keep whatever text
            // they hold.
            if(listUserData.SelectedItems.Count==0) return;
            // The row index is used as the store index, which holds because DrawUserData builds
            // the rows in store order.
            int index=listUserData.SelectedItems[0].Index;
            textName.Text=mainForm.myUserData.GetItemName(index);
            textValue.Text=mainForm.myUserData.GetItemValue(index);
        }

        //----btnAdd_Click----
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Name and value are passed exactly as typed, including empty or repeated names. The
            // redraw then shows whatever the store now contains.
            mainForm.myUserData.AddItem(textName.Text,textValue.Text);
            DrawUserData();
        }

        //----btnChange_Click----
        private void btnChange_Click(object sender, System.EventArgs e)
        {
            if(listUserData.SelectedItems.Count==0) return;
            int index=listUserData.SelectedItems[0].Index;
            // After the redraw the selection is gone, so pressing Change a second time does
            // nothing until a row is picked again.
            mainForm.myUserData.ChangeItem(index,textName.Text,textValue.Text);
            DrawUserData();
        }

        //----btnDelete_Click----
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if(listUserData.SelectedItems.Count==0) return;
            int index=listUserData.SelectedItems[0].Index;
            // Items after this index move down one place in the store, and the redraw renumbers
            // the rows to match.
            mainForm.myUserData.DeleteItem(index);
            DrawUserData();
        }

        //----btnClose_Click----
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Esc reaches this handler too through CancelButton. Edits are already in myUserData,
            // so closing neither saves nor undoes anything.
            this.Close();
        }
    }
}
