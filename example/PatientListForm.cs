using System.Collections.Generic;
using System.Windows.Forms;

using BaseImplementModule.Commons.Forms;

namespace Example
{
    public interface IPatientListView
    {
    }

    /// <summary>
    /// The patient list, docked into the module's placeholder.
    /// </summary>
    public class PatientListForm : BaseForm, IPatientListView
    {
        //du lieu mau
        public static readonly List<string> Patients = new List<string>(new string[] { "Nguyễn Văn An", "Trần Thị Bình" });

        private ListBox lb_Patients = new ListBox();

        public PatientListForm()
        {
            lb_Patients.Dock = DockStyle.Fill;
            Controls.Add(lb_Patients);
        }

        public override string FunctionID
        {
            get { return PatientListFunction.ID; }
        }

        public override void LoadData()
        {
            // Clearing DataSource first forces a rebind. Assigning the same list again would not
            // show added names, since List<T> raises no change events.
            lb_Patients.DataSource = null;
            lb_Patients.DataSource = Patients;
        }

        /// <summary>
        /// Rebuilds the whole list; no partial update is made.
        /// </summary>
        public override void ReLoadData()
        {
            LoadData();
        }
    }
}
