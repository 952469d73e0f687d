using System;
using System.Windows.Forms;

using BaseImplementModule.Commons.Forms;

namespace Example
{
    /// <summary>
    /// Adds a patient to the list; Dirty tells the module that data was written.
    /// </summary>
    public class AddPatientDialog : BaseDialog
    {
        private Label lb_Count = new Label();
        private TextBox tb_Name = new TextBox();
        private Button bt_Save = new Button();

        public AddPatientDialog()
        {
            Text = "Thêm bệnh nhân";
            lb_Count.SetBounds(10, 10, 260, 20);
            tb_Name.SetBounds(10, 35, 260, 20);
            bt_Save.SetBounds(190, 65, 80, 26);
            bt_Save.Text = "Lưu";
            bt_Save.Click += new EventHandler(bt_Save_Click);
            Controls.AddRange(new Control[] { lb_Count, tb_Name, bt_Save });
            ClientSize = new System.Drawing.Size(280, 100);
        }

        public override string FunctionID
        {
            get { return AddPatientFunction.ID; }
        }

        public override void LoadData()
        {
            lb_Count.Text = "Số bệnh nhân: " + PatientListForm.Patients.Count;
            // Save is offered only when the dialog was not opened read-only.
            bt_Save.Enabled = !IsReadOnly;
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            PatientListForm.Patients.Add(tb_Name.Text);
            // Dirty is set before Close so that it is already true when the modal call in
            // AbstractModule.Show returns.
            Dirty = true;
            // Needs Module to be set, because NontifyData forwards to Module.NotifyData.
            NontifyData();
            Close();
        }
    }
}
