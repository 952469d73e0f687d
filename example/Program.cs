using System;
using System.Windows.Forms;

using AccessPermissionManager;
using Entities;

namespace Example
{
    /// <summary>
    /// Plays the host program: signs a user in, creates the main window and the sample module.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            //dang nhap: nguoi dung duoc xem danh sach, chi duoc doc chuc nang them benh nhan
            UserEntity user = new UserEntity();
            Permission.GrantFunction(PatientListFunction.ID, false);
            Permission.GrantFunction(AddPatientFunction.ID, true);

            MainForm main = new MainForm(user);
            PatientModule module = new PatientModule();
            module.Mainframe = main;
            main.AddModule(module);
            module.LoadModule();
            Application.Run(main);
        }
    }
}
