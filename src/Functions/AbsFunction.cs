/*
 * Base for a module function. Subclasses supply the name, description, id and start logic, while
 * the base tracks unsaved edits and the owning module. startEdit and endEdit toggle DataIsChanged,
 * and UnActive reads that flag before the function is left, asking the user through OnUnActive and
 * raising the reset or decline events. Permission checks require a user from the module's main
 * frame and then go through the shared permission manager.
 */
using System;
using System.Windows.Forms;
using SupportLibrary.Forms;
using Communication.Function;
using Entities;
namespace BaseImplementModule.Commons.Functions
{
    public abstract class AbsFunction : IFunction
    {
        #region Member
        private BaseImplementModule.Commons.Module.AbstractModule module = null;
        private bool _DataIsChanged = false;
        #endregion

        #region Constructors
        public AbsFunction()
        {
            // Init is virtual and called from the base constructor, so an override runs before the
            // derived class's constructor body.
            Init();
        }


        protected virtual void Init()
        {
        }
        #endregion

        #region IFunction implementation
        public abstract string FunctionName
        {
            get;
        }
        public abstract string Description
        {
            get;
        }
        public abstract string FunctionID
        {
            get;
        }
        public abstract void start();
        public event EventHandler OnResetData;
        public event EventHandler OnUnActiveFunction;
        public event EventHandler OnUnActiveFunctionFalse;
        public virtual Shortcut ShortCutKey
        {
            get { return Shortcut.None; }
        }
        public void startEdit()
        {
            DataIsChanged = true;
        }
        public void endEdit()
        {
            DataIsChanged = false;
        }
        /// <summary>
        /// Raises OnResetData alone, without touching DataIsChanged or prompting.
        /// </summary>
        internal void runResetData()
        {
            if (OnResetData != null)
            {
                OnResetData(this, new EventArgs());
            }
        }
        public virtual bool UnActive()
        {
            // A function with no unsaved edits is left at once, without a prompt or any event.
            if (DataIsChanged == false) return true;
            if (OnUnActive() == true)
            {
                // The edit flag is cleared before OnResetData fires, so handlers see DataIsChanged
                // as false.
                endEdit();
                //fire event event he thong
                if (OnResetData != null)
                {
                    EventArgs e = new EventArgs();
                    OnResetData(this, e);
                }
                return true;
            }
            // After a refusal DataIsChanged stays true, so the next UnActive call prompts again.
            return false;
        }
        public virtual bool exit()
        {
            return true;
        }
        protected virtual bool OnUnActive()
        {
            string mes = "             Dữ liệu đã bị thay đổi            \n" +
                        "Bạn có muốn chuyển đổi chức năng mà không lưu dữ liệu?";
            // Yes raises OnUnActiveFunction and returns true; any other answer raises
            // OnUnActiveFunctionFalse and returns false.
            DialogResult dr = ExMessageBox.Show(mes, "Nha khoa số",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                if (OnUnActiveFunction != null)
                {
                    EventArgs e = new EventArgs();
                    OnUnActiveFunction(this, e);
                }
                return true;
              
            }
            //fire event event he thong
            if (OnUnActiveFunctionFalse != null)
            {
                EventArgs e = new EventArgs();
                OnUnActiveFunctionFalse(this, e);
            }
            return false;
        }
        #endregion

        public BaseImplementModule.Commons.Module.AbstractModule Module
        {
            get { return module; }
            set { module = value; }
        }

        /// <summary>
        /// thuộc tính dữ liệu có thay đổi hay không
        /// </summary>
        public bool DataIsChanged
        {
            get { return _DataIsChanged; }
            set { _DataIsChanged = value; }
        }

        public virtual bool IsReadOnly(string functionID)
        {
            //lay user
            UserEntity ue = this.Module.Mainframe.getUser();
            // The user only gates the check, and the permission lookup receives just the function
            // id. A null Module or Mainframe throws a NullReferenceException before this point.
            if (ue == null)
            {
                throw new Exception();
            }
            return AccessPermissionManager.Permission.IsReadOnly(functionID);
        }

        public virtual bool InitStartFunction(string funcId)
        {
            //lay user
            UserEntity ue = this.Module.Mainframe.getUser();
            if (ue == null)
            {
                throw new Exception();
            }
            // Same user gate as IsReadOnly, then asks whether the id may be opened.
            return AccessPermissionManager.Permission.IsAccessFunction(funcId);
        }

        private object tag = null;
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

    }
}
