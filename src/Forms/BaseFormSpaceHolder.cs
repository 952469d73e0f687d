/*
 * Hosts a module's forms below a header button panel and a title bar. Assigning Module subscribes
 * to the module's activation events and calls the overridable Init. Those events then rewrite the
 * title from the sender's module or function name. Child forms are added through FormContainer,
 * refreshed by RefreshData, and torn down by ClearResource, which runs clearForms on the control's
 * UI thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using Communication.Module;
using Communication.Function;
using BaseImplementModule.Commons.Module;
using BaseImplementModule.Commons.Forms;
using PanelControl.Controls.Windows;


namespace BaseImplementModule.Commons.Forms
{
    public class BaseFormSpaceHolder : UserControl
    {
        public BaseFormSpaceHolder()
        {
            InitializeComponent();
            
        }
        public BaseFormSpaceHolder(AbstractModule module)
        {
            // InitializeComponent runs first, so the title label exists before Init or the event
            // handlers can touch it.
            InitializeComponent();
            this.Module = module;
        }
        #region dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Member
        private System.ComponentModel.IContainer components = null;
        private AbstractModule module=null;
        private String functionName = "";
        private String moduleName = "";
        #endregion
        #region Component
        public HeaderPanel headerPanel_FunctionButton;
        private System.Windows.Forms.Panel panel_Title;
        private System.Windows.Forms.Label lb_FunctionTitle;
        #endregion

        #region Properties

        public AbstractModule Module
        {
            get { return this.module; }
            set
            {
                module = value;
                // Each non-null assignment adds a fresh pair of handlers and calls Init again.
                // Assigning null leaves earlier subscriptions in place.
                if (module != null)
                {
                    this.Module.OnActiveFunction += new EventHandler(Module_OnActiveFunction);
                    this.Module.OnActiveModule += new EventHandler(Module_OnActiveModule);
                    Init();

                }
            }
        }


        [Category("Appearance"), Description("Header Panel Visiable"), DefaultValue(true)]
        public bool HeaderPanelVisiable
        {
            get { return headerPanel_FunctionButton.Visible; }
            set { headerPanel_FunctionButton.Visible = value; }
        }

        [Category("Appearance"), Description("Header Panel Visiable"), DefaultValue(true)]
        public bool TitleVisiable
        {
            get { return panel_Title.Visible; }
            set { panel_Title.Visible = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Hook for subclasses. It runs from the Module setter once a non-null module is stored and
        /// its events are wired.
        /// </summary>
        public virtual void Init()
        {
        }



        /// <summary>
        /// Where addControl and clearForms add and remove forms. By default this is the whole
        /// Controls collection, including the header and title panels. Subclasses can override it
        /// to use another container.
        /// </summary>
        public virtual Control.ControlCollection FormContainer
        {
            get { return this.Controls; }
        }

        #endregion

        //do thong bao module
        private void Module_OnActiveModule(object sender, EventArgs e)
        {
            // Senders that are not IModule are ignored, leaving the title unchanged.
            IModule imd = sender as IModule;
            if (imd != null)
            {
                moduleName = imd.ModuleName;
                setModuleTitle();
            }
        }
        //do thong bao chuc nang
        private void Module_OnActiveFunction(object sender, EventArgs e)
        {
            IFunction iff=sender as IFunction;
            if (iff != null)
            {
                functionName = iff.FunctionName;
                setModuleTitle();
            }
        }
        //thiet ket lai title cua module
        private void setModuleTitle()
        {
            // Both parts start empty, so before any function is active a module named X shows the
            // title "X - ".
            lb_FunctionTitle.Text = moduleName + " - " + functionName;
        }

        public virtual void RefreshData()
        {
            // Scans this.Controls rather than FormContainer, so forms in an overridden container
            // are not reached here.
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is BaseForm)
                {
                    BaseForm abf = Controls[i] as BaseForm;
                    abf.RefreshData();
                }
            }
        }
        public virtual void addControl(UserControl control)
        {
            FormContainer.Add(control);
        }

        public void ClearResource()
        {
            try
            {
                // Invoke runs clearForms synchronously on the thread that owns the control's
                // handle. Any exception, including one raised when no handle exists yet, is
                // swallowed.
                this.Invoke(new NonParam(clearForms));
            }
            catch
            {
            }
        }

        /// <summary>
        /// clear forms
        /// </summary>
        public virtual void clearForms()
        {
            BaseForm bf = null;
            // Walks backward because disposing a child removes it from its parent's collection,
            // which would shift the later indices in a forward loop.
            for (int i = FormContainer.Count - 1; i >= 0; i--)
            {
                bf = FormContainer[i] as BaseForm;
                // BaseForm children get cleanEventHandler before disposal; other controls are only
                // disposed.
                if (bf != null)
                    bf.cleanEventHandler();
                FormContainer[i].Dispose();
            }
            //xoa het
            FormContainer.Clear();
        }

        #region UserEvent
        private void BaseFormSpaceHolder_Load(object sender, EventArgs e)
        {

        }
        private void BaseFormSpaceHolder_Resize(object sender, EventArgs e)
        {
            // Repaints the top-docked header on resize so its drawing follows the new width.
            headerPanel_FunctionButton.Invalidate();
        }
        #endregion


        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.headerPanel_FunctionButton = new PanelControl.Controls.Windows.HeaderPanel();
            this.panel_Title = new System.Windows.Forms.Panel();
            this.lb_FunctionTitle = new System.Windows.Forms.Label();
            this.panel_Title.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel_FunctionButton
            // 
            this.headerPanel_FunctionButton.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.headerPanel_FunctionButton.BorderStyle = PanelControl.Controls.BorderStyles.ThreeD;
            this.headerPanel_FunctionButton.CaptionBeginColor = System.Drawing.SystemColors.InactiveCaption;
            this.headerPanel_FunctionButton.CaptionEndColor = System.Drawing.SystemColors.ActiveCaption;
            this.headerPanel_FunctionButton.CaptionGradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.headerPanel_FunctionButton.CaptionHeight = 19;
            this.headerPanel_FunctionButton.CaptionPosition = PanelControl.Controls.CaptionPositions.Left;
            this.headerPanel_FunctionButton.CaptionText = "";
            this.headerPanel_FunctionButton.CaptionVisible = false;
            this.headerPanel_FunctionButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel_FunctionButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.headerPanel_FunctionButton.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.headerPanel_FunctionButton.GradientEnd = System.Drawing.Color.WhiteSmoke;
            this.headerPanel_FunctionButton.GradientStart = System.Drawing.Color.WhiteSmoke;
            this.headerPanel_FunctionButton.Location = new System.Drawing.Point(0, 0);
            this.headerPanel_FunctionButton.Name = "headerPanel_FunctionButton";
            this.headerPanel_FunctionButton.PanelIcon = null;
            this.headerPanel_FunctionButton.PanelIconVisible = false;
            this.headerPanel_FunctionButton.Size = new System.Drawing.Size(858, 42);
            this.headerPanel_FunctionButton.TabIndex = 0;
            this.headerPanel_FunctionButton.TextAntialias = true;
            // 
            // panel_Title
            // 
            this.panel_Title.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panel_Title.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_Title.Controls.Add(this.lb_FunctionTitle);
            this.panel_Title.Location = new System.Drawing.Point(0, 42);
            this.panel_Title.Name = "panel_Title";
            this.panel_Title.Size = new System.Drawing.Size(858, 30);
            this.panel_Title.TabIndex = 5;
            // 
            // lb_FunctionTitle
            // 
            this.lb_FunctionTitle.AutoSize = true;
            this.lb_FunctionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_FunctionTitle.Location = new System.Drawing.Point(8, 6);
            this.lb_FunctionTitle.Name = "lb_FunctionTitle";
            this.lb_FunctionTitle.Size = new System.Drawing.Size(220, 16);
            this.lb_FunctionTitle.TabIndex = 0;
            this.lb_FunctionTitle.Text = "Module Name - Function Name";
            // 
            // BaseFormSpaceHolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.panel_Title);
            this.Controls.Add(this.headerPanel_FunctionButton);
            this.Name = "BaseFormSpaceHolder";
            this.Size = new System.Drawing.Size(858, 492);
            this.Load += new System.EventHandler(this.BaseFormSpaceHolder_Load);
            this.Resize += new System.EventHandler(this.BaseFormSpaceHolder_Resize);
            this.panel_Title.ResumeLayout(false);
            this.panel_Title.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
