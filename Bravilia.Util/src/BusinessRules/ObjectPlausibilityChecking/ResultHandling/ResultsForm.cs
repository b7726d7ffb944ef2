/*
 * Dialog that lists the results of a plausibility check, each with a pass or fail icon, and opens
 * a detail dialog for a double-clicked entry. ShowResultSet fills the list from a ResultSet and
 * then shows the form modally. list_DoubleClick reads the Result back from the selected item and
 * passes it to a ResultForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.Gui.Panels;
using Bravilia.Util.Gui.DevExpressExtensions;
using DevExpress.XtraEditors;
using Bravilia.Util.Gui.DevExpressExtensions.XtraEditors;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling
{
	public class ResultsForm : System.Windows.Forms.Form
	{
        private Bravilia.Util.Gui.Panels.InfoPanel infoPanel1;
        private DevExpress.XtraEditors.SimpleButton btClose;
        private Bravilia.Util.Gui.DevExpressExtensions.XtraEditors.InfoPanelListBox list;
        private System.Windows.Forms.ImageList imageList;
        private Bravilia.Util.Gui.Panels.DividerPanel dividerPanel1;
        /// <summary>
        /// Holds imageList, because it was created with this container, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

		public ResultsForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Must be in last place at this method!
            // Makes e.g. visual inheritance possible!
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultsForm));
            this.infoPanel1 = new Bravilia.Util.Gui.Panels.InfoPanel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.list = new Bravilia.Util.Gui.DevExpressExtensions.XtraEditors.InfoPanelListBox();
            this.btClose = new DevExpress.XtraEditors.SimpleButton();
            this.dividerPanel1 = new Bravilia.Util.Gui.Panels.DividerPanel();
            ((System.ComponentModel.ISupportInitialize)(this.list)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dividerPanel1)).BeginInit();
            this.SuspendLayout();
            // 
            // infoPanel1
            // 
            resources.ApplyResources(this.infoPanel1, "infoPanel1");
            this.infoPanel1.CausesValidation = true;
            this.infoPanel1.LeftImage = ((System.Drawing.Image)(resources.GetObject("infoPanel1.LeftImage")));
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            // 
            // list
            // 
            resources.ApplyResources(this.list, "list");
            this.list.ItemHeight = 15;
            this.list.Name = "list";
            this.list.SelectionColor = System.Drawing.SystemColors.Info;
            this.list.DoubleClick += new System.EventHandler(this.list_DoubleClick);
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
            // ResultsForm
            // 
            this.AcceptButton = this.btClose;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dividerPanel1);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.list);
            this.Controls.Add(this.infoPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResultsForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.list)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dividerPanel1)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Image 0 of imageList marks a passed result and image 1 any other status. Each item's Tag
        /// keeps its Result for the double-click. The call blocks until the dialog closes.
        /// </summary>
        public void ShowResultSet(ResultSet results)
        {
            foreach (Result result in results)
            {
                // The rule's view name becomes the item's caption and the error info its detail
                // text.
                InfoPanelListBoxItem item = new InfoPanelListBoxItem(result.Rule.ViewName, result.ErrorInfo, imageList.Images[result.Status == ResultStatus.Pass ? 0 : 1], null);
                item.Tag = result;
                // Items are appended to whatever the list already holds.
                list.Items.Add(item);
            }
            ShowDialog();
        }

        private void list_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no item selected does nothing.
            if (list.SelectedIndex != -1)
            {
                // The using block disposes the detail form once ShowResult returns.
                using (ResultForm resultForm = new ResultForm())
                {
                    // The casts hold because ShowResultSet adds only InfoPanelListBoxItems whose
                    // Tag is a Result.
                    resultForm.ShowResult((Result)((InfoPanelListBoxItem)list.SelectedItem).Tag);
                }
            }
        }
	}
}
