/*
 * A Windows Forms editor for a rule set whose rules are grouped into subsets by object type id.
 * Three read-only grids are chained: the focused subset chooses the rules shown, and the focused
 * rule chooses the parameters shown. Menu, toolbar, context-menu and double-click handlers call
 * private methods that change ruleSet through dialogs, set Changed, and refresh the grids through
 * the UpdateSubSets, UpdateRules, UpdateParameters cascade. The form's state is ruleSet, filename
 * and changed; the Filename and Changed setters also refresh the window title. At construction,
 * remembered rule checker assemblies are loaded from a list under the user's application data
 * folder, and their checkers are registered in PlausibilityChecker.RuleCheckers.
 */
namespace RuleEditor
{
	using System;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Reflection;
	using System.Globalization;

	using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking;
	using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules;
	using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Rules.Parameters;
	using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.RuleChecking;

	public class MainForm : System.Windows.Forms.Form
	{
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.BarStaticItem barStaticItem1;
		private DevExpress.XtraBars.Bar bar2;
		private DevExpress.XtraBars.BarSubItem barSubItem1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private DevExpress.XtraBars.BarButtonItem bbtOpen;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private DevExpress.XtraGrid.GridControl gridSubsets;
		private DevExpress.XtraGrid.GridControl gridRules;
		private DevExpress.XtraGrid.Views.Grid.GridView gvSubsets;
		private DevExpress.XtraGrid.Views.Grid.GridView gvRules;
		private DevExpress.XtraGrid.GridControl gridParameters;
		private DevExpress.XtraGrid.Views.Grid.GridView gvParameters;
		private DevExpress.XtraGrid.Columns.GridColumn colObjectTypeId;
		private DevExpress.XtraGrid.Columns.GridColumn colRuleChecker;
		private DevExpress.XtraGrid.Columns.GridColumn colTechnicalComment;
		private DevExpress.XtraGrid.Columns.GridColumn colErrorInfoTemplate;
		private DevExpress.XtraGrid.Columns.GridColumn colParameterTypeId;
		private DevExpress.XtraGrid.Columns.GridColumn colName;
		private DevExpress.XtraGrid.Columns.GridColumn colValue;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraBars.Bar bar3;
		private DevExpress.XtraBars.PopupMenu pmGridSubSets;
		private DevExpress.XtraBars.PopupMenu pmGridRules;
		private DevExpress.XtraBars.PopupMenu pmGridParameters;
		private DevExpress.XtraBars.BarButtonItem bbtOTIRename;
		private DevExpress.XtraBars.BarButtonItem bbtOTIDelete;
		private DevExpress.XtraBars.BarButtonItem bbtRulesAdd;
		private DevExpress.XtraBars.BarButtonItem bbtRulesEdit;
		private DevExpress.XtraBars.BarButtonItem bbtRulesDelete;
		private DevExpress.XtraBars.BarButtonItem bbtParametersEdit;
		private DevExpress.XtraBars.Bar bar4;
		private DevExpress.XtraBars.Bar bar5;
		private DevExpress.XtraBars.Bar bar6;
		private DevExpress.XtraBars.BarButtonItem bbtFileSave;
		private DevExpress.XtraBars.BarButtonItem bbtFileSaveAs;
		private DevExpress.XtraBars.BarSubItem bsiRules;
		private DevExpress.XtraBars.BarButtonItem bbtValidate;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private DevExpress.XtraBars.BarButtonItem bbtFileClose;
		private DevExpress.XtraBars.BarSubItem bsiExtension;
		private DevExpress.XtraBars.BarButtonItem bbtLoadRuleCheckerAssembly;
		private System.Windows.Forms.OpenFileDialog openDllDialog;
		private DevExpress.XtraBars.BarButtonItem bbtAssemblyList;
		private DevExpress.XtraGrid.Columns.GridColumn colViewName;
		private DevExpress.XtraGrid.Columns.GridColumn colKey;
		private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Paths of the rule checker assemblies. They are read from disk by the constructor and
		/// written back after each addition and after the list is edited.
		/// </summary>
		private StringCollection	externalAssemblies;
		/// <summary>
		/// The rule set being edited, which the subsets grid binds to directly; it is null only
		/// between CloseFile and the next open or CreateNewFile.
		/// </summary>
		private RuleSet				ruleSet;
		/// <summary>
		/// An empty string marks a rule set that has never been saved, and SaveFile uses that to
		/// decide whether to ask for a target.
		/// </summary>
		private string				filename;
		/// <summary>
		/// Backing field for Changed; the open, close and exit paths read it to decide whether to
		/// offer a save first.
		/// </summary>
		private bool				changed;

