namespace RenbeRix
{
    partial class Kernel_Email_Converter
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Kernel_Email_Converter));
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonMinimize = new System.Windows.Forms.Button();
            this.buttonMaximize = new System.Windows.Forms.Button();
            this.buttonCross = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.addFileToolStripMenuItemAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAttachment = new System.Windows.Forms.ToolStripMenuItem();
            this.emailAddressesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMainBody = new System.Windows.Forms.Panel();
            this.panelViewMain = new System.Windows.Forms.Panel();
            this.pictureBoxview1 = new System.Windows.Forms.PictureBox();
            this.labelHeadingAa = new System.Windows.Forms.Label();
            this.labelHeadingAb = new System.Windows.Forms.Label();
            this.labelHeadingAc = new System.Windows.Forms.Label();
            this.labelSubHeadingA = new System.Windows.Forms.Label();
            this.labelview1 = new System.Windows.Forms.Label();
            this.labelview2 = new System.Windows.Forms.Label();
            this.labelview3 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelFirstLeft = new System.Windows.Forms.Panel();
            this.panelTreeview = new System.Windows.Forms.Panel();
            this.panelTLeft = new System.Windows.Forms.Panel();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.buttonRemoveAll = new System.Windows.Forms.Button();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.panel1left = new System.Windows.Forms.Panel();
            this.panelFirstRight = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panelSecondLeft = new System.Windows.Forms.Panel();
            this.labelViewedFolder = new System.Windows.Forms.Label();
            this.buttonSettingView = new System.Windows.Forms.Button();
            this.labelCountShow = new System.Windows.Forms.Label();
            this.buttonCustomRange = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonForward = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panelSecondRight = new System.Windows.Forms.Panel();
            this.wB = new System.Windows.Forms.WebBrowser();
            this.panelMainBottom = new System.Windows.Forms.Panel();
            this.panelBottomButton = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2A = new System.Windows.Forms.Label();
            this.label1A = new System.Windows.Forms.Label();
            this.buttonAttachment = new System.Windows.Forms.Button();
            this.buttonEmail = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.contextMenuStripSeparateItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.extractAttachmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extractEmailAddressesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExporttoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsRemove = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsRemove1 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelMain.SuspendLayout();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.panelMainBody.SuspendLayout();
            this.panelViewMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxview1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelFirstLeft.SuspendLayout();
            this.panelTLeft.SuspendLayout();
            this.panelFirstRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panelSecondLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panelSecondRight.SuspendLayout();
            this.panelMainBottom.SuspendLayout();
            this.panelBottomButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStripSeparateItems.SuspendLayout();
            this.cmsRemove.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.Controls.Add(this.panelMainBody);
            this.panelMain.Controls.Add(this.panelMainBottom);
            this.panelMain.Controls.Add(this.menuStrip1);
            this.panelMain.Controls.Add(this.panelHeader);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(1, 1);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1098, 648);
            this.panelMain.TabIndex = 0;
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.panelHeader.Controls.Add(this.label1);
            this.panelHeader.Controls.Add(this.pictureBoxLogo);
            this.panelHeader.Controls.Add(this.buttonMinimize);
            this.panelHeader.Controls.Add(this.buttonMaximize);
            this.panelHeader.Controls.Add(this.buttonCross);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.ForeColor = System.Drawing.Color.White;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(1098, 34);
            this.panelHeader.TabIndex = 0;
            this.panelHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelHeader_Paint);
            this.panelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseDown);
            this.panelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseMove);
            this.panelHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUp);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
            this.pictureBoxLogo.Location = new System.Drawing.Point(8, 5);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLogo.TabIndex = 0;
            this.pictureBoxLogo.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxLogo, "Visit the website");
            this.pictureBoxLogo.Click += new System.EventHandler(this.pictureBoxLogo_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(40, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = CForLaunchUp.m_Universal_Name;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonMinimize
            // 
            this.buttonMinimize.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            this.buttonMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(40, 130, 210);
            this.buttonMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMinimize.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMinimize.Location = new System.Drawing.Point(960, 0);
            this.buttonMinimize.Name = "buttonMinimize";
            this.buttonMinimize.Size = new System.Drawing.Size(46, 34);
            this.buttonMinimize.TabIndex = 2;
            this.buttonMinimize.Text = "–";
            this.toolTip1.SetToolTip(this.buttonMinimize, "Minimize");
            this.buttonMinimize.UseVisualStyleBackColor = false;
            this.buttonMinimize.Click += new System.EventHandler(this.buttonMinimize_Click);
            // 
            // buttonMaximize
            // 
            this.buttonMaximize.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonMaximize.FlatAppearance.BorderSize = 0;
            this.buttonMaximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(40, 130, 210);
            this.buttonMaximize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMaximize.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMaximize.Location = new System.Drawing.Point(1006, 0);
            this.buttonMaximize.Name = "buttonMaximize";
            this.buttonMaximize.Size = new System.Drawing.Size(46, 34);
            this.buttonMaximize.TabIndex = 3;
            this.buttonMaximize.Text = "🗖";
            this.toolTip1.SetToolTip(this.buttonMaximize, "Maximize");
            this.buttonMaximize.UseVisualStyleBackColor = false;
            this.buttonMaximize.Click += new System.EventHandler(this.buttonMaximize_Click);
            // 
            // buttonCross
            // 
            this.buttonCross.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCross.FlatAppearance.BorderSize = 0;
            this.buttonCross.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Red;
            this.buttonCross.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCross.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCross.Location = new System.Drawing.Point(1052, 0);
            this.buttonCross.Name = "buttonCross";
            this.buttonCross.Size = new System.Drawing.Size(46, 34);
            this.buttonCross.TabIndex = 4;
            this.buttonCross.Text = "⨯";
            this.toolTip1.SetToolTip(this.buttonCross, "Close");
            this.buttonCross.UseVisualStyleBackColor = false;
            this.buttonCross.Click += new System.EventHandler(this.buttonCross_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.White;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFileToolStripMenuItemAddFile,
            this.sToolStripMenuItem,
            this.toolStripMenuItemExport,
            this.toolStripMenuItem2,
            this.toolStripMenuItem1,
            this.toolStripMenuItem7});
            this.menuStrip1.Location = new System.Drawing.Point(0, 34);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1098, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // addFileToolStripMenuItemAddFile
            // 
            this.addFileToolStripMenuItemAddFile.Name = "addFileToolStripMenuItemAddFile";
            this.addFileToolStripMenuItemAddFile.Size = new System.Drawing.Size(64, 20);
            this.addFileToolStripMenuItemAddFile.Text = "Add File";
            this.addFileToolStripMenuItemAddFile.ToolTipText = "Add PST files";
            this.addFileToolStripMenuItemAddFile.Click += new System.EventHandler(this.addFileToolStripMenuItemAddFile_Click);
            // 
            // sToolStripMenuItem
            // 
            this.sToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAttachment,
            this.emailAddressesToolStripMenuItem});
            this.sToolStripMenuItem.Enabled = false;
            this.sToolStripMenuItem.Name = "sToolStripMenuItem";
            this.sToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.sToolStripMenuItem.Text = "Extract";
            // 
            // toolStripMenuItemAttachment
            // 
            this.toolStripMenuItemAttachment.Name = "toolStripMenuItemAttachment";
            this.toolStripMenuItemAttachment.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItemAttachment.Text = "Attachments";
            this.toolStripMenuItemAttachment.Click += new System.EventHandler(this.toolStripMenuItemAttachment_Click);
            // 
            // emailAddressesToolStripMenuItem
            // 
            this.emailAddressesToolStripMenuItem.Name = "emailAddressesToolStripMenuItem";
            this.emailAddressesToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.emailAddressesToolStripMenuItem.Text = "Email Addresses";
            this.emailAddressesToolStripMenuItem.Click += new System.EventHandler(this.emailAddressesToolStripMenuItem_Click);
            // 
            // toolStripMenuItemExport
            // 
            this.toolStripMenuItemExport.Enabled = false;
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Size = new System.Drawing.Size(53, 20);
            this.toolStripMenuItemExport.Text = "Export";
            this.toolStripMenuItemExport.Click += new System.EventHandler(this.toolStripMenuItemExport_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripRegister,
            this.toolStripLDetail});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(58, 20);
            this.toolStripMenuItem2.Text = "License";
            // 
            // toolStripRegister
            // 
            this.toolStripRegister.Name = "toolStripRegister";
            this.toolStripRegister.Size = new System.Drawing.Size(160, 22);
            this.toolStripRegister.Text = "Register";
            this.toolStripRegister.Click += new System.EventHandler(this.toolStripRegister_Click);
            // 
            // toolStripLDetail
            // 
            this.toolStripLDetail.Name = "toolStripLDetail";
            this.toolStripLDetail.Size = new System.Drawing.Size(160, 22);
            this.toolStripLDetail.Text = "License Details";
            this.toolStripLDetail.Click += new System.EventHandler(this.toolStripLDetail_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem4});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(44, 20);
            this.toolStripMenuItem1.Text = "Help";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem5.Text = "Help";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem4.Text = "About";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripMenuItem7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem7.ForeColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(96, 20);
            this.toolStripMenuItem7.Text = "Buy Premium";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // panelMainBody
            // 
            this.panelMainBody.BackColor = System.Drawing.Color.White;
            this.panelMainBody.Controls.Add(this.splitContainer1);
            this.panelMainBody.Controls.Add(this.panelViewMain);
            this.panelMainBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainBody.Location = new System.Drawing.Point(0, 58);
            this.panelMainBody.Name = "panelMainBody";
            this.panelMainBody.Size = new System.Drawing.Size(1098, 540);
            this.panelMainBody.TabIndex = 2;
            this.panelMainBody.SizeChanged += new System.EventHandler(this.panelMainBody_SizeChanged);
            // 
            // panelViewMain
            // 
            this.panelViewMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panelViewMain.BackColor = System.Drawing.Color.FromArgb(242, 247, 252);
            this.panelViewMain.Controls.Add(this.pictureBoxview1);
            this.panelViewMain.Controls.Add(this.labelHeadingAa);
            this.panelViewMain.Controls.Add(this.labelHeadingAb);
            this.panelViewMain.Controls.Add(this.labelHeadingAc);
            this.panelViewMain.Controls.Add(this.labelSubHeadingA);
            this.panelViewMain.Controls.Add(this.labelview1);
            this.panelViewMain.Controls.Add(this.labelview2);
            this.panelViewMain.Controls.Add(this.labelview3);
            this.panelViewMain.Location = new System.Drawing.Point(84, 100);
            this.panelViewMain.Name = "panelViewMain";
            this.panelViewMain.Size = new System.Drawing.Size(930, 300);
            this.panelViewMain.TabIndex = 0;
            this.panelViewMain.SizeChanged += new System.EventHandler(this.panelViewMain_SizeChanged);
            this.panelViewMain.Resize += new System.EventHandler(this.panelViewMain_Resize);
            // 
            // pictureBoxview1
            // 
            this.pictureBoxview1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxview1.Image")));
            this.pictureBoxview1.Location = new System.Drawing.Point(20, 20);
            this.pictureBoxview1.Name = "pictureBoxview1";
            this.pictureBoxview1.Size = new System.Drawing.Size(120, 120);
            this.pictureBoxview1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxview1.TabIndex = 0;
            this.pictureBoxview1.TabStop = false;
            // 
            // labelHeadingAa
            // 
            this.labelHeadingAa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeadingAa.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeadingAa.ForeColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.labelHeadingAa.Location = new System.Drawing.Point(160, 20);
            this.labelHeadingAa.Name = "labelHeadingAa";
            this.labelHeadingAa.Size = new System.Drawing.Size(750, 32);
            this.labelHeadingAa.TabIndex = 1;
            this.labelHeadingAa.Text = "Convert your PST files";
            // 
            // labelHeadingAb
            // 
            this.labelHeadingAb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeadingAb.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeadingAb.Location = new System.Drawing.Point(162, 56);
            this.labelHeadingAb.Name = "labelHeadingAb";
            this.labelHeadingAb.Size = new System.Drawing.Size(748, 24);
            this.labelHeadingAb.TabIndex = 2;
            this.labelHeadingAb.Text = "to PST, MSG, EML, MBOX, HTML, MHT, PDF, DOC, DOCX, CSV, XLSX and JSON";
            // 
            // labelHeadingAc
            // 
            this.labelHeadingAc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeadingAc.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeadingAc.Location = new System.Drawing.Point(162, 82);
            this.labelHeadingAc.Name = "labelHeadingAc";
            this.labelHeadingAc.Size = new System.Drawing.Size(748, 24);
            this.labelHeadingAc.TabIndex = 3;
            this.labelHeadingAc.Text = "and extract their attachments and email addresses.";
            // 
            // labelSubHeadingA
            // 
            this.labelSubHeadingA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSubHeadingA.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubHeadingA.Location = new System.Drawing.Point(162, 150);
            this.labelSubHeadingA.Name = "labelSubHeadingA";
            this.labelSubHeadingA.Size = new System.Drawing.Size(748, 20);
            this.labelSubHeadingA.TabIndex = 4;
            this.labelSubHeadingA.Text = "How it works";
            // 
            // labelview1
            // 
            this.labelview1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelview1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelview1.Location = new System.Drawing.Point(162, 178);
            this.labelview1.Name = "labelview1";
            this.labelview1.Size = new System.Drawing.Size(748, 20);
            this.labelview1.TabIndex = 5;
            this.labelview1.Text = "1. Click \"Add File\" and choose your files.";
            // 
            // labelview2
            // 
            this.labelview2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelview2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelview2.Location = new System.Drawing.Point(162, 204);
            this.labelview2.Name = "labelview2";
            this.labelview2.Size = new System.Drawing.Size(748, 20);
            this.labelview2.TabIndex = 6;
            this.labelview2.Text = "2. Browse the folders, preview the items and tick the folders you want.";
            // 
            // labelview3
            // 
            this.labelview3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelview3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelview3.Location = new System.Drawing.Point(162, 230);
            this.labelview3.Name = "labelview3";
            this.labelview3.Size = new System.Drawing.Size(748, 20);
            this.labelview3.TabIndex = 7;
            this.labelview3.Text = "3. Export them, or extract their attachments or email addresses.";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelFirstLeft);
            this.splitContainer1.Panel1MinSize = 150;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelFirstRight);
            this.splitContainer1.Size = new System.Drawing.Size(1098, 540);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.Visible = false;
            // 
            // panelFirstLeft
            // 
            this.panelFirstLeft.Controls.Add(this.panelTreeview);
            this.panelFirstLeft.Controls.Add(this.panelTLeft);
            this.panelFirstLeft.Controls.Add(this.panel1left);
            this.panelFirstLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFirstLeft.Location = new System.Drawing.Point(0, 0);
            this.panelFirstLeft.Name = "panelFirstLeft";
            this.panelFirstLeft.Size = new System.Drawing.Size(250, 540);
            this.panelFirstLeft.TabIndex = 0;
            // 
            // panelTreeview
            // 
            this.panelTreeview.BackColor = System.Drawing.Color.White;
            this.panelTreeview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTreeview.Location = new System.Drawing.Point(0, 34);
            this.panelTreeview.Name = "panelTreeview";
            this.panelTreeview.Size = new System.Drawing.Size(249, 506);
            this.panelTreeview.TabIndex = 1;
            // 
            // panelTLeft
            // 
            this.panelTLeft.BackColor = System.Drawing.Color.FromArgb(242, 247, 252);
            this.panelTLeft.Controls.Add(this.buttonSelectAll);
            this.panelTLeft.Controls.Add(this.buttonRemoveAll);
            this.panelTLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTLeft.Location = new System.Drawing.Point(0, 0);
            this.panelTLeft.Name = "panelTLeft";
            this.panelTLeft.Size = new System.Drawing.Size(249, 34);
            this.panelTLeft.TabIndex = 0;
            this.panelTLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTLeft_Paint);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.FlatAppearance.BorderSize = 0;
            this.buttonSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSelectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSelectAll.ImageIndex = 0;
            this.buttonSelectAll.ImageList = this.imageList3;
            this.buttonSelectAll.Location = new System.Drawing.Point(4, 4);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(90, 26);
            this.buttonSelectAll.TabIndex = 0;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.buttonSelectAll, "Select or clear every folder");
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // buttonRemoveAll
            // 
            this.buttonRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveAll.FlatAppearance.BorderSize = 0;
            this.buttonRemoveAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRemoveAll.ImageIndex = 0;
            this.buttonRemoveAll.ImageList = this.imageList3;
            this.buttonRemoveAll.Location = new System.Drawing.Point(110, 4);
            this.buttonRemoveAll.Name = "buttonRemoveAll";
            this.buttonRemoveAll.Size = new System.Drawing.Size(135, 26);
            this.buttonRemoveAll.TabIndex = 1;
            this.buttonRemoveAll.Text = "Select to Remove";
            this.buttonRemoveAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRemoveAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.buttonRemoveAll, "Remove the checked sources");
            this.buttonRemoveAll.UseVisualStyleBackColor = true;
            this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "check-none.png");
            this.imageList3.Images.SetKeyName(1, "check-some.png");
            this.imageList3.Images.SetKeyName(2, "check-all.png");
            this.imageList3.Images.SetKeyName(3, "range-applied.png");
            // 
            // panel1left
            // 
            this.panel1left.BackColor = System.Drawing.Color.Silver;
            this.panel1left.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1left.Location = new System.Drawing.Point(249, 0);
            this.panel1left.Name = "panel1left";
            this.panel1left.Size = new System.Drawing.Size(1, 540);
            this.panel1left.TabIndex = 2;
            // 
            // panelFirstRight
            // 
            this.panelFirstRight.Controls.Add(this.splitContainer2);
            this.panelFirstRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFirstRight.Location = new System.Drawing.Point(0, 0);
            this.panelFirstRight.Name = "panelFirstRight";
            this.panelFirstRight.Size = new System.Drawing.Size(844, 540);
            this.panelFirstRight.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panelSecondLeft);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panelSecondRight);
            this.splitContainer2.Size = new System.Drawing.Size(844, 540);
            this.splitContainer2.SplitterDistance = 460;
            this.splitContainer2.TabIndex = 0;
            // 
            // panelSecondLeft
            // 
            this.panelSecondLeft.Controls.Add(this.dataGridView1);
            this.panelSecondLeft.Controls.Add(this.labelViewedFolder);
            this.panelSecondLeft.Controls.Add(this.buttonSettingView);
            this.panelSecondLeft.Controls.Add(this.labelCountShow);
            this.panelSecondLeft.Controls.Add(this.buttonCustomRange);
            this.panelSecondLeft.Controls.Add(this.buttonBack);
            this.panelSecondLeft.Controls.Add(this.buttonForward);
            this.panelSecondLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSecondLeft.Location = new System.Drawing.Point(0, 0);
            this.panelSecondLeft.Name = "panelSecondLeft";
            this.panelSecondLeft.Size = new System.Drawing.Size(460, 540);
            this.panelSecondLeft.TabIndex = 0;
            // 
            // labelViewedFolder
            // 
            this.labelViewedFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelViewedFolder.AutoEllipsis = true;
            this.labelViewedFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelViewedFolder.Location = new System.Drawing.Point(4, 6);
            this.labelViewedFolder.Name = "labelViewedFolder";
            this.labelViewedFolder.Size = new System.Drawing.Size(416, 20);
            this.labelViewedFolder.TabIndex = 0;
            this.labelViewedFolder.Text = "Viewed Folder :";
            this.labelViewedFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSettingView
            // 
            this.buttonSettingView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSettingView.Enabled = false;
            this.buttonSettingView.FlatAppearance.BorderSize = 0;
            this.buttonSettingView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSettingView.Location = new System.Drawing.Point(426, 2);
            this.buttonSettingView.Name = "buttonSettingView";
            this.buttonSettingView.Size = new System.Drawing.Size(30, 28);
            this.buttonSettingView.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buttonSettingView, "Filter the items of this folder");
            this.buttonSettingView.UseVisualStyleBackColor = true;
            this.buttonSettingView.Click += new System.EventHandler(this.buttonSettingView_Click_1);
            // 
            // labelCountShow
            // 
            this.labelCountShow.Location = new System.Drawing.Point(4, 34);
            this.labelCountShow.Name = "labelCountShow";
            this.labelCountShow.Size = new System.Drawing.Size(160, 20);
            this.labelCountShow.TabIndex = 2;
            this.labelCountShow.Text = "0 to 0 items of 0";
            this.labelCountShow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCustomRange
            // 
            this.buttonCustomRange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCustomRange.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCustomRange.ImageList = this.imageList3;
            this.buttonCustomRange.Location = new System.Drawing.Point(168, 32);
            this.buttonCustomRange.Name = "buttonCustomRange";
            this.buttonCustomRange.Size = new System.Drawing.Size(110, 25);
            this.buttonCustomRange.TabIndex = 3;
            this.buttonCustomRange.Text = "Custom Range";
            this.buttonCustomRange.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.buttonCustomRange, "Show a chosen range of items");
            this.buttonCustomRange.UseVisualStyleBackColor = true;
            this.buttonCustomRange.Visible = false;
            this.buttonCustomRange.Click += new System.EventHandler(this.buttonCustomRange_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Enabled = false;
            this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBack.Location = new System.Drawing.Point(378, 32);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(36, 25);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.Text = "<";
            this.toolTip1.SetToolTip(this.buttonBack, "Previous items");
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonForward
            // 
            this.buttonForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonForward.Enabled = false;
            this.buttonForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonForward.Location = new System.Drawing.Point(420, 32);
            this.buttonForward.Name = "buttonForward";
            this.buttonForward.Size = new System.Drawing.Size(36, 25);
            this.buttonForward.TabIndex = 5;
            this.buttonForward.Text = ">";
            this.toolTip1.SetToolTip(this.buttonForward, "Next items");
            this.buttonForward.UseVisualStyleBackColor = true;
            this.buttonForward.Click += new System.EventHandler(this.buttonForward_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dataGridView1.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.GridColor = System.Drawing.Color.Gainsboro;
            this.dataGridView1.Location = new System.Drawing.Point(0, 62);
            this.dataGridView1.MultiSelect = true;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(460, 478);
            this.dataGridView1.TabIndex = 6;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseClick);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            // 
            // panelSecondRight
            // 
            this.panelSecondRight.Controls.Add(this.wB);
            this.panelSecondRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSecondRight.Location = new System.Drawing.Point(0, 0);
            this.panelSecondRight.Name = "panelSecondRight";
            this.panelSecondRight.Size = new System.Drawing.Size(380, 540);
            this.panelSecondRight.TabIndex = 0;
            // 
            // wB
            // 
            this.wB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wB.IsWebBrowserContextMenuEnabled = false;
            this.wB.Location = new System.Drawing.Point(0, 0);
            this.wB.MinimumSize = new System.Drawing.Size(20, 20);
            this.wB.Name = "wB";
            this.wB.ScriptErrorsSuppressed = true;
            this.wB.Size = new System.Drawing.Size(380, 540);
            this.wB.TabIndex = 0;
            this.wB.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.wB_DocumentCompleted_1);
            this.wB.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.wB_Navigating);
            this.wB.NewWindow += new System.ComponentModel.CancelEventHandler(this.wB_NewWindow);
            this.wB.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.wB_PreviewKeyDown);
            // 
            // panelMainBottom
            // 
            this.panelMainBottom.BackColor = System.Drawing.Color.FromArgb(242, 247, 252);
            this.panelMainBottom.Controls.Add(this.panelBottomButton);
            this.panelMainBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelMainBottom.Location = new System.Drawing.Point(0, 598);
            this.panelMainBottom.Name = "panelMainBottom";
            this.panelMainBottom.Size = new System.Drawing.Size(1098, 50);
            this.panelMainBottom.TabIndex = 3;
            // 
            // panelBottomButton
            // 
            this.panelBottomButton.Controls.Add(this.pictureBox1);
            this.panelBottomButton.Controls.Add(this.label2A);
            this.panelBottomButton.Controls.Add(this.label1A);
            this.panelBottomButton.Controls.Add(this.buttonAttachment);
            this.panelBottomButton.Controls.Add(this.buttonEmail);
            this.panelBottomButton.Controls.Add(this.buttonExport);
            this.panelBottomButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottomButton.Location = new System.Drawing.Point(0, 0);
            this.panelBottomButton.Name = "panelBottomButton";
            this.panelBottomButton.Size = new System.Drawing.Size(1098, 50);
            this.panelBottomButton.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 17);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label2A
            // 
            this.label2A.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2A.AutoEllipsis = true;
            this.label2A.Location = new System.Drawing.Point(28, 15);
            this.label2A.Name = "label2A";
            this.label2A.Size = new System.Drawing.Size(560, 20);
            this.label2A.TabIndex = 1;
            this.label2A.Text = "Tick the folders to work on, then choose an action.";
            this.label2A.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1A
            // 
            this.label1A.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1A.AutoEllipsis = true;
            this.label1A.ForeColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.label1A.Location = new System.Drawing.Point(28, 15);
            this.label1A.Name = "label1A";
            this.label1A.Size = new System.Drawing.Size(560, 20);
            this.label1A.TabIndex = 2;
            this.label1A.Text = "Please select at least one folder.";
            this.label1A.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1A.Visible = false;
            // 
            // buttonAttachment
            // 
            this.buttonAttachment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAttachment.BackColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.buttonAttachment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAttachment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAttachment.ForeColor = System.Drawing.Color.White;
            this.buttonAttachment.Location = new System.Drawing.Point(598, 11);
            this.buttonAttachment.Name = "buttonAttachment";
            this.buttonAttachment.Size = new System.Drawing.Size(160, 28);
            this.buttonAttachment.TabIndex = 3;
            this.buttonAttachment.Text = "Extract Attachments";
            this.toolTip1.SetToolTip(this.buttonAttachment, "Extract the attachments of the checked folders");
            this.buttonAttachment.UseVisualStyleBackColor = false;
            this.buttonAttachment.Click += new System.EventHandler(this.buttonAttachment_Click);
            // 
            // buttonEmail
            // 
            this.buttonEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEmail.BackColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.buttonEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonEmail.ForeColor = System.Drawing.Color.White;
            this.buttonEmail.Location = new System.Drawing.Point(764, 11);
            this.buttonEmail.Name = "buttonEmail";
            this.buttonEmail.Size = new System.Drawing.Size(180, 28);
            this.buttonEmail.TabIndex = 4;
            this.buttonEmail.Text = "Extract Email Addresses";
            this.toolTip1.SetToolTip(this.buttonEmail, "Extract the email addresses of the checked folders");
            this.buttonEmail.UseVisualStyleBackColor = false;
            this.buttonEmail.Click += new System.EventHandler(this.buttonEmail_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExport.BackColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.buttonExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExport.ForeColor = System.Drawing.Color.White;
            this.buttonExport.Location = new System.Drawing.Point(950, 11);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(140, 28);
            this.buttonExport.TabIndex = 5;
            this.buttonExport.Text = "Export";
            this.toolTip1.SetToolTip(this.buttonExport, "Export the checked folders");
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // contextMenuStripSeparateItems
            // 
            this.contextMenuStripSeparateItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extractAttachmentsToolStripMenuItem,
            this.extractEmailAddressesToolStripMenuItem,
            this.ExporttoolStripMenuItem});
            this.contextMenuStripSeparateItems.Name = "contextMenuStripSeparateItems";
            this.contextMenuStripSeparateItems.Size = new System.Drawing.Size(200, 70);
            // 
            // extractAttachmentsToolStripMenuItem
            // 
            this.extractAttachmentsToolStripMenuItem.Name = "extractAttachmentsToolStripMenuItem";
            this.extractAttachmentsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.extractAttachmentsToolStripMenuItem.Text = "Extract Attachments";
            this.extractAttachmentsToolStripMenuItem.Click += new System.EventHandler(this.extractAttachmentsToolStripMenuItem_Click);
            // 
            // extractEmailAddressesToolStripMenuItem
            // 
            this.extractEmailAddressesToolStripMenuItem.Name = "extractEmailAddressesToolStripMenuItem";
            this.extractEmailAddressesToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.extractEmailAddressesToolStripMenuItem.Text = "Extract Email Addresses";
            this.extractEmailAddressesToolStripMenuItem.Click += new System.EventHandler(this.extractEmailAddressesToolStripMenuItem_Click);
            // 
            // ExporttoolStripMenuItem
            // 
            this.ExporttoolStripMenuItem.Name = "ExporttoolStripMenuItem";
            this.ExporttoolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.ExporttoolStripMenuItem.Text = "Export";
            this.ExporttoolStripMenuItem.Click += new System.EventHandler(this.ExporttoolStripMenuItem_Click);
            // 
            // cmsRemove
            // 
            this.cmsRemove.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsRemove1});
            this.cmsRemove.Name = "cmsRemove";
            this.cmsRemove.Size = new System.Drawing.Size(118, 26);
            // 
            // cmsRemove1
            // 
            this.cmsRemove1.Name = "cmsRemove1";
            this.cmsRemove1.Size = new System.Drawing.Size(117, 22);
            this.cmsRemove1.Text = "Remove";
            this.cmsRemove1.Click += new System.EventHandler(this.cmsRemove1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "mail.png");
            this.imageList1.Images.SetKeyName(1, "contact.png");
            this.imageList1.Images.SetKeyName(2, "appointment.png");
            this.imageList1.Images.SetKeyName(3, "task.png");
            this.imageList1.Images.SetKeyName(4, "journal.png");
            this.imageList1.Images.SetKeyName(5, "attachment.png");
            this.imageList1.Images.SetKeyName(6, "image6.png");
            this.imageList1.Images.SetKeyName(7, "filter.png");
            this.imageList1.Images.SetKeyName(8, "image8.png");
            this.imageList1.Images.SetKeyName(9, "header-attachment.png");
            this.imageList1.Images.SetKeyName(10, "header-type.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "pst.png");
            this.imageList2.Images.SetKeyName(1, "image1.png");
            this.imageList2.Images.SetKeyName(2, "eml.png");
            this.imageList2.Images.SetKeyName(3, "msg.png");
            this.imageList2.Images.SetKeyName(4, "mbox-folder.png");
            this.imageList2.Images.SetKeyName(5, "calendar.png");
            this.imageList2.Images.SetKeyName(6, "contacts.png");
            this.imageList2.Images.SetKeyName(7, "deleted.png");
            this.imageList2.Images.SetKeyName(8, "mail-folder.png");
            this.imageList2.Images.SetKeyName(9, "mbox-file.png");
            this.imageList2.Images.SetKeyName(10, "folder.png");
            this.imageList2.Images.SetKeyName(11, "journal.png");
            this.imageList2.Images.SetKeyName(12, "tasks.png");
            this.imageList2.Images.SetKeyName(13, "image13.png");
            this.imageList2.Images.SetKeyName(14, "drafts.png");
            this.imageList2.Images.SetKeyName(15, "inbox.png");
            this.imageList2.Images.SetKeyName(16, "notes.png");
            this.imageList2.Images.SetKeyName(17, "sent.png");
            this.imageList2.Images.SetKeyName(18, "junk.png");
            this.imageList2.Images.SetKeyName(19, "outbox.png");
            // 
            // Kernel_Email_Converter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 540);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(640, 400);
            this.Name = "Kernel_Email_Converter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = CForLaunchUp.m_Universal_Name;
            this.Activated += new System.EventHandler(this.Kernel_Email_Converter_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Kernel_Email_Converter_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Kernel_Email_Converter_FormClosed);
            this.Load += new System.EventHandler(this.Kernel_Email_Converter_Load);
            this.Shown += new System.EventHandler(this.Kernel_Email_Converter_Shown);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panelMainBody.ResumeLayout(false);
            this.panelViewMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxview1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelFirstLeft.ResumeLayout(false);
            this.panelTLeft.ResumeLayout(false);
            this.panelFirstRight.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panelSecondLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panelSecondRight.ResumeLayout(false);
            this.panelMainBottom.ResumeLayout(false);
            this.panelBottomButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStripSeparateItems.ResumeLayout(false);
            this.cmsRemove.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
