/*
 * A round push button tagged with a function code. Both constructors apply the same push-button
 * and bevel settings, and the code-taking one stores the code first.
 */
using System.Windows.Forms;
using GaryPerkin.UserControls.Buttons;
namespace BaseImplementModule.Commons.ToolBarButton
{
    public class ModuleToolBarButton : RoundButton
    {
        /// <summary>
        /// Stays empty when the parameterless constructor is used.
        /// </summary>
        private string codeFunction="";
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

        public ModuleToolBarButton()
        {
            Init();
        }

        public ModuleToolBarButton(string codeFunc)
        {
            CodeFunction = codeFunc;
            Init();
        }

        private void Init()
        {
            this.IsPushButton = true;
            this.BevelDepth = 10;
            this.BevelHeight = 2;
        }
    }
}