		/// <summary>
		/// BeginInit and SuspendLayout at the start pair with EndInit and ResumeLayout at the end,
		/// so the grids, bars and panels apply their settings together. The grids are not editable,
		/// so every change goes through a dialog. The same bar items are linked into the main menu,
		/// the toolbars and the grid context menus, so a single ItemClick handler serves every
		/// place an item appears.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.barManager = new DevExpress.XtraBars.BarManager();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
			this.bar2 = new DevExpress.XtraBars.Bar();
			this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
			this.bbtOpen = new DevExpress.XtraBars.BarButtonItem();
			this.bbtFileSave = new DevExpress.XtraBars.BarButtonItem();
			this.bbtFileSaveAs = new DevExpress.XtraBars.BarButtonItem();
			this.bbtFileClose = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.bsiRules = new DevExpress.XtraBars.BarSubItem();
			this.bbtOTIRename = new DevExpress.XtraBars.BarButtonItem();
			this.bbtOTIDelete = new DevExpress.XtraBars.BarButtonItem();
			this.bbtRulesAdd = new DevExpress.XtraBars.BarButtonItem();
			this.bbtRulesEdit = new DevExpress.XtraBars.BarButtonItem();
			this.bbtRulesDelete = new DevExpress.XtraBars.BarButtonItem();
			this.bbtParametersEdit = new DevExpress.XtraBars.BarButtonItem();
			this.bbtValidate = new DevExpress.XtraBars.BarButtonItem();
			this.bsiExtension = new DevExpress.XtraBars.BarSubItem();
			this.bbtLoadRuleCheckerAssembly = new DevExpress.XtraBars.BarButtonItem();
			this.bbtAssemblyList = new DevExpress.XtraBars.BarButtonItem();
			this.bar3 = new DevExpress.XtraBars.Bar();
			this.bar4 = new DevExpress.XtraBars.Bar();
			this.bar5 = new DevExpress.XtraBars.Bar();
			this.bar6 = new DevExpress.XtraBars.Bar();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.gridSubsets = new DevExpress.XtraGrid.GridControl();
			this.gvSubsets = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colObjectTypeId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.pmGridSubSets = new DevExpress.XtraBars.PopupMenu();
			this.gridRules = new DevExpress.XtraGrid.GridControl();
			this.gvRules = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colRuleChecker = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colViewName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colKey = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTechnicalComment = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colErrorInfoTemplate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.pmGridRules = new DevExpress.XtraBars.PopupMenu();
			this.gridParameters = new DevExpress.XtraGrid.GridControl();
			this.gvParameters = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colParameterTypeId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.pmGridParameters = new DevExpress.XtraBars.PopupMenu();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel5 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openDllDialog = new System.Windows.Forms.OpenFileDialog();
			this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridSubsets)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSubsets)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pmGridSubSets)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pmGridRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pmGridParameters)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// barManager
			// 
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																			this.bar1,
																			this.bar2,
																			this.bar3,
																			this.bar4,
																			this.bar5,
																			this.bar6});
			this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
																								  new DevExpress.XtraBars.BarManagerCategory("Object Type IDs", new System.Guid("337061c4-3816-459f-9149-6847a879c728")),
																								  new DevExpress.XtraBars.BarManagerCategory("File", new System.Guid("26db446a-19fb-431a-8f87-c9475d8fc952")),
																								  new DevExpress.XtraBars.BarManagerCategory("Rules", new System.Guid("2873fd54-e71f-4c3d-ba6a-0c285470b9a0")),
																								  new DevExpress.XtraBars.BarManagerCategory("Parameters", new System.Guid("53e6d038-2841-44e1-8014-f422c7e64fa0")),
																								  new DevExpress.XtraBars.BarManagerCategory("Global", new System.Guid("3b9afc3f-ae7c-48e4-9ea6-0b4ae3609479")),
																								  new DevExpress.XtraBars.BarManagerCategory("Extension", new System.Guid("4030ffee-3103-4d2f-9656-77525c70ae75"))});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																				 this.barStaticItem1,
																				 this.barSubItem1,
																				 this.barButtonItem1,
																				 this.bbtOpen,
																				 this.bbtOTIRename,
																				 this.bbtOTIDelete,
																				 this.bbtRulesAdd,
																				 this.bbtRulesEdit,
																				 this.bbtRulesDelete,
																				 this.bbtParametersEdit,
																				 this.bbtFileSave,
																				 this.bbtFileSaveAs,
																				 this.bsiRules,
																				 this.bbtValidate,
																				 this.bbtFileClose,
																				 this.bsiExtension,
																				 this.bbtLoadRuleCheckerAssembly,
																				 this.bbtAssemblyList});
			this.barManager.MainMenu = this.bar2;
			this.barManager.MaxItemId = 18;
			this.barManager.StatusBar = this.bar1;
			this.barManager.QueryShowPopupMenu += new DevExpress.XtraBars.QueryShowPopupMenuEventHandler(this.barManager_QueryShowPopupMenu);
			// 
			// bar1
			// 
			this.bar1.BarName = "Custom 1";
			this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 1;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							   new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DrawDragBorder = false;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.Text = "Status bar";
			// 
			// barStaticItem1
			// 
			this.barStaticItem1.Caption = "Ready";
			this.barStaticItem1.Id = 0;
			this.barStaticItem1.Name = "barStaticItem1";
			this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// bar2
			// 
			this.bar2.BarName = "Custom 2";
			this.bar2.DockCol = 0;
			this.bar2.DockRow = 1;
			this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bsiRules),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bsiExtension)});
			this.bar2.OptionsBar.MultiLine = true;
			this.bar2.OptionsBar.UseWholeRow = true;
			this.bar2.Text = "Main menu";
			// 
			// barSubItem1
			// 
			this.barSubItem1.Caption = "&File";
			this.barSubItem1.CategoryGuid = new System.Guid("26db446a-19fb-431a-8f87-c9475d8fc952");
			this.barSubItem1.Id = 1;
			this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									 new DevExpress.XtraBars.LinkPersistInfo(this.bbtOpen),
																									 new DevExpress.XtraBars.LinkPersistInfo(this.bbtFileSave),
																									 new DevExpress.XtraBars.LinkPersistInfo(this.bbtFileSaveAs),
																									 new DevExpress.XtraBars.LinkPersistInfo(this.bbtFileClose),
																									 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1, true)});
			this.barSubItem1.Name = "barSubItem1";
			// 
			// bbtOpen
			// 
			this.bbtOpen.Caption = "&Open...";
			this.bbtOpen.CategoryGuid = new System.Guid("26db446a-19fb-431a-8f87-c9475d8fc952");
			this.bbtOpen.Id = 3;
			this.bbtOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
			this.bbtOpen.Name = "bbtOpen";
			this.bbtOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtOpen_ItemClick);
			// 
			// bbtFileSave
			// 
			this.bbtFileSave.Caption = "&Save";
			this.bbtFileSave.CategoryGuid = new System.Guid("26db446a-19fb-431a-8f87-c9475d8fc952");
			this.bbtFileSave.Id = 10;
			this.bbtFileSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
			this.bbtFileSave.Name = "bbtFileSave";
			this.bbtFileSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtFileSave_ItemClick);
			// 
			// bbtFileSaveAs
			// 
			this.bbtFileSaveAs.Caption = "&Save as...";
			this.bbtFileSaveAs.CategoryGuid = new System.Guid("26db446a-19fb-431a-8f87-c9475d8fc952");
			this.bbtFileSaveAs.Id = 11;
			this.bbtFileSaveAs.Name = "bbtFileSaveAs";
			this.bbtFileSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtFileSaveAs_ItemClick);
			// 
			// bbtFileClose
			// 
			this.bbtFileClose.Caption = "&Close";
			this.bbtFileClose.CategoryGuid = new System.Guid("26db446a-19fb-431a-8f87-c9475d8fc952");
			this.bbtFileClose.Id = 14;
			this.bbtFileClose.Name = "bbtFileClose";
			this.bbtFileClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtFileClose_ItemClick);
			// 
			// barButtonItem1
			// 
			this.barButtonItem1.Caption = "E&xit";
			this.barButtonItem1.CategoryGuid = new System.Guid("26db446a-19fb-431a-8f87-c9475d8fc952");
			this.barButtonItem1.Id = 2;
			this.barButtonItem1.Name = "barButtonItem1";
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
			// 
			// bsiRules
			// 
			this.bsiRules.Caption = "&Rules";
			this.bsiRules.CategoryGuid = new System.Guid("3b9afc3f-ae7c-48e4-9ea6-0b4ae3609479");
			this.bsiRules.Id = 12;
			this.bsiRules.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								  new DevExpress.XtraBars.LinkPersistInfo(this.bbtOTIRename),
																								  new DevExpress.XtraBars.LinkPersistInfo(this.bbtOTIDelete),
																								  new DevExpress.XtraBars.LinkPersistInfo(this.bbtRulesAdd, true),
																								  new DevExpress.XtraBars.LinkPersistInfo(this.bbtRulesEdit),
																								  new DevExpress.XtraBars.LinkPersistInfo(this.bbtRulesDelete),
																								  new DevExpress.XtraBars.LinkPersistInfo(this.bbtParametersEdit, true),
																								  new DevExpress.XtraBars.LinkPersistInfo(this.bbtValidate, true)});
			this.bsiRules.Name = "bsiRules";
			// 
			// bbtOTIRename
			// 
			this.bbtOTIRename.Caption = "&Rename object type id";
			this.bbtOTIRename.CategoryGuid = new System.Guid("337061c4-3816-459f-9149-6847a879c728");
			this.bbtOTIRename.Id = 4;
			this.bbtOTIRename.Name = "bbtOTIRename";
			this.bbtOTIRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtOTIRename_ItemClick);
			// 
			// bbtOTIDelete
			// 
			this.bbtOTIDelete.Caption = "&Delete object type id";
			this.bbtOTIDelete.CategoryGuid = new System.Guid("337061c4-3816-459f-9149-6847a879c728");
			this.bbtOTIDelete.Id = 5;
			this.bbtOTIDelete.Name = "bbtOTIDelete";
			this.bbtOTIDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtOTIDelete_ItemClick);
			// 
			// bbtRulesAdd
			// 
			this.bbtRulesAdd.Caption = "&Add rule...";
			this.bbtRulesAdd.CategoryGuid = new System.Guid("2873fd54-e71f-4c3d-ba6a-0c285470b9a0");
			this.bbtRulesAdd.Id = 6;
			this.bbtRulesAdd.Name = "bbtRulesAdd";
			this.bbtRulesAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtRulesAdd_ItemClick);
			// 
			// bbtRulesEdit
			// 
			this.bbtRulesEdit.Caption = "&Edit rule...";
			this.bbtRulesEdit.CategoryGuid = new System.Guid("2873fd54-e71f-4c3d-ba6a-0c285470b9a0");
			this.bbtRulesEdit.Id = 7;
			this.bbtRulesEdit.Name = "bbtRulesEdit";
			this.bbtRulesEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtRulesEdit_ItemClick);
			// 
			// bbtRulesDelete
			// 
			this.bbtRulesDelete.Caption = "&Delete rule";
			this.bbtRulesDelete.CategoryGuid = new System.Guid("2873fd54-e71f-4c3d-ba6a-0c285470b9a0");
			this.bbtRulesDelete.Id = 8;
			this.bbtRulesDelete.Name = "bbtRulesDelete";
			this.bbtRulesDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtRulesDelete_ItemClick);
			// 
			// bbtParametersEdit
			// 
			this.bbtParametersEdit.Caption = "&Edit parameter...";
			this.bbtParametersEdit.CategoryGuid = new System.Guid("53e6d038-2841-44e1-8014-f422c7e64fa0");
			this.bbtParametersEdit.Id = 9;
			this.bbtParametersEdit.Name = "bbtParametersEdit";
			this.bbtParametersEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtParametersEdit_ItemClick);
			// 
			// bbtValidate
			// 
			this.bbtValidate.Caption = "&Validate all rules";
			this.bbtValidate.CategoryGuid = new System.Guid("3b9afc3f-ae7c-48e4-9ea6-0b4ae3609479");
			this.bbtValidate.Id = 13;
			this.bbtValidate.Name = "bbtValidate";
			this.bbtValidate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtValidate_ItemClick);
			// 
			// bsiExtension
			// 
			this.bsiExtension.Caption = "&Extension";
			this.bsiExtension.CategoryGuid = new System.Guid("3b9afc3f-ae7c-48e4-9ea6-0b4ae3609479");
			this.bsiExtension.Id = 15;
			this.bsiExtension.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									  new DevExpress.XtraBars.LinkPersistInfo(this.bbtLoadRuleCheckerAssembly),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.bbtAssemblyList)});
			this.bsiExtension.Name = "bsiExtension";
			// 
			// bbtLoadRuleCheckerAssembly
			// 
			this.bbtLoadRuleCheckerAssembly.Caption = "&Load rule checker assembly";
			this.bbtLoadRuleCheckerAssembly.CategoryGuid = new System.Guid("4030ffee-3103-4d2f-9656-77525c70ae75");
			this.bbtLoadRuleCheckerAssembly.Id = 16;
			this.bbtLoadRuleCheckerAssembly.Name = "bbtLoadRuleCheckerAssembly";
			this.bbtLoadRuleCheckerAssembly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtLoadRuleCheckerAssembly_ItemClick);
			// 
			// bbtAssemblyList
			// 
			this.bbtAssemblyList.Caption = "&Assembly list";
			this.bbtAssemblyList.CategoryGuid = new System.Guid("4030ffee-3103-4d2f-9656-77525c70ae75");
			this.bbtAssemblyList.Id = 17;
			this.bbtAssemblyList.Name = "bbtAssemblyList";
			this.bbtAssemblyList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtAssemblyList_ItemClick);
			// 
			// bar3
			// 
			this.bar3.BarName = "Object Type IDs";
			this.bar3.DockCol = 1;
			this.bar3.DockRow = 2;
			this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bbtOTIRename),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bbtOTIDelete)});
			this.bar3.Text = "Object Type IDs";
			// 
			// bar4
			// 
			this.bar4.BarName = "Rules";
			this.bar4.DockCol = 2;
			this.bar4.DockRow = 2;
			this.bar4.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bbtRulesAdd),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bbtRulesEdit),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bbtRulesDelete)});
			this.bar4.Offset = 335;
			this.bar4.Text = "Rules";
			// 
			// bar5
			// 
			this.bar5.BarName = "Parameters";
			this.bar5.DockCol = 3;
			this.bar5.DockRow = 2;
			this.bar5.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar5.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bbtParametersEdit)});
			this.bar5.Offset = 520;
			this.bar5.Text = "Parameters";
			// 
			// bar6
			// 
			this.bar6.BarName = "File";
			this.bar6.DockCol = 0;
			this.bar6.DockRow = 2;
			this.bar6.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar6.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bbtOpen),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.bbtFileSave)});
			this.bar6.Text = "File";
			// 
			// gridSubsets
			// 
			this.gridSubsets.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridSubsets.EmbeddedNavigator.Name = "";
			this.gridSubsets.Location = new System.Drawing.Point(2, 25);
			this.gridSubsets.MainView = this.gvSubsets;
			this.gridSubsets.Name = "gridSubsets";
			this.barManager.SetPopupContextMenu(this.gridSubsets, this.pmGridSubSets);
			this.gridSubsets.Size = new System.Drawing.Size(220, 403);
			this.gridSubsets.TabIndex = 4;
			this.gridSubsets.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																									   this.gvSubsets});
			// 
			// gvSubsets
			// 
			this.gvSubsets.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																							 this.colObjectTypeId});
			this.gvSubsets.GridControl = this.gridSubsets;
			this.gvSubsets.Name = "gvSubsets";
			this.gvSubsets.OptionsBehavior.Editable = false;
			this.gvSubsets.OptionsCustomization.AllowFilter = false;
			this.gvSubsets.OptionsCustomization.AllowGroup = false;
			this.gvSubsets.OptionsCustomization.AllowSort = false;
			this.gvSubsets.OptionsDetail.EnableMasterViewMode = false;
			this.gvSubsets.OptionsView.ShowDetailButtons = false;
			this.gvSubsets.OptionsView.ShowFilterPanel = false;
			this.gvSubsets.OptionsView.ShowGroupPanel = false;
			this.gvSubsets.OptionsView.ShowIndicator = false;
			this.gvSubsets.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
																									  new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colObjectTypeId, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gvSubsets.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvSubsets_FocusedRowChanged);
			// 
			// colObjectTypeId
			// 
			this.colObjectTypeId.Caption = "Object type ID";
			this.colObjectTypeId.FieldName = "ObjectTypeId";
			this.colObjectTypeId.Name = "colObjectTypeId";
			this.colObjectTypeId.Visible = true;
			this.colObjectTypeId.VisibleIndex = 0;
			// 
			// pmGridSubSets
			// 
			this.pmGridSubSets.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									   new DevExpress.XtraBars.LinkPersistInfo(this.bbtOTIRename),
																									   new DevExpress.XtraBars.LinkPersistInfo(this.bbtOTIDelete)});
			this.pmGridSubSets.Manager = this.barManager;
			this.pmGridSubSets.Name = "pmGridSubSets";
			// 
			// gridRules
			// 
			this.gridRules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRules.EmbeddedNavigator.Name = "";
			this.gridRules.Location = new System.Drawing.Point(2, 25);
			this.gridRules.MainView = this.gvRules;
			this.gridRules.Name = "gridRules";
			this.barManager.SetPopupContextMenu(this.gridRules, this.pmGridRules);
			this.gridRules.Size = new System.Drawing.Size(542, 200);
			this.gridRules.TabIndex = 5;
			this.gridRules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																									  this.gvRules});
			// 
			// gvRules
			// 
			this.gvRules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																						   this.colRuleChecker,
																						   this.colViewName,
																						   this.colKey,
																						   this.colTechnicalComment,
																						   this.colErrorInfoTemplate});
			this.gvRules.GridControl = this.gridRules;
			this.gvRules.Name = "gvRules";
			this.gvRules.OptionsBehavior.Editable = false;
			this.gvRules.OptionsCustomization.AllowFilter = false;
			this.gvRules.OptionsCustomization.AllowGroup = false;
			this.gvRules.OptionsCustomization.AllowSort = false;
			this.gvRules.OptionsDetail.EnableMasterViewMode = false;
			this.gvRules.OptionsView.ShowDetailButtons = false;
			this.gvRules.OptionsView.ShowFilterPanel = false;
			this.gvRules.OptionsView.ShowGroupPanel = false;
			this.gvRules.OptionsView.ShowIndicator = false;
			this.gvRules.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvRules_FocusedRowChanged);
			this.gvRules.DoubleClick += new System.EventHandler(this.gvRules_DoubleClick);
			// 
			// colRuleChecker
			// 
			this.colRuleChecker.Caption = "Rule type";
			this.colRuleChecker.FieldName = "RuleChecker";
			this.colRuleChecker.Name = "colRuleChecker";
			this.colRuleChecker.OptionsColumn.AllowSize = false;
			this.colRuleChecker.OptionsColumn.FixedWidth = true;
			this.colRuleChecker.Visible = true;
			this.colRuleChecker.VisibleIndex = 0;
			// 
			// colViewName
			// 
			this.colViewName.Caption = "Name";
			this.colViewName.FieldName = "ViewName";
			this.colViewName.Name = "colViewName";
			this.colViewName.Visible = true;
			this.colViewName.VisibleIndex = 1;
			// 
			// colKey
			// 
			this.colKey.Caption = "Key";
			this.colKey.FieldName = "Key";
			this.colKey.Name = "colKey";
			this.colKey.Visible = true;
			this.colKey.VisibleIndex = 2;
			// 
			// colTechnicalComment
			// 
			this.colTechnicalComment.Caption = "Technical comment";
			this.colTechnicalComment.FieldName = "TechnicalComment";
			this.colTechnicalComment.Name = "colTechnicalComment";
			this.colTechnicalComment.Visible = true;
			this.colTechnicalComment.VisibleIndex = 3;
			// 
			// colErrorInfoTemplate
			// 
			this.colErrorInfoTemplate.Caption = "Error info template";
			this.colErrorInfoTemplate.FieldName = "ErrorInfoTemplate";
			this.colErrorInfoTemplate.Name = "colErrorInfoTemplate";
			this.colErrorInfoTemplate.Visible = true;
			this.colErrorInfoTemplate.VisibleIndex = 4;
			// 
			// pmGridRules
			// 
			this.pmGridRules.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									  new DevExpress.XtraBars.LinkPersistInfo(this.bbtRulesAdd),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.bbtRulesEdit),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.bbtRulesDelete)});
			this.pmGridRules.Manager = this.barManager;
			this.pmGridRules.Name = "pmGridRules";
			// 
			// gridParameters
			// 
			this.gridParameters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridParameters.EmbeddedNavigator.Name = "";
			this.gridParameters.Location = new System.Drawing.Point(2, 25);
			this.gridParameters.MainView = this.gvParameters;
			this.gridParameters.Name = "gridParameters";
			this.barManager.SetPopupContextMenu(this.gridParameters, this.pmGridParameters);
			this.gridParameters.Size = new System.Drawing.Size(542, 173);
			this.gridParameters.TabIndex = 6;
			this.gridParameters.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										  this.gvParameters});
			// 
			// gvParameters
			// 
			this.gvParameters.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																								this.colParameterTypeId,
																								this.colName,
																								this.colValue});
			this.gvParameters.GridControl = this.gridParameters;
			this.gvParameters.Name = "gvParameters";
			this.gvParameters.OptionsBehavior.Editable = false;
			this.gvParameters.OptionsCustomization.AllowFilter = false;
			this.gvParameters.OptionsCustomization.AllowGroup = false;
			this.gvParameters.OptionsCustomization.AllowSort = false;
			this.gvParameters.OptionsDetail.EnableMasterViewMode = false;
			this.gvParameters.OptionsView.ShowDetailButtons = false;
			this.gvParameters.OptionsView.ShowFilterPanel = false;
			this.gvParameters.OptionsView.ShowGroupPanel = false;
			this.gvParameters.OptionsView.ShowIndicator = false;
			this.gvParameters.DoubleClick += new System.EventHandler(this.gvParameters_DoubleClick);
			// 
			// colParameterTypeId
			// 
			this.colParameterTypeId.Caption = "Type";
			this.colParameterTypeId.FieldName = "ParameterTypeId";
			this.colParameterTypeId.Name = "colParameterTypeId";
			this.colParameterTypeId.OptionsColumn.AllowSize = false;
			this.colParameterTypeId.OptionsColumn.FixedWidth = true;
			this.colParameterTypeId.Visible = true;
			this.colParameterTypeId.VisibleIndex = 0;
			// 
			// colName
			// 
			this.colName.Caption = "Name";
			this.colName.FieldName = "Name";
			this.colName.Name = "colName";
			this.colName.Visible = true;
			this.colName.VisibleIndex = 1;
			// 
			// colValue
			// 
			this.colValue.Caption = "Value";
			this.colValue.FieldName = "Value";
			this.colValue.Name = "colValue";
			this.colValue.Visible = true;
			this.colValue.VisibleIndex = 2;
			// 
			// pmGridParameters
			// 
			this.pmGridParameters.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																										  new DevExpress.XtraBars.LinkPersistInfo(this.bbtParametersEdit)});
			this.pmGridParameters.Manager = this.barManager;
			this.pmGridParameters.Name = "pmGridParameters";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "XML files|*.xml|All files|*.*";
			this.openFileDialog.Title = "Open a rules file";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gridSubsets);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(2);
			this.panel1.Size = new System.Drawing.Size(224, 430);
			this.panel1.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.Dock = System.Windows.Forms.DockStyle.Top;
			this.label3.Location = new System.Drawing.Point(2, 2);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(220, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "Object Type IDs";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Controls.Add(this.splitter1);
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 49);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(773, 430);
			this.panel2.TabIndex = 8;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Controls.Add(this.splitter2);
			this.panel3.Controls.Add(this.panel5);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(227, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(546, 430);
			this.panel3.TabIndex = 8;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.gridRules);
			this.panel4.Controls.Add(this.label2);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Padding = new System.Windows.Forms.Padding(2);
			this.panel4.Size = new System.Drawing.Size(546, 227);
			this.panel4.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(2, 2);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(542, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "Rules";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 227);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(546, 3);
			this.splitter2.TabIndex = 2;
			this.splitter2.TabStop = false;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.gridParameters);
			this.panel5.Controls.Add(this.label1);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel5.Location = new System.Drawing.Point(0, 230);
			this.panel5.Name = "panel5";
			this.panel5.Padding = new System.Windows.Forms.Padding(2);
			this.panel5.Size = new System.Drawing.Size(546, 200);
			this.panel5.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(2, 2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(542, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "Parameters";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(224, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 430);
			this.splitter1.TabIndex = 9;
			this.splitter1.TabStop = false;
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "xml";
			this.saveFileDialog.Filter = "XML files|*.xml|All files|*.*";
			this.saveFileDialog.Title = "Save rule file as ...";
			// 
			// openDllDialog
			// 
			this.openDllDialog.AddExtension = false;
			this.openDllDialog.Filter = "DLL files|*.dll";
			this.openDllDialog.Title = "Open rule checker assembly";
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(773, 502);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "MainForm";
			this.Text = "Form1";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridSubsets)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSubsets)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pmGridSubSets)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pmGridRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pmGridParameters)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public MainForm()
		{
			InitializeComponent();

			// The list must exist before ReadExternalAssemblies fills it. The assemblies are
			// loaded before any rule set exists, so their checkers are registered before a rule
			// set is created or opened. A load error other than a missing file propagates out of
			// the constructor.
			externalAssemblies = new StringCollection();
			ReadExternalAssemblies();
			LoadRuleCheckerAssemblies(externalAssemblies);
			// Set through the field, so no title update happens here; CreateNewFile sets the title
			// through the properties.
			filename = String.Empty;

			// Starts with an empty, unnamed rule set, so ruleSet is non-null from here on except
			// briefly inside the file methods.
			CreateNewFile();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the components container; the finalizer path goes
			// straight to the base class.
			if (disposing)
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region [Main]

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Application.Run shows the form and runs the message loop until it closes; the common
			// file dialogs used here need the single-threaded apartment set by STAThread.
			Application.Run(new MainForm());
		}

		#endregion

		#region [Rule checker assembly loading]

		private void LoadRuleCheckerAssembly()
		{
			// A path already in the list is not loaded again, so the same checkers are not
			// registered twice in PlausibilityChecker.RuleCheckers.
			if (openDllDialog.ShowDialog() == DialogResult.OK)
				if (!externalAssemblies.Contains(openDllDialog.FileName))
				{
					DoLoadAssembly(openDllDialog.FileName);
					// The path is recorded only after DoLoadAssembly returns, so a file that fails
					// to load is not remembered.
					externalAssemblies.Add(openDllDialog.FileName);
					// The whole list is rewritten each time, not appended to.
					WriteExternalAssemblies();
				}
		}

		/// <summary>
		/// Assembly.LoadFrom resolves the assembly's dependencies relative to the folder of the
		/// loaded file. The checkers it finds are added to a static registry, so every call adds
		/// new instances to it.
		/// </summary>
		private void DoLoadAssembly(string fileName)
		{
			// See p. 236 of Essential .NET Vol. 1

			// load the rule checker assembly
			Assembly businessRulesAssembly = System.Reflection.Assembly.LoadFrom(fileName);

			// get the active rule checkers. Code from p. 244 of Essential .NET Vol. 1
			Type[] types = null;
			try
			{
				// GetTypes throws ReflectionTypeLoadException when any type in the assembly fails
				// to load.
				types = businessRulesAssembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				// When some types cannot be loaded, ReflectionTypeLoadException still supplies the
				// ones that could, with null entries for the others; the loop below skips the
				// nulls.
				types = e.Types;
			}

			// Every concrete type assignable to RuleChecker that has a public parameterless
			// constructor is instantiated through it and registered globally; the others are
			// skipped, so they cannot stop the load halfway.
			foreach (Type checkerType in types)
			{
				// see p. 234 of Essential .NET Vol.1 for details of binding stuff
				if ((checkerType != null) && (typeof(RuleChecker).IsAssignableFrom(checkerType)) && !checkerType.IsAbstract && (checkerType.GetConstructor(Type.EmptyTypes) != null))
					PlausibilityChecker.RuleCheckers.Add(checkerType.InvokeMember(String.Empty, BindingFlags.CreateInstance, null, null, null) as RuleChecker);
			}
		}

		private void LoadRuleCheckerAssemblies(StringCollection list)
		{
			// Loads each remembered assembly path; a file that no longer exists is skipped
			// silently, while other load errors propagate to the caller.
			foreach (string fileName in list)
			{
				try
				{
					// Each file has its own try block, so a missing file does not stop the files
					// after it. Any other exception ends the loop and skips the remaining entries.
					DoLoadAssembly(fileName);
				}
				catch (FileNotFoundException) 
				{
				}
			}
		}

		/// <summary>
		/// The remembered assembly paths, one a line, under the user's application data folder.
		/// </summary>
		private static string ExternalAssembliesFileName
		{
			// The path is recomputed on each access, giving
			// ApplicationData\RuleEditor\ExternalAssemblies.txt.
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RuleEditor"), "ExternalAssemblies.txt"); }
		}

		/// <summary>
		/// Without the file, the list stays empty. Lines are added as they are read, with no
		/// duplicate check like the one in LoadRuleCheckerAssembly, so a path listed twice is
		/// loaded twice by LoadRuleCheckerAssemblies.
		/// </summary>
		private void ReadExternalAssemblies()
		{
			if (File.Exists(ExternalAssembliesFileName))
				using (StreamReader reader = new StreamReader(ExternalAssembliesFileName))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
						if (line.Length > 0)
							externalAssemblies.Add(line);
				}
		}

		private void WriteExternalAssemblies()
		{
			// CreateDirectory has no effect when the folder already exists, and it is needed
			// before the first write. The StreamWriter then overwrites any existing file.
			Directory.CreateDirectory(Path.GetDirectoryName(ExternalAssembliesFileName));
			using (StreamWriter writer = new StreamWriter(ExternalAssembliesFileName))
				foreach (string fileName in externalAssemblies)
					writer.WriteLine(fileName);
		}
		
		#endregion
		
		#region [Object Types UI]

		/// <summary>
		/// Removes the entry keyed by the selected object type id from the rule set. UpdateSubSets
		/// then refreshes all three grids.
		/// </summary>
		private void DeleteSubSet()
		{
			RuleSubSet subSet = SelectedSubSet;

			if (subSet != null)
				if (MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Are you sure you want to delete the object type id '{0}'?", subSet.ObjectTypeId), "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					ruleSet.Remove(subSet.ObjectTypeId);
					Changed = true;
					UpdateSubSets();
				}
		}

		private void RenameSubSet()
		{
			RuleSubSet subSet = SelectedSubSet;

			if (subSet != null)
				using (QuerySubsetNameDlg dlg = new QuerySubsetNameDlg())
					if (dlg.ChangeObjectTypeId(subSet.ObjectTypeId) == DialogResult.OK)
					{
						// The rule set is keyed by object type id, so the old id must be captured
						// before the rename and the subset removed under that old key, then
						// re-added under the new one.
						string oldObjectId = subSet.ObjectTypeId;
						subSet.ObjectTypeId = dlg.ObjectTypeId;
						ruleSet.Remove(oldObjectId);
						ruleSet.Add(subSet);

						Changed = true;

						UpdateSubSets();
					}
		}

		#endregion

		#region [Rules UI]

		/// <summary>
		/// The dialog may change the pre-filled id, so the subset to focus afterwards is looked up
		/// by rule.ObjectTypeId, not by the previously selected subset.
		/// </summary>
		private void AddRule()
		{
			if (ruleSet != null)
			{
				string objectTypeId = String.Empty;

				// pre-fill the object type id if a subset is selected
				RuleSubSet subSet = SelectedSubSet;
				if (subSet != null)
					objectTypeId = subSet.ObjectTypeId;

				using (EditRuleDlg dlg = new EditRuleDlg())
				{
					Rule rule = dlg.CreateNewRule(objectTypeId);
					if (rule != null)
					{
						ruleSet.Add(rule);
						Changed = true;
						UpdateSubSets();
						// Focuses the subset the rule went into, so that the rules grid shows it,
						// then the newly added rule.
						gvSubsets.FocusedRowHandle = gvSubsets.GetRowHandle(((IList)ruleSet).IndexOf(ruleSet[rule.ObjectTypeId]));
						// Focusing the subset row rebinds the rules grid through
						// gvSubsets_FocusedRowChanged. If that row was already focused,
						// UpdateSubSets has already bound it. Because the rules view is never
						// sorted, the list index can be used directly as the row handle, whereas
						// the sorted subsets view above needs GetRowHandle.
						gvRules.FocusedRowHandle = ((RuleSubSet)gvRules.DataSource).IndexOf(rule);
					}
				}
			}
		}

		/// <summary>
		/// A null result from the dialog leaves the rule set untouched. UpdateSubSets is used
		/// instead of UpdateRules so the subset list is refreshed too, in case the changed rule's
		/// object type id names another subset.
		/// </summary>
		private void EditRule()
		{
			Rule rule = SelectedRule;

			if (rule != null)
				using (EditRuleDlg dlg = new EditRuleDlg())
				{
					Rule changedRule = dlg.ChangeRule(rule);
					if (changedRule != null)
					{
						// The dialog returns a separate rule instance, so the original is removed
						// and the changed one added; adding goes through the rule set, which
						// places the rule in the subset for its object type id.
						ruleSet.Remove(rule);
						ruleSet.Add(changedRule);

						Changed = true;

						UpdateSubSets();
					}
				}
		}

		/// <summary>
		/// Delete rule here
		/// </summary>
		private void DeleteRule()
		{
			Rule rule = SelectedRule;

			if (rule != null)
			{
				if (MessageBox.Show("Are you sure you want to delete the selected rule?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					ruleSet.Remove(rule);
					Changed = true;
					// Only the rules and parameters grids are refreshed; the subsets grid keeps
					// its current binding.
					UpdateRules();
				}
			}
		}
		/// <summary>
		/// Passes false, as the first pass in DoSaveFile does, so this only reports and removes
		/// nothing.
		/// </summary>
		private void ValidateRules()
		{
			if (ruleSet.Validate(false))
				MessageBox.Show("All rules are valid.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageBox.Show("There are some invalid rules, possibly because parameters have not been filled in correctly.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		#endregion

		#region [Parameters]

		/// <summary>
		/// Edit parameter here
		/// </summary>
		private void EditParameter()
		{
			// ChangeParameter edits the parameter in place and returns whether it changed, so the
			// rule set needs no remove and add as in EditRule.
			RuleParameter parameter = SelectedParameter;

			if (parameter != null)
			{
				using (EditParameterDlg dlg = new EditParameterDlg())
					if (dlg.ChangeParameter(parameter))
						Changed = true;

				// Refreshed even when the dialog reports no change.
				UpdateParameters();
			}
		}

		#endregion

		#region [Selection helpers]

		private RuleSubSet SelectedSubSet
		{
			// The focused row handle is mapped back to a data source index because the subsets
			// view sorts by object type id, so view order and list order can differ.
			get { return ruleSet != null && gridSubsets.DataSource != null && gvSubsets.FocusedRowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle ? (RuleSubSet)((IList)ruleSet)[gvSubsets.ViewRowHandleToDataSourceIndex(gvSubsets.FocusedRowHandle)] : null; }
		}

		/// <summary>
		/// The same pattern is used for rules and parameters. Each property returns null when no
		/// rule set exists, the grid is unbound, or no row is focused, for example when the grid is
		/// empty and the handle is InvalidRowHandle. The cast to IList works on the bound
		/// RuleSubSet or RuleParameterSet.
		/// </summary>
		private Rule SelectedRule
		{
			get { return ruleSet != null && gridRules.DataSource != null && gvRules.FocusedRowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle ? (Rule)((IList)gridRules.DataSource)[gvRules.ViewRowHandleToDataSourceIndex(gvRules.FocusedRowHandle)] : null; }
		}

		private RuleParameter SelectedParameter
		{
			get { return ruleSet != null && gridParameters.DataSource != null && gvParameters.FocusedRowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle ? (RuleParameter)((IList)gridParameters.DataSource)[gvParameters.ViewRowHandleToDataSourceIndex(gvParameters.FocusedRowHandle)] : null; }
		}

		#endregion

		#region [UI updating]

		private void UpdateParameters()
		{
			Rule rule = SelectedRule;

			RuleParameterSet set = rule != null ? rule.Parameters : null;
			// Rebinding the same object would not pick up changes to the list, so the existing
			// binding is refreshed instead; null clears the grid when no rule is focused.
			if (gridParameters.DataSource == set)
				gridParameters.RefreshDataSource();
			else
				gridParameters.DataSource = set;
		}

		private void UpdateRules()
		{
			RuleSubSet subSet = SelectedSubSet;
			
			// Same rebind-or-refresh rule as for parameters; every rules update cascades into a
			// parameters update.
			if (gridRules.DataSource == subSet)
				gridRules.RefreshDataSource();
			else
				gridRules.DataSource = subSet;

			UpdateParameters();
		}

		private void UpdateSubSets()
		{
			// Updating subsets cascades to rules and parameters, so this single call refreshes all
			// three grids.
			if (gridSubsets.DataSource == ruleSet)
				gridSubsets.RefreshDataSource();
			else
				gridSubsets.DataSource = ruleSet;

			UpdateRules();
		}


		#endregion

		#region [UI events]
		private void bbtOTIRename_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			RenameSubSet();
		}

		/// <summary>
		/// A change of subset rebinds the rules grid, which in turn rebinds the parameters grid; a
		/// change of rule rebinds only the parameters.
		/// </summary>
		private void gvSubsets_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			UpdateRules();
		}

		private void gvRules_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			UpdateParameters();
		}

		private void bbtFileSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SaveFile();
		}

		private void bbtFileClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// If the user cancels the close or the save fails, ruleSet stays set and CreateNewFile
			// does nothing, so the current rule set remains open.
			CloseFile();
			CreateNewFile();
		}

		private void bbtFileSaveAs_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SaveFileAs();
		}

		private void bbtOTIDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			DeleteSubSet();
		}

		private void bbtOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			OpenFile();
		}

		private void bbtRulesAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			AddRule();
		}

		private void bbtRulesEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			EditRule();
		}

		private void bbtRulesDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			DeleteRule();
		}

		private void bbtParametersEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			EditParameter();
		}

		private void bbtValidate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ValidateRules();
		}

		private void gvRules_DoubleClick(object sender, System.EventArgs e)
		{
			EditRule();
		}

		private void gvParameters_DoubleClick(object sender, System.EventArgs e)
		{
			EditParameter();
		}

		private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Close raises Closing, so Exit goes through the same unsaved-changes prompt in
			// MainForm_Closing.
			Close();
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Answering No falls through the switch with e.Cancel left false, so the edits are
			// discarded and the form closes.
			if (ruleSet != null && Changed)
			{
				switch (MessageBox.Show("You have unsaved changes which will be lost if you don't save them first. Do you want to save changes before closing the application?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
				{
					case DialogResult.Cancel:
						e.Cancel = true;
						break;

					case DialogResult.Yes:
						SaveFile();
						// SaveFile leaves Changed true when the save dialog is cancelled or the
						// user declines to strip invalid rules, so the close is cancelled rather
						// than losing the edits.
						if (Changed) // something went wrong with validation
							e.Cancel = true;
						break;
				}
			}
		}

		private void bbtLoadRuleCheckerAssembly_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			LoadRuleCheckerAssembly();
		}

		private void bbtAssemblyList_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			using(EditExternalAssembliesDlg dlg = new EditExternalAssembliesDlg())
			{
				dlg.EditCollection(externalAssemblies);
			}
			// The list is written back however the dialog was closed.
			WriteExternalAssemblies();
		}
		#endregion

		#region [File support]

		private void OpenFile()
		{
			// CloseFile leaves ruleSet non-null when the user cancels or the save fails, and in
			// that case no open dialog is shown.
			CloseFile();

			if (ruleSet == null)
			{
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The RuleSet constructor is given the chosen path to load from. Filename and
					// Changed are then set through their properties so the title shows the new
					// file without the asterisk.
					ruleSet = new RuleSet(openFileDialog.FileName);
					Filename = openFileDialog.FileName;
					Changed = false;
					UpdateSubSets();
				}

				// If the open dialog was cancelled, an empty rule set is created so the form never
				// stays without one.
				if (ruleSet == null)
					CreateNewFile();
			}
		}

		private void SaveFile()
		{
			// Nothing is written when the rule set is unchanged, so Save on a clean file does
			// nothing.
			if (ruleSet != null && Changed)
			{
				// An empty filename marks a rule set that has never been saved, which needs a
				// target chosen first.
				if (filename == String.Empty)
					SaveFileAs();
				else
					DoSaveFile(filename);
			}
		}

		private void SaveFileAs()
		{
			if (ruleSet != null)
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					// Filename is updated before saving. If the user then declines to strip
					// invalid rules in DoSaveFile, the form already shows the new path even though
					// nothing was written to it.
					Filename = saveFileDialog.FileName;
					DoSaveFile(filename);
				}
		}

		/// <summary>
		/// For example, with three rules of which one is invalid, the first check fails. Answering
		/// Yes removes that rule and writes the remaining two; answering No writes nothing and
		/// leaves Changed true.
		/// </summary>
		private void DoSaveFile(string filename)
		{
			if (ruleSet != null)
			{
				// A first pass with false only checks; only after the user agrees does the pass
				// with true remove invalid rules, so nothing is stripped from a rule set the user
				// chose not to save.
				if (!ruleSet.Validate(false))
					if (MessageBox.Show("There are some invalid rules in the file, possibly because parameters have not been filled in correctly. If the file is saved now, these invalid rules will be stripped from the file automatically.\nAre you sure you want to save now and have the invalid rules deleted?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						ruleSet.Validate(true); // strip out the bad rules
					else
						return;

				// Changed is cleared only after SaveToFile returns; if it throws, the rule set
				// stays marked as modified.
				ruleSet.SaveToFile(filename);
				Changed = false;
			}
		}

		/// <summary>
		/// When it succeeds, ruleSet is null on return, and callers follow with a load or
		/// CreateNewFile.
		/// </summary>
		private void CloseFile()
		{
			if (ruleSet != null)
			{
				if (Changed)
				{
					DialogResult result = MessageBox.Show("Do you want to save changes to this file first?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Cancel)
						return;

					if (result == DialogResult.Yes)
					{
						SaveFile();
						// Same check as on form closing: if Changed is still true the save did not
						// happen, so the current rule set is kept open instead of being discarded.
						if (Changed) // saving was cancelled or failed
							return;
					}
				}

				Filename = String.Empty;
				Changed = false;
				this.ruleSet = null;

				// With ruleSet null, SelectedSubSet and SelectedRule become null, so this call
				// unbinds all three grids.
				UpdateSubSets();
			}
		}

		private void CreateNewFile()
		{
			// Does nothing while a rule set is still open, so after a cancelled close the existing
			// rule set is kept.
			if (ruleSet == null)
			{
				// The grids are not rebound here; they stay as they are until the next
				// UpdateSubSets, such as the one in AddRule.
				this.ruleSet = new RuleSet();
				Filename = String.Empty;
				Changed = false;
			}
		}

		public string Filename
		{
			get { return filename; }
			// Going through this setter keeps the title in step; assigning the field directly, as
			// the constructor does, skips that.
			set
			{
				filename = value;
				UpdateTitle();
			}
		}

		public bool Changed
		{
			get { return changed; }
			// Every edit sets this to true. Opening, saving, closing and creating a file reset it
			// to false, and each assignment redraws the title.
			set 
			{ 
				changed = value;
				UpdateTitle();
			}
		}

		private void UpdateTitle()
		{
			// For example, an unsaved edit of rules.xml shows "Rule editor - rules.xml*", and a
			// file never saved shows "Rule editor - <new file>".
			this.Text = String.Format(CultureInfo.CurrentCulture, "Rule editor - {0}{1}", Filename.Length > 0 ? Path.GetFileName(Filename) : "<new file>", Changed ? "*" : String.Empty);
		}

		#endregion

		/// <summary>
		/// Only the rules grid is checked. The subsets and parameters context menus are shown
		/// wherever the user right-clicks.
		/// </summary>
		private void barManager_QueryShowPopupMenu(object sender, DevExpress.XtraBars.QueryShowPopupMenuEventArgs e)
		{
			if (e.Control == this.gridRules)
			{
				DevExpress.XtraGrid.Views.Grid.GridView view = this.gridRules.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
				// CalcHitInfo expects client coordinates, so the current screen mouse position is
				// converted relative to the rules grid.
				DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(this.gridRules.PointToClient(Control.MousePosition));

				// The rules context menu is suppressed when right-clicking the column header
				// panel.
				if (hitInfo.InColumnPanel)
				{
					e.Cancel = true;
				}
			}

		}
	}
}
