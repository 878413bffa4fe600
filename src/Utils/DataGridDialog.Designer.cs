namespace Utils
{
    partial class DataGridDialog
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridDialog));
            this.layout = new System.Windows.Forms.TableLayoutPanel();
            this.grid = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbNewItem = new System.Windows.Forms.ToolStripButton();
            this.tbSaveItem = new System.Windows.Forms.ToolStripButton();
            this.tbCancelItem = new System.Windows.Forms.ToolStripButton();
            this.layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // layout
            // 
            this.layout.AutoSize = true;
            this.layout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layout.ColumnCount = 1;
            this.layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layout.Controls.Add(this.grid, 0, 2);
            this.layout.Controls.Add(this.toolStrip1, 0, 1);
            this.layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layout.Location = new System.Drawing.Point(0, 0);
            this.layout.Name = "layout";
            this.layout.RowCount = 3;
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layout.Size = new System.Drawing.Size(1226, 451);
            this.layout.TabIndex = 0;
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(3, 28);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.Size = new System.Drawing.Size(1220, 420);
            this.grid.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbNewItem,
            this.tbSaveItem,
            this.tbCancelItem});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1226, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbNewItem
            // 
            this.tbNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbNewItem.Image = ((System.Drawing.Image)(resources.GetObject("tbNewItem.Image")));
            this.tbNewItem.Name = "tbNewItem";
            this.tbNewItem.RightToLeftAutoMirrorImage = true;
            this.tbNewItem.Size = new System.Drawing.Size(23, 22);
            this.tbNewItem.Text = "Add new";
            this.tbNewItem.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // tbSaveItem
            // 
            this.tbSaveItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbSaveItem.Image = ((System.Drawing.Image)(resources.GetObject("tbSaveItem.Image")));
            this.tbSaveItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSaveItem.Name = "tbSaveItem";
            this.tbSaveItem.Size = new System.Drawing.Size(35, 22);
            this.tbSaveItem.Text = "Save";
            this.tbSaveItem.Visible = false;
            this.tbSaveItem.Click += new System.EventHandler(this.toolStripButton2_Click_1);
            // 
            // tbCancelItem
            // 
            this.tbCancelItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbCancelItem.Image = ((System.Drawing.Image)(resources.GetObject("tbCancelItem.Image")));
            this.tbCancelItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCancelItem.Name = "tbCancelItem";
            this.tbCancelItem.Size = new System.Drawing.Size(47, 22);
            this.tbCancelItem.Text = "Cancel";
            this.tbCancelItem.Visible = false;
            this.tbCancelItem.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // DataGridDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1226, 451);
            this.Controls.Add(this.layout);
            this.Name = "DataGridDialog";
            this.Text = "MappedGridDialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.DataGridDialog_Load);
            this.layout.ResumeLayout(false);
            this.layout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layout;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbNewItem;
        private System.Windows.Forms.ToolStripButton tbSaveItem;
        private System.Windows.Forms.ToolStripButton tbCancelItem;
    }
}
