/*
 * WinForms menu item that carries the id of the function it stands for, so that AbstractModule can
 * find items by CodeFunction and enable, show or hide them per function.
 */
using System.Windows.Forms;

using BaseImplementModule.Commons.Functions;

namespace BaseImplementModule.Commons.ModuleMenuItem
{
    public class ModuleMenuItem : System.Windows.Forms.MenuItem
    {
        public ModuleMenuItem():base()
        {
            Text = "";
            CodeFunction = "";
        }

        public ModuleMenuItem(string codeFunc)
            : base()
        {
            CodeFunction = codeFunc;
        }

        public ModuleMenuItem(string codeFunction, string text)
            : base(text)
        {
            CodeFunction = codeFunction;
        }

        #region CodeFunction
        /// <summary>
        /// Starts empty, and stays empty when the parameterless constructor is used. enableFunction
        /// and visiableFunction compare it with ==, an ordinal, case-sensitive match.
        /// </summary>
        private string codeFunction = "";

        /// <summary>
        /// Lấy,cài đặt thuộc tính mã số của chức năng mà module này mang đến (MenuItem)
        /// </summary>
        public string CodeFunction
        {
            get
            {
                return codeFunction;
            }
            set
            {
                codeFunction = value;
            }
        }
        #endregion
    }
}
