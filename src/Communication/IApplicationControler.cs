using System;
using System.Drawing;
using System.Windows.Forms;

using Entities;

namespace Communication.Mainframe
{
    /// <summary>
    /// The main window that hosts the modules; the host program hands itself in as each
    /// module's Mainframe.
    /// </summary>
    public interface IApplicationControler
    {
        Color getToolBarActiveButtonColor();
        Color getToolBarButtonColor();
        void setCaptionWindow(string caption);
        void addModuleButtonToolBar(ref Button button);
        //load lai du lieu cua tat ca cac module
        void refreshData();
        //nguoi dung dang dang nhap, null khi chua dang nhap
        UserEntity getUser();
        string getCurrentModuleId();
        //hoi module hien tai co cho phep chuyen di khong
        bool paramRequestSaveData();
        //an placeholder cua cac module khac handle nay
        void HideAllFormPlaceHolder(IntPtr currentHandle);
        //tra ve false khi khong chuyen duoc module
        bool setCurrentModule(string moduleId);
        Panel getModulePanel();
    }
}
