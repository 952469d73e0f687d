using BaseImplementModule.Commons.Functions;

namespace Example
{
    /// <summary>
    /// Shows the patient list in the module's placeholder through the navigator.
    /// </summary>
    public class PatientListFunction : AbsFunction
    {
        public const string ID = "BN01";
        public override string FunctionName { get { return "Danh sách bệnh nhân"; } }
        public override string Description { get { return "Xem danh sách bệnh nhân"; } }
        public override string FunctionID { get { return ID; } }

        public override void start()
        {
            new PatientNavigator(Module).ShowView(typeof(IPatientListView));
        }
    }
}
