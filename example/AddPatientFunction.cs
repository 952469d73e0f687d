using BaseImplementModule.Commons.Functions;

namespace Example
{
    /// <summary>
    /// Opens the dialog that adds a patient.
    /// </summary>
    public class AddPatientFunction : AbsFunction
    {
        /// <summary>
        /// Must equal AddPatientDialog.FunctionID, which returns this constant, so the dialog is
        /// tied to this function.
        /// </summary>
        public const string ID = "BN02";
        public override string FunctionName { get { return "Thêm bệnh nhân"; } }
        public override string Description { get { return "Thêm một bệnh nhân mới"; } }
        public override string FunctionID { get { return ID; } }

        public override void start()
        {
            Module.Show(typeof(AddPatientDialog));
        }
    }
}
