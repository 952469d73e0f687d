namespace Entities
{
    /// <summary>
    /// Information about one function of a module.
    /// </summary>
    public class FunctionEntity
    {
        #region Member
        private string _Id = null;
        #endregion

        /// <summary>
        /// mã số của chức năng
        /// </summary>
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
    }
}
