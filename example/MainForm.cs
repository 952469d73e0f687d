using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BaseImplementModule.Commons.Module;
using Communication.Mainframe;
using Entities;

namespace Example
{
    /// <summary>
    /// Main window of the host program: a toolbar for the modules' buttons, a menu for their
    /// menus and a panel where the current module shows its forms.
    /// </summary>
    public class MainForm : Form, IApplicationControler
    {
        #region Member
        private UserEntity user = null;
        private string currentModuleId = null;
        private List<AbstractModule> listModule = new List<AbstractModule>();
        private MainMenu mainMenu;
        private FlowLayoutPanel panel_ToolBar;
        private Panel panel_Module;
        #endregion

        public MainForm(UserEntity user)
        {
            this.user = user;
            InitializeComponent();
        }

        /// <summary>
        /// Registers a module whose Mainframe is this window and shows its menu.
        /// </summary>
        public void AddModule(AbstractModule module)
        {
            listModule.Add(module);
            // A module without a menu handle still joins the window. Only its toolbar buttons and
            // forms reach the window.
            if (module.ModuleMenuHandle != null) mainMenu.MenuItems.Add(module.ModuleMenuHandle);
        }

        #region IApplicationControler Members
        public Color getToolBarActiveButtonColor()
        {
            return Color.LightSkyBlue;
        }

        public Color getToolBarButtonColor()
        {
            return Color.Gainsboro;
        }

        public void setCaptionWindow(string caption)
        {
            Text = caption;
        }

        /// <summary>
        /// The button is added as passed, and the reference is never reassigned.
        /// </summary>
        public void addModuleButtonToolBar(ref Button button)
        {
            panel_ToolBar.Controls.Add(button);
        }

        public void refreshData()
        {
            // Every registered module is refreshed, not only the current one.
            for (int i = 0; i < listModule.Count; i++) listModule[i].refreshData();
        }

        public UserEntity getUser()
        {
            return user;
        }

        public string getCurrentModuleId()
        {
            return currentModuleId;
        }

        /// <summary>
        /// Only the current module is asked. When no module is current, or its id matches none
        /// registered, switching is allowed.
        /// </summary>
        public bool paramRequestSaveData()
        {
            for (int i = 0; i < listModule.Count; i++)
            {
                if (listModule[i].ModuleID == currentModuleId) return listModule[i].paramRequestSaveData();
            }
            return true;
        }

        /// <summary>
        /// Each module hides its own placeholder unless that placeholder's handle equals
        /// currentHandle.
        /// </summary>
        public void HideAllFormPlaceHolder(IntPtr currentHandle)
        {
            for (int i = 0; i < listModule.Count; i++) listModule[i].HideFormPlaceHolder(currentHandle);
        }

        /// <summary>
        /// Always accepts, and the id is not checked against the registered modules.
        /// </summary>
        public bool setCurrentModule(string moduleId)
        {
            currentModuleId = moduleId;
            return true;
        }

        public Panel getModulePanel()
        {
            return panel_Module;
        }
        #endregion

        /// <summary>
        /// panel_Module is added before panel_ToolBar. WinForms docks the later-added control
        /// first, so the toolbar takes the top 44 pixels and the Fill panel gets only the space
        /// below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu = new MainMenu();
            this.panel_ToolBar = new FlowLayoutPanel();
            this.panel_Module = new Panel();
            this.SuspendLayout();
            // 
            // panel_ToolBar
            // 
            this.panel_ToolBar.Dock = DockStyle.Top;
            this.panel_ToolBar.Height = 44;
            this.panel_ToolBar.BackColor = Color.WhiteSmoke;
            // 
            // panel_Module
            // 
            this.panel_Module.Dock = DockStyle.Fill;
            // 
            // MainForm
            // 
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.panel_Module);
            this.Controls.Add(this.panel_ToolBar);
            this.Menu = this.mainMenu;
            this.Text = "Nha khoa số";
            this.ResumeLayout(false);
        }
    }
}
