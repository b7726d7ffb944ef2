/*
 * Shows one plausibility-check Result in a modal dialog with three tabs: general fields, a list of
 * result details and a text report. A caller constructs the form and then calls ShowResult, which
 * fills every tab from the result and blocks until the dialog closes. Picking a detail shows its
 * Value in the property grid, and the copy button puts the report text on the clipboard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.Gui.Panels;
using DevExpress.XtraEditors.Repository;
using System.Runtime.Serialization.Formatters.Soap;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling
{
	public class ResultForm : Form
  {
    private ListBoxControl lbDetails;
    private PropertyGrid propertyGrid;
    private TabControl tabControl;
    private TabPage tpResultDetails;
    private DividerPanel dividerPanel1;
    private SimpleButton btClose;
    private Splitter splitter1;
    private TabPage tpReport;
    private MemoEdit meReport;
    private Label label1;
    private SimpleButton btCopy;
    private TextEdit edStatus;
    private TextEdit edFailureReason;
    private MemoEdit meErrorInfo;
    private Label label2;
    private Label label3;
    private Label label4;
    private MemoEdit meTechnicalComment;
    private MemoEdit meRuleCheckerDescription;
    private Label label5;
    private Label label6;
    private TabPage tpGeneral;

    private System.ComponentModel.Container components;

    public ResultForm()
    {
      InitializeComponent();
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Sizes, positions and captions come from the form's resource file through ApplyResources, so
    /// only event wiring and read-only flags are set here.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultForm));
      this.propertyGrid = new System.Windows.Forms.PropertyGrid();
      this.lbDetails = new DevExpress.XtraEditors.ListBoxControl();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tpGeneral = new System.Windows.Forms.TabPage();
      this.meRuleCheckerDescription = new DevExpress.XtraEditors.MemoEdit();
      this.meTechnicalComment = new DevExpress.XtraEditors.MemoEdit();
      this.meErrorInfo = new DevExpress.XtraEditors.MemoEdit();
      this.edFailureReason = new DevExpress.XtraEditors.TextEdit();
      this.edStatus = new DevExpress.XtraEditors.TextEdit();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.tpResultDetails = new System.Windows.Forms.TabPage();
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.tpReport = new System.Windows.Forms.TabPage();
      this.btCopy = new DevExpress.XtraEditors.SimpleButton();
      this.label1 = new System.Windows.Forms.Label();
      this.meReport = new DevExpress.XtraEditors.MemoEdit();
      this.btClose = new DevExpress.XtraEditors.SimpleButton();
      this.dividerPanel1 = new Bravilia.Util.Gui.Panels.DividerPanel();
      ((System.ComponentModel.ISupportInitialize)(this.lbDetails)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tpGeneral.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.meRuleCheckerDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.meTechnicalComment.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.meErrorInfo.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edFailureReason.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edStatus.Properties)).BeginInit();
      this.tpResultDetails.SuspendLayout();
      this.tpReport.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.meReport.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dividerPanel1)).BeginInit();
      this.SuspendLayout();
      // 
      // propertyGrid
      // 
      resources.ApplyResources(this.propertyGrid, "propertyGrid");
      this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
      this.propertyGrid.Name = "propertyGrid";
      this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
      this.propertyGrid.ToolbarVisible = false;
      // 
      // lbDetails
      // 
      resources.ApplyResources(this.lbDetails, "lbDetails");
      this.lbDetails.ItemHeight = 15;
      this.lbDetails.Name = "lbDetails";
      this.lbDetails.SelectedIndexChanged += new System.EventHandler(this.lbDetails_SelectedIndexChanged);
      // 
      // tabControl
      // 
      resources.ApplyResources(this.tabControl, "tabControl");
      this.tabControl.Controls.Add(this.tpGeneral);
      this.tabControl.Controls.Add(this.tpResultDetails);
      this.tabControl.Controls.Add(this.tpReport);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      // 
      // tpGeneral
      // 
      this.tpGeneral.Controls.Add(this.meRuleCheckerDescription);
      this.tpGeneral.Controls.Add(this.meTechnicalComment);
      this.tpGeneral.Controls.Add(this.meErrorInfo);
      this.tpGeneral.Controls.Add(this.edFailureReason);
      this.tpGeneral.Controls.Add(this.edStatus);
      this.tpGeneral.Controls.Add(this.label4);
      this.tpGeneral.Controls.Add(this.label3);
      this.tpGeneral.Controls.Add(this.label2);
      this.tpGeneral.Controls.Add(this.label6);
      this.tpGeneral.Controls.Add(this.label5);
      resources.ApplyResources(this.tpGeneral, "tpGeneral");
      this.tpGeneral.Name = "tpGeneral";
      // 
      // meRuleCheckerDescription
      // 
      resources.ApplyResources(this.meRuleCheckerDescription, "meRuleCheckerDescription");
      this.meRuleCheckerDescription.Name = "meRuleCheckerDescription";
      this.meRuleCheckerDescription.Properties.ReadOnly = true;
      // 
      // meTechnicalComment
      // 
      resources.ApplyResources(this.meTechnicalComment, "meTechnicalComment");
      this.meTechnicalComment.Name = "meTechnicalComment";
      this.meTechnicalComment.Properties.ReadOnly = true;
      // 
      // meErrorInfo
      // 
      resources.ApplyResources(this.meErrorInfo, "meErrorInfo");
      this.meErrorInfo.Name = "meErrorInfo";
      this.meErrorInfo.Properties.ReadOnly = true;
      // 
      // edFailureReason
      // 
      resources.ApplyResources(this.edFailureReason, "edFailureReason");
      this.edFailureReason.Name = "edFailureReason";
      this.edFailureReason.Properties.ReadOnly = true;
      // 
      // edStatus
      // 
      resources.ApplyResources(this.edStatus, "edStatus");
      this.edStatus.Name = "edStatus";
      this.edStatus.Properties.ReadOnly = true;
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // tpResultDetails
      // 
      this.tpResultDetails.Controls.Add(this.propertyGrid);
      this.tpResultDetails.Controls.Add(this.splitter1);
      this.tpResultDetails.Controls.Add(this.lbDetails);
      resources.ApplyResources(this.tpResultDetails, "tpResultDetails");
      this.tpResultDetails.Name = "tpResultDetails";
      // 
      // splitter1
      // 
      resources.ApplyResources(this.splitter1, "splitter1");
      this.splitter1.Name = "splitter1";
      this.splitter1.TabStop = false;
      // 
      // tpReport
      // 
      this.tpReport.Controls.Add(this.btCopy);
      this.tpReport.Controls.Add(this.label1);
      this.tpReport.Controls.Add(this.meReport);
      resources.ApplyResources(this.tpReport, "tpReport");
      this.tpReport.Name = "tpReport";
      // 
      // btCopy
      // 
      resources.ApplyResources(this.btCopy, "btCopy");
      this.btCopy.Name = "btCopy";
      this.btCopy.Click += new System.EventHandler(this.btCopy_Click);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // meReport
      // 
      resources.ApplyResources(this.meReport, "meReport");
      this.meReport.Name = "meReport";
      this.meReport.Properties.ReadOnly = true;
      // 
      // btClose
      // 
      resources.ApplyResources(this.btClose, "btClose");
      this.btClose.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btClose.Name = "btClose";
      // 
      // dividerPanel1
      // 
      this.dividerPanel1.AdvancedBrush.Angle = 0F;
      this.dividerPanel1.AdvancedBrush.EndColor = System.Drawing.Color.Black;
      this.dividerPanel1.AdvancedBrush.StartColor = System.Drawing.Color.Red;
      resources.ApplyResources(this.dividerPanel1, "dividerPanel1");
      this.dividerPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
      this.dividerPanel1.Name = "dividerPanel1";
      // 
      // ResultForm
      // 
      this.AcceptButton = this.btClose;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.dividerPanel1);
      this.Controls.Add(this.btClose);
      this.Controls.Add(this.tabControl);
      this.Name = "ResultForm";
      ((System.ComponentModel.ISupportInitialize)(this.lbDetails)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tpGeneral.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.meRuleCheckerDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.meTechnicalComment.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.meErrorInfo.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edFailureReason.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edStatus.Properties)).EndInit();
      this.tpResultDetails.ResumeLayout(false);
      this.tpReport.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.meReport.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dividerPanel1)).EndInit();
      this.ResumeLayout(false);

    }

    public void ShowResult(Result result)
    {
      // Enum.GetName yields null for a value outside its enum, which leaves that box empty.
      edStatus.Text = Enum.GetName(typeof(ResultStatus), result.Status);
      edFailureReason.Text = Enum.GetName(typeof(FailureReason), result.FailureReason);
      meErrorInfo.Text = result.ErrorInfo;
      meTechnicalComment.Text = result.Rule.TechnicalComment;
      meRuleCheckerDescription.Text = result.RuleChecker.Description;

      //reports-----------------------------------
      SoapFormatter formatter = new SoapFormatter();
      // The report is the whole result graph written by SoapFormatter as SOAP XML and decoded as
      // UTF-8; Serialize throws if any object in the graph is not serializable.
      MemoryStream stream = new MemoryStream();

      formatter.Serialize(stream, result);
      meReport.Text = Encoding.UTF8.GetString(stream.ToArray());
      //reports-----------------------------------

      //details-----------------------------------
      lbDetails.DataSource = result.Details;
      //------------------------------------------

      tabControl.SelectedTab = tpGeneral;
      // Blocks until the close button, whose DialogResult is OK, or the window frame ends the
      // dialog.
      this.ShowDialog();
    }

    private void lbDetails_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.propertyGrid.SelectedObject = ((ResultDetail)this.lbDetails.SelectedItem).Value;
    }

    private void btCopy_Click(object sender, System.EventArgs e)
    {
      // Passing true keeps the text on the clipboard after the application exits.
      Clipboard.SetDataObject(this.meReport.Text, true);      
    }
  }
}
