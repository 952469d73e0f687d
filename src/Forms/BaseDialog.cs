using System;
using System.Windows.Forms;

using BaseImplementModule.Commons.Functions;
using BaseImplementModule.Commons.Module;

namespace BaseImplementModule.Commons.Forms
{
    /// <summary>
    /// Dialog of a module function, shown modally by AbstractModule.Show. The dialog sets Dirty
    /// when it wrote data.
    /// </summary>
    public abstract class BaseDialog : Form, IFormCommunication
    {
        #region Member
        private AbstractModule _Module = null;
        private AbsFunction _Function = null;
        private bool _IsReadOnly = false;
        /// <summary>
        /// Starts false. A dialog that closes without setting it causes no reload after it returns.
        /// </summary>
        private bool _Dirty = false;
        #endregion

        #region IFormCommunication Members
        public AbstractModule Module
        {
            get { return _Module; }
            set { _Module = value; }
        }

        public bool IsReadOnly
        {
            get { return _IsReadOnly; }
            set { _IsReadOnly = value; }
        }

        public abstract string FunctionID
        {
            get;
        }

        public AbsFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }

        public bool Dirty
        {
            get { return _Dirty; }
            set { _Dirty = value; }
        }

        /// <summary>
        /// Receives the args passed to Show when an existing instance is shown again. The base
        /// class ignores them.
        /// </summary>
        public virtual void RefreshWithParams(object[] args)
        {
        }

        /// <summary>
        /// Module must be set, as it is when AbstractModule.Show shows the dialog. Otherwise this
        /// call has nothing to forward to.
        /// </summary>
        public void NontifyData()
        {
            Module.NotifyData();
        }

        public virtual void LoadData()
        {
        }

        public virtual void ReLoadData()
        {
        }

        public virtual void connectHandler()
        {
        }

        public event EventHandler OnReShowEvent;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void CreateOnReShowEvent()
        {
            if (OnReShowEvent != null)
            {
                OnReShowEvent(this, new EventArgs());
            }
        }
        #endregion
    }
}
