using BaseImplementModule.Commons.Module;
using BaseImplementModule.Navigators;

namespace Example
{
    /// <summary>
    /// Maps the module's views to their forms.
    /// </summary>
    public class PatientNavigator : ViewNavigator
    {
        public PatientNavigator(AbstractModule module) : base(module)
        {
        }

        public override void InitMapping()
        {
            Mapping.Add(typeof(IPatientListView).Name, typeof(PatientListForm));
        }
    }
}
