namespace Ultipicture
{
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class Window_Main
    {
        
        private IContainer components = null;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem Context_Tools;
        private ToolStripMenuItem Context_Quit;
        private ToolStripMenuItem Context_Interpol;
        private ToolStripMenuItem Context_Fit;
        private ToolStripMenuItem Context_Open;
        private ToolStripMenuItem Context_Interpol_0;
        private ToolStripMenuItem Context_Interpol_1;
        private ToolStripMenuItem Context_Interpol_2;
        private ToolStripMenuItem Context_Interpol_3;
        private ToolStripMenuItem Context_Interpol_4;
        private ToolStripMenuItem Context_About;
        private ToolStripMenuItem Context_Transform;
        private ToolStripMenuItem Context_Transform_0;
        private ToolStripMenuItem Context_Transform_1;
        private ToolStripMenuItem Context_Transform_2;
        private ToolStripMenuItem Context_Transform_3;
        private FileSystemWatcher fileSystemWatcher1;
        private ToolStripMenuItem Context_Options;
        private BackgroundWorker OpenLePicThread;
        private ToolStripSeparator Context_Sep0;
        private ToolStripSeparator Context_Sep1;
        private ToolStripMenuItem Context_Del;
        private ToolStripMenuItem Context_Close;
        private BackgroundWorker SaveRotateThread;

        #region Nettoyage des ressources

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Window_Main));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Context_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Fit = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Interpol = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Interpol_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Interpol_1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Interpol_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Interpol_3 = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Interpol_4 = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Sep0 = new System.Windows.Forms.ToolStripSeparator();
            this.Context_Transform = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Transform_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Transform_1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Transform_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Transform_3 = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Tools = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Del = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.Context_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_About = new System.Windows.Forms.ToolStripMenuItem();
            this.Context_Quit = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.OpenLePicThread = new System.ComponentModel.BackgroundWorker();
            this.SaveRotateThread = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Context_Open,
            this.Context_Fit,
            this.Context_Interpol,
            this.Context_Close,
            this.Context_Sep0,
            this.Context_Transform,
            this.Context_Tools,
            this.Context_Del,
            this.Context_Sep1,
            this.Context_Options,
            this.Context_About,
            this.Context_Quit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 236);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // Context_Open
            // 
            this.Context_Open.Name = "Context_Open";
            this.Context_Open.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.Context_Open.Size = new System.Drawing.Size(180, 22);
            this.Context_Open.Text = "Context_Open";
            this.Context_Open.Click += new System.EventHandler(this.Context_Open_Click);
            // 
            // Context_Fit
            // 
            this.Context_Fit.Checked = true;
            this.Context_Fit.CheckOnClick = true;
            this.Context_Fit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Context_Fit.Name = "Context_Fit";
            this.Context_Fit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.Context_Fit.Size = new System.Drawing.Size(180, 22);
            this.Context_Fit.Text = "Context_Fit";
            this.Context_Fit.Click += new System.EventHandler(this.Context_Fit_Click);
            // 
            // Context_Interpol
            // 
            this.Context_Interpol.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Context_Interpol_0,
            this.Context_Interpol_1,
            this.Context_Interpol_2,
            this.Context_Interpol_3,
            this.Context_Interpol_4});
            this.Context_Interpol.Image = ((System.Drawing.Image)(resources.GetObject("Context_Interpol.Image")));
            this.Context_Interpol.Name = "Context_Interpol";
            this.Context_Interpol.Size = new System.Drawing.Size(180, 22);
            this.Context_Interpol.Text = "Context_Interpol";
            this.Context_Interpol.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.Context_Interpol_DropDownItemClicked);
            // 
            // Context_Interpol_0
            // 
            this.Context_Interpol_0.Name = "Context_Interpol_0";
            this.Context_Interpol_0.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Context_Interpol_0.Size = new System.Drawing.Size(183, 22);
            this.Context_Interpol_0.Tag = "0";
            this.Context_Interpol_0.Text = "Context_Interpol_0";
            // 
            // Context_Interpol_1
            // 
            this.Context_Interpol_1.Name = "Context_Interpol_1";
            this.Context_Interpol_1.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.Context_Interpol_1.Size = new System.Drawing.Size(183, 22);
            this.Context_Interpol_1.Tag = "1";
            this.Context_Interpol_1.Text = "Context_Interpol_1";
            // 
            // Context_Interpol_2
            // 
            this.Context_Interpol_2.Name = "Context_Interpol_2";
            this.Context_Interpol_2.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.Context_Interpol_2.Size = new System.Drawing.Size(183, 22);
            this.Context_Interpol_2.Tag = "2";
            this.Context_Interpol_2.Text = "Context_Interpol_2";
            // 
            // Context_Interpol_3
            // 
            this.Context_Interpol_3.Name = "Context_Interpol_3";
            this.Context_Interpol_3.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.Context_Interpol_3.Size = new System.Drawing.Size(183, 22);
            this.Context_Interpol_3.Tag = "3";
            this.Context_Interpol_3.Text = "Context_Interpol_3";
            // 
            // Context_Interpol_4
            // 
            this.Context_Interpol_4.Name = "Context_Interpol_4";
            this.Context_Interpol_4.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.Context_Interpol_4.Size = new System.Drawing.Size(183, 22);
            this.Context_Interpol_4.Tag = "4";
            this.Context_Interpol_4.Text = "Context_Interpol_4";
            // 
            // Context_Close
            // 
            this.Context_Close.Name = "Context_Close";
            this.Context_Close.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.Context_Close.Size = new System.Drawing.Size(180, 22);
            this.Context_Close.Text = "Context_Close";
            this.Context_Close.Visible = false;
            this.Context_Close.Click += new System.EventHandler(this.Context_Close_Click);
            // 
            // Context_Sep0
            // 
            this.Context_Sep0.Name = "Context_Sep0";
            this.Context_Sep0.Size = new System.Drawing.Size(177, 6);
            this.Context_Sep0.Visible = false;
            // 
            // Context_Transform
            // 
            this.Context_Transform.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Context_Transform_0,
            this.Context_Transform_1,
            this.Context_Transform_2,
            this.Context_Transform_3});
            this.Context_Transform.Name = "Context_Transform";
            this.Context_Transform.Size = new System.Drawing.Size(180, 22);
            this.Context_Transform.Text = "Context_Transform";
            this.Context_Transform.Visible = false;
            this.Context_Transform.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.Context_Transform_DropDownItemClicked);
            // 
            // Context_Transform_0
            // 
            this.Context_Transform_0.Image = ((System.Drawing.Image)(resources.GetObject("Context_Transform_0.Image")));
            this.Context_Transform_0.Name = "Context_Transform_0";
            this.Context_Transform_0.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.Context_Transform_0.Size = new System.Drawing.Size(216, 22);
            this.Context_Transform_0.Tag = "0";
            this.Context_Transform_0.Text = "Context_Transform_0";
            // 
            // Context_Transform_1
            // 
            this.Context_Transform_1.Image = ((System.Drawing.Image)(resources.GetObject("Context_Transform_1.Image")));
            this.Context_Transform_1.Name = "Context_Transform_1";
            this.Context_Transform_1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.Context_Transform_1.Size = new System.Drawing.Size(216, 22);
            this.Context_Transform_1.Tag = "1";
            this.Context_Transform_1.Text = "Context_Transform_1";
            // 
            // Context_Transform_2
            // 
            this.Context_Transform_2.Image = ((System.Drawing.Image)(resources.GetObject("Context_Transform_2.Image")));
            this.Context_Transform_2.Name = "Context_Transform_2";
            this.Context_Transform_2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.Context_Transform_2.Size = new System.Drawing.Size(216, 22);
            this.Context_Transform_2.Tag = "2";
            this.Context_Transform_2.Text = "Context_Transform_2";
            // 
            // Context_Transform_3
            // 
            this.Context_Transform_3.Image = ((System.Drawing.Image)(resources.GetObject("Context_Transform_3.Image")));
            this.Context_Transform_3.Name = "Context_Transform_3";
            this.Context_Transform_3.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.Context_Transform_3.Size = new System.Drawing.Size(216, 22);
            this.Context_Transform_3.Tag = "3";
            this.Context_Transform_3.Text = "Context_Transform_3";
            // 
            // Context_Tools
            // 
            this.Context_Tools.Image = ((System.Drawing.Image)(resources.GetObject("Context_Tools.Image")));
            this.Context_Tools.Name = "Context_Tools";
            this.Context_Tools.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.Context_Tools.Size = new System.Drawing.Size(180, 22);
            this.Context_Tools.Text = "Context_Tools";
            this.Context_Tools.Visible = false;
            this.Context_Tools.Click += new System.EventHandler(this.Context_Tools_Click);
            // 
            // Context_Del
            // 
            this.Context_Del.Name = "Context_Del";
            this.Context_Del.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.Context_Del.Size = new System.Drawing.Size(180, 22);
            this.Context_Del.Text = "Context_Del";
            this.Context_Del.Visible = false;
            this.Context_Del.Click += new System.EventHandler(this.Context_Del_Click);
            // 
            // Context_Sep1
            // 
            this.Context_Sep1.Name = "Context_Sep1";
            this.Context_Sep1.Size = new System.Drawing.Size(177, 6);
            // 
            // Context_Options
            // 
            this.Context_Options.Name = "Context_Options";
            this.Context_Options.Size = new System.Drawing.Size(180, 22);
            this.Context_Options.Text = "Context_Options";
            this.Context_Options.Click += new System.EventHandler(this.Context_Options_Click);
            // 
            // Context_About
            // 
            this.Context_About.Name = "Context_About";
            this.Context_About.Size = new System.Drawing.Size(180, 22);
            this.Context_About.Text = "Context_About";
            this.Context_About.Click += new System.EventHandler(this.Context_About_Click);
            // 
            // Context_Quit
            // 
            this.Context_Quit.Name = "Context_Quit";
            this.Context_Quit.Size = new System.Drawing.Size(180, 22);
            this.Context_Quit.Text = "Context_Quit";
            this.Context_Quit.Click += new System.EventHandler(this.Context_Quit_Click);
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.NotifyFilter = ((System.IO.NotifyFilters)((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName)));
            this.fileSystemWatcher1.SynchronizingObject = this;
            this.fileSystemWatcher1.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Created);
            this.fileSystemWatcher1.Deleted += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Deleted);
            this.fileSystemWatcher1.Renamed += new System.IO.RenamedEventHandler(this.fileSystemWatcher1_Renamed);
			//
			//	OpenLePicThread
			//
			this.OpenLePicThread.WorkerSupportsCancellation = true;
			this.OpenLePicThread.DoWork += new DoWorkEventHandler(this.OpenLePicThread_DoWork);
			this.OpenLePicThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OpenLePicThread_RunWorkerCompleted);
			//
			//	SaveRotateThread
			//
			this.SaveRotateThread.WorkerSupportsCancellation = true;
			this.SaveRotateThread.DoWork += new DoWorkEventHandler(this.SaveRotateThread_DoWork);
			this.SaveRotateThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.SaveRotateThread_RunWorkerCompleted);
			// 
			// Window_Main
			// 
			this.AllowDrop = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(425, 295);
			this.ContextMenuStrip = this.contextMenuStrip1;
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Window_Main";
			this.Text = "Window_Main";
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MainWindow_MouseWheel);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainWindow_DragDrop);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainWindow_Paint);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainWindow_MouseUp);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainWindow_DragEnter);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainWindow_MouseMove);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainWindow_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainWindow_MouseDown);
			this.Load += new System.EventHandler(this.MainWindow_Load);
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion
    }
}
