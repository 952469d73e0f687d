using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BaseImplementModule.Commons.Forms;
using BaseImplementModule.Commons.Module;
using BaseImplementModule.Commons.ModuleMenuItem;
using BaseImplementModule.Commons.ToolBarButton;

namespace Example
{
    /// <summary>
    /// Sample module: a toolbar button and a menu item for each of its functions, each going
    /// through the licence-checked activeWithFunction.
    /// </summary>
    public class PatientModule : AbstractModule
    {
        public override Shortcut ShortCutKey { get { return Shortcut.None; } }
        public override string ModuleName { get { return "Bệnh nhân"; } }
        public override string Description { get { return "Quản lý bệnh nhân"; } }
        public override string FileHelp { get { return ""; } }
        public override string StartFunctionID { get { return PatientListFunction.ID; } }
        public override string ModuleID { get { return "BN"; } }

        /// <summary>
        /// Reads ListFunction, so the functions must already be found before this runs.
        /// </summary>
        protected override void InitModule()
        {
            FormSpaceHolder = new BaseFormSpaceHolder();
            ListToolBarButton = new List<ModuleToolBarButton>();
            ListMenu = new List<ModuleMenuItem>();
            // The top menu entry has no function code. Only its items carry one, and clicks are
            // wired to the items.
            ModuleMenuHandle = new ModuleMenuItem("", ModuleName);
            for (int i = 0; i < ListFunction.Count; i++)
            {
                // Copies the id into a local so each delegate captures its own value. The shared
                // loop variable i would equal ListFunction.Count by the time a click runs.
                string code = ListFunction[i].FunctionID;
                ModuleToolBarButton button = new ModuleToolBarButton(code);
                button.Text = ListFunction[i].FunctionName;
                // A height of 36 fits inside the 44-pixel toolbar row of the host window.
                button.Size = new Size(150, 36);
                button.Click += delegate { activeWithFunction(code); };
                ListToolBarButton.Add(button);

                ModuleMenuItem item = new ModuleMenuItem(code, ListFunction[i].FunctionName);
                item.Click += delegate { activeWithFunction(code); };
                ListMenu.Add(item);
                ModuleMenuHandle.MenuItems.Add(item);
            }
        }
    }
}
