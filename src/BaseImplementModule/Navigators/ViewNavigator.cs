using BaseImplementModule.Commons.Module;
using System.Collections.Generic;
using System;


namespace BaseImplementModule.Navigators
{
    /// <summary>
    /// Maps view type names to form types and shows the form through the owning module.
    /// </summary>
    public abstract class ViewNavigator
    {
        #region Member
        private AbstractModule _Module = null;
        private Dictionary<string, Type> _Mapping = null;
        #endregion

        #region Constructors and Finalizers
        /// <summary>
        /// InitMapping runs inside the base constructor, so subclass field initializers have run
        /// but subclass constructor bodies have not.
        /// </summary>
        public ViewNavigator(AbstractModule module)
        {
            this.Module = module;
            this.Mapping = new Dictionary<string, Type>();
            this.InitMapping();
        }
        #endregion

        #region Properties
        public AbstractModule Module
        {
            get { return this._Module; }
            set { this._Module = value; }
        }
        public Dictionary<string,Type> Mapping
        {
            get { return _Mapping; }
            set { _Mapping = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// khoi taol mapping giua view va form
        /// </summary>
        public abstract void InitMapping();
        /// <summary>
        /// trả lại form tùng ứng với view
        /// </summary>
        /// <param name="typeView"></param>
        /// <returns></returns>
        protected Type getTypeForm(Type typeView)
        {
            Type form = null;
            // Keys are the simple type name, so two views with the same name in different
            // namespaces share one entry.
            Mapping.TryGetValue(typeView.Name , out form);
            return form;
        }
        /// <summary>
        /// show view
        /// </summary>
        /// <param name="typeIView"></param>
        public virtual void ShowView(Type typeIView)
        {
            // A view with no mapping is silently ignored; nothing is shown and no error is raised.
            Type form = getTypeForm(typeIView);
            //kiem tra neu khong tim thay type trong mapping
            if (form == null) return;
            Module.Show(form);
        }
        #endregion
    }
}
