/*
 * Base class for one module of the application. It holds the module's functions, menu items,
 * toolbar buttons and form container, and connects them to the main frame. The constructor fills
 * the function list from a factory and then calls InitModule. active or activeWithFunction check
 * the logged-in user and the license; ActiveFunction then docks the form container into the main
 * frame's panel, and RunFunction starts the chosen function. Forms are shown through Show and
 * _Show, which either reuse a form already in the container or create one by reflection, attach it
 * to its function and switch the current function. exit and unactive release the current function,
 * restore the toolbar colours and clear resources.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using CommonVariables;

using SupportLibrary;
using SupportLibrary.Forms;

using Communication.Module;
using Communication.Function;
using Communication.Mainframe;

using AccessPermissionManager;

using BaseImplementModule.Commons.Functions;
using BaseImplementModule.Commons.Forms;
using BaseImplementModule.Commons.Factories;
using BaseImplementModule.Commons.ToolBarButton;
using BaseImplementModule.Commons.ModuleMenuItem;

using AppcationExceptions.LicenseKeyExceptions;

namespace BaseImplementModule.Commons.Module
{
    public abstract class AbstractModule : IModule
    {
        #region Member
        /// <summary>
        /// Background colour given to forms that _Show creates, both modal dialogs and forms placed
        /// in the container; forms that _Show reuses from the container keep whatever colour they
        /// have.
        /// </summary>
        private readonly Color formBackColor = Color.WhiteSmoke;
        #endregion

        public abstract Shortcut ShortCutKey { get; }
        public abstract string ModuleName { get; }
        public abstract string Description { get; }
        public abstract string FileHelp { get; }
        /// <summary>
        /// active returns false when this is null or empty. Otherwise it is the first function
        /// tried, before active falls back to the rest of ListFunction.
        /// </summary>
        public abstract string StartFunctionID { get; }
        public abstract string ModuleID { get; }

        #region ManageFunctionEvent
        /// <summary>
        /// ActiveModule raises this when the module becomes current, and ActiveFunction raises it
        /// again on every call, so handlers run twice when ActiveFunction has to make the module
        /// current first.
        /// </summary>
        public event EventHandler OnActiveModule;

        /// <summary>
        /// unactivePrevFunction raises this with the newly current function as sender, after
        /// currentFunction has been switched.
        /// </summary>
        public event EventHandler OnActiveFunction;

        /// <summary>
        /// unactivePrevFunction raises this with the outgoing function as sender, after that
        /// function has agreed to UnActive and before currentFunction changes.
        /// </summary>
        public event EventHandler OnUnActiveFunction;

        #endregion

        #region SetDirty, IsParamModule, IsLastAccess, IsAccessCount, IIsDirty
        #region private member
        /// <summary>
        /// Top-level menu entry of the module. EnableMenuModule shows or hides it together with
        /// every item in ListMenu.
        /// </summary>
        ModuleMenuItem.ModuleMenuItem moduleMenuHandle = null;


        /// <summary>
        /// These three fields are updated together by SetDirty, which unactive calls each time the
        /// module is left.
        /// </summary>
        DateTime lastAccess = DateTime.Now;
        long _AccessCount = 0;
        bool _Dirty = false;
        #endregion

        public long AccessCount
        {
            get
            {
                return _AccessCount;
            }
            set
            {
                _AccessCount = value;
            }
        }

        public bool Dirty
        {
            get
            {
                return _Dirty;
            }
            set
            {
                _Dirty = value;
            }
        }

        /// <summary>
        /// Defaults to false; subclasses override it to mark a module as a parameter module.
        /// </summary>
        public virtual bool IsParamModule { get { return false; } }

        /// <summary>
        /// Thời gian cuối module được sử dụng. Ref System.DateTime 
        /// </summary>
        public DateTime LastAccess
        {
            get
            {
                return lastAccess;
            }
            set
            {
                lastAccess = value;
            }
        }

        public ModuleMenuItem.ModuleMenuItem ModuleMenuHandle
        {
            get
            {
                return moduleMenuHandle;
            }
            set
            {
                moduleMenuHandle = value;
            }
        }
        /// <summary>
        /// insertModuleButtonToolBar puts these buttons on the main frame toolbar disabled and
        /// hidden. ActiveModule marks them pushed with the active colour, and exit and unactive
        /// reset them. A null list is tolerated everywhere it is used.
        /// </summary>
        public List<ModuleToolBarButton> ListToolBarButton
        {
            get
            {
                return listToolBarButton;
            }
            set
            {
                listToolBarButton = value;
            }
        }
        /// <summary>
        /// May stay null; every loop over it checks for null first.
        /// </summary>
        protected List<ModuleMenuItem.ModuleMenuItem> ListMenu
        {
            get
            {
                return listMenu;
            }
            set
            {
                listMenu = value;
            }
        }
        /// <summary>
        /// Must be set before active, activeWithFunction, ActiveFunction, exit, unactive or _Show
        /// are used, because those paths call it without a null check. NotifyData is the one caller
        /// here that checks for null.
        /// </summary>
        public IApplicationControler Mainframe
        {
            get
            {
                return mainframe;
            }
            set
            {
                mainframe = value;
            }
        }
        #endregion

        #region confirm permission
        /// <summary>
        /// The order of this list decides which function active falls back to and which match
        /// getFunctionWithId returns first.
        /// </summary>
        public List<AbsFunction> ListFunction
        {
            get
            {
                return listFunction;
            }
            protected set
            {
                listFunction = value;
            }
        }

        public virtual Image getModuleIcon()
        {
            return null;
        }

        /// <summary>
        /// Returns the current function while its data has unsaved changes, and null otherwise.
        /// currentFunction is set only once a form has been shown through _Show, so this expects
        /// that to have happened.
        /// </summary>
        public IFunction isEditing()
        {
            if (currentFunction.DataIsChanged) return currentFunction;
            return null;
        }

        /// <summary>
        /// Like isEditing, this dereferences currentFunction directly, so a form must already have
        /// been shown through _Show.
        /// </summary>
        public void endEdit()
        {
            currentFunction.runResetData();
        }

        /// <summary>
        /// These four members only forward to the license and environment settings, so subclasses
        /// can read the trial limits through the module.
        /// </summary>
        public bool IsTrial()
        {
            return Permission.IsKeyTrial();
        }

        public int PatientRecordMaxInTrial()
        {
            return EnvironmentVars.getPatientMaxRecordInTrial();
        }

        public int ExaminationRecordMaxInTrial()
        {
            return EnvironmentVars.getExaminationMaxRecord();
        }

        public int EmployeeRecordMaxInTrial()
        {
            return EnvironmentVars.getEmployeeMaxRecordInTrial();
        }

        //Vô hiệu hóa, hoặc kích hoạt nút chức năng trên mennu hoặc toolbar
        public void enableFunction(string codeFunc, bool enable)
        {
            // Matches items by CodeFunction in both menu items and toolbar buttons, and changes
            // every match. Enabling also shows an item and disabling also hides it. The loop
            // conditions skip a list that is null.
            for (int i = 0; ListMenu != null && i < ListMenu.Count; i++)
            {
                if (ListMenu[i].CodeFunction == codeFunc)
                {
                    ListMenu[i].Enabled = enable;
                    ListMenu[i].Visible = enable;
                }
            }
            for (int i = 0; ListToolBarButton != null && i < ListToolBarButton.Count; i++)
            {
                if (ListToolBarButton[i].CodeFunction == codeFunc)
                {
                    ListToolBarButton[i].Enabled = enable;
                    ListToolBarButton[i].Visible = enable;
                }
            }
        }

        /// <summary>
        /// Unlike enableFunction, this changes only Visible, so an item hidden here keeps its
        /// Enabled state.
        /// </summary>
        public void visiableFunction(string codeFunc, bool visiable)
        {
            for (int i = 0; ListMenu != null && i < ListMenu.Count; i++)
            {
                if (ListMenu[i].CodeFunction == codeFunc)
                {
                    ListMenu[i].Visible = visiable;
                }
            }
            for (int i = 0; ListToolBarButton != null && i < ListToolBarButton.Count; i++)
            {
                if (ListToolBarButton[i].CodeFunction == codeFunc)
                {
                    ListToolBarButton[i].Visible = visiable;
                }
            }
        }

        /// <summary>
        /// Subclasses set this, and they must do so inside InitModule for the constructor to link
        /// it back to the module. When it stays null, ActiveFunction skips ActiveModule, and _Show
        /// creates a new form on every call instead of reusing one.
        /// </summary>
        public BaseFormSpaceHolder FormSpaceHolder
        {
            get
            {
                return formSpaceHolder;
            }
            protected set
            {
                formSpaceHolder = value;
            }
        }

        /// <summary>
        /// Builds one FunctionEntity per function, carrying only its Id. For example, functions F1
        /// and F2 give two entities with Ids F1 and F2. The result is an empty list when
        /// ListFunction is null.
        /// </summary>
        public List<Entities.FunctionEntity> getListFunctionInfos()
        {
            List<Entities.FunctionEntity> list = new List<Entities.FunctionEntity>();
            Entities.FunctionEntity functionInfo = null;
            if (ListFunction == null) return list;
            for (int i = 0; i < ListFunction.Count; i++)
            {
                functionInfo = new Entities.FunctionEntity();
                functionInfo.Id = ListFunction[i].FunctionID;
                list.Add(functionInfo);
            }
            return list;
        }
        #endregion

        #region private member

        BaseFormSpaceHolder formSpaceHolder = null;
        List<AbsFunction> listFunction = null;
        /// <summary>
        /// Form currently shown inside the container. _Show replaces it, and ClearModule drops it.
        /// </summary>
        BaseForm currentForm = null;
        /// <summary>
        /// Function of the form last shown in the container. Only unactivePrevFunction assigns it.
        /// </summary>
        AbsFunction currentFunction = null;

        IApplicationControler mainframe = null;

        List<ModuleMenuItem.ModuleMenuItem> listMenu = null;
        List<ModuleToolBarButton> listToolBarButton = null;
        #endregion

        public string startFunctionID = null;
        #region Mod hàm tạo

        /// <summary>
        /// A virtual call made from a base constructor: InitModule and the factory run before any
        /// derived constructor body, so they must not depend on state that those bodies set. Any
        /// failure is rethrown as CommonException naming the module.
        /// </summary>
        protected AbstractModule()
        {
            try
            {
                ListFunction = new List<AbsFunction>();


                AbsFunctionFactory factory = new FunctionFactory();

                ListFunction = factory.getListFunction(this);
                InitModule();      
                // Checked after InitModule because that is where subclasses create the container;
                // linking it lets the container reach this module.
                if (FormSpaceHolder != null)
                {
                    FormSpaceHolder.Module = this;
                }
            }
            catch
            {
                throw new AppcationExceptions.CommonException("Lỗi không thể tạo được module " + ModuleName,
                    "AbstractModule", "AbstractModule");
            }
        }
        #endregion
        #region IModule Members

        protected virtual void InitModule()
        {
        }

        /// <summary>
        /// Looks the function up by trimmed id and returns silently when none matches. If
        /// InitStartFunction refuses, it shows a permission message instead of starting. Note that
        /// getFunctionWithId compares the trimmed id with untrimmed stored ids, while the start
        /// loop trims both sides. For example, a stored id "F1 " is not found for "F1", so nothing
        /// starts.
        /// </summary>
        private void RunFunction(string funcId)
        {
            string funcIdTrimmed = funcId.Trim();
            AbsFunction haveFunction = getFunctionWithId(funcIdTrimmed);
            if (haveFunction == null)
                return;

            if (!haveFunction.InitStartFunction(funcIdTrimmed))
            {
                ExMessageBox.Show("Bạn không có quền thực hiện chức năng " + haveFunction.FunctionName 
                    + " này!", "Nha khoa số", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
            {
                for (int i = 0; i < ListFunction.Count; i++)
                {
                    if (funcIdTrimmed.Equals(ListFunction[i].FunctionID.Trim()))
                    {
                        ListFunction[i].start();
                        break;
                    }
                }
            }
        }
        #region Thông báo cho phía ngoài thực hiện xử lý
        public void NotifyData()
        {
            // Does nothing when no main frame is attached.
            if (Mainframe != null) Mainframe.refreshData();
        }

        /// <summary>
        /// Refresh dữ liệu
        /// </summary>
        public virtual void refreshData()
        {
            // Only forms that implement IFormCommunication are reloaded; other forms in the
            // container are skipped.
            if (FormSpaceHolder != null)
            {
                IFormCommunication iform = null;
                for (int i = 0; i < FormSpaceHolder.FormContainer.Count; i++)
                {
                    if ((iform = FormSpaceHolder.FormContainer[i] as IFormCommunication) == null) continue;
                    iform.ReLoadData();
                }
            }
        }
        #endregion
        /// <summary>
        /// Kiểm tra Module có chứa chức năng mang mã số functionID
        /// </summary>
        /// <param name="functionID">mã số của chức năng, sử dụng xuyên suốt trong chương trình</param>
        public bool ContainerFunctionWithId(string functionID)
        {
            // Uses an exact, case-sensitive comparison with no trimming, and returns false for a
            // null list.
            if (ListFunction == null) return false;
            for (int i = 0; i < ListFunction.Count; i++)
            {
                if (ListFunction[i].FunctionID == functionID)
                {
                    return true;
                }
            }
            return false;
        }

        public IFunction getCurrentFunction() { return currentFunction; }
        /// <summary>
        /// Builds a new list holding the same function objects typed as IFunction. It throws if
        /// ListFunction is null.
        /// </summary>
        public List<IFunction> getListFunctions()
        {
            return ListFunction.ConvertAll<IFunction>(Converter);
        }
        public static IFunction Converter(AbsFunction func)
        {
            return func;
        }

        /// <summary>
        /// Records one access: stamps the current time, sets Dirty and adds 1 to AccessCount. For
        /// example, three calls to unactive leave AccessCount at 3.
        /// </summary>
        public void SetDirty()
        {
            this.LastAccess = DateTime.Now;
            Dirty = true;
            AccessCount += 1;
        }

        public void SetHideAll()
        {
            // Hides each contained form first and then the container itself. A module without a
            // container is left untouched.
            if (FormSpaceHolder == null) return;
            for (int i = 0; i < FormSpaceHolder.FormContainer.Count; i++)
            {
                FormSpaceHolder.FormContainer[i].Hide();
            }
            FormSpaceHolder.Hide();
        }

        public void HideFormPlaceHolder(IntPtr currentHandle)
        {
            // Hides the container unless its window handle is the one passed in. _Show passes its
            // own container's handle to the main frame's HideAllFormPlaceHolder.
            if (FormSpaceHolder != null && FormSpaceHolder.Handle != currentHandle)
            {
                FormSpaceHolder.Hide();
            }
        }

        public virtual bool exit()
        {
            // endEdit runs before exit. If the function refuses to exit, this returns false before
            // any button, menu or container state changes, so the module stays as it was.
            if (currentFunction != null)
            {
                currentFunction.endEdit();
                if (!currentFunction.exit()) return false;
            }

            #region trả lại màu gốc cho nút chức năng.

            if (ListToolBarButton != null)
            {
                for (int i = 0; i < ListToolBarButton.Count; i++)
                {
                    ListToolBarButton[i].Pushed = false;
                    ListToolBarButton[i].BackColor = Mainframe.getToolBarButtonColor();
                }
            }

            #endregion

            // UnloadModule, which by default calls CleanResource, clears the container's resources
            // and hides the module's menus before the container is hidden.
            UnloadModule();

            if (FormSpaceHolder != null) FormSpaceHolder.Hide();

            return true;
        }

        public virtual bool unactive()
        {
            // Unlike exit, this asks the function only to UnActive and does not end its edit. A
            // refusal returns false before anything changes.
            if (currentFunction != null)
            {
                if (!currentFunction.UnActive()) return false;
            }

            // Recorded only once the current function has agreed to let go.
            SetDirty();
            #region trả lại màu gốc cho nút chức năng.

            if (ListToolBarButton != null)
            {
                for (int i = 0; i < ListToolBarButton.Count; i++)
                {
                    ListToolBarButton[i].Pushed = false;
                    ListToolBarButton[i].BackColor = Mainframe.getToolBarButtonColor();
                }
            }

            #endregion


            UnloadModule();

            if (FormSpaceHolder != null) FormSpaceHolder.Hide();

            return true;
        }

        public void CleanResource()
        {
            // Clears first and then disables and hides the module menu entry and every ListMenu
            // item. currentFunction is not reset here.
            ClearModule();
            EnableMenuModule(false);
        }

        protected void ClearModule()
        {
            if (FormSpaceHolder != null)
            {
                FormSpaceHolder.ClearResource();
            }
            currentForm = null;

            // Forces a full collection and then blocks until pending finalizers have run, so this
            // call can take noticeable time on the UI thread.
            GC.Collect();
            GC.WaitForPendingFinalizers();

        }

        /// <summary>
        /// Subclasses that override this without calling the base version keep the container's
        /// resources and leave the menus visible.
        /// </summary>
        protected virtual void UnloadModule()
        {
            CleanResource();
        }

        public virtual bool checkCurrentModule()
        {

            // Reads the field directly, so a null main frame throws here. The result is true when
            // the main frame already reports this module as current.
            string currentModuleId = mainframe.getCurrentModuleId();
            if (this.ModuleID == currentModuleId)
            {
                return true;
            }
            return false;
        }

        public bool active()
        {
            // Checks run in this order: logged-in user, a non-empty start id, not already current,
            // then the license. Each failure returns false; the user and license checks show their
            // own messages.
            if (!checkUser()) return false;

            #region kiểm tra có StartFunctionID

            if ((StartFunctionID == null) || (StartFunctionID == "")) return false;

            #endregion

            // A call on the module that is already current does nothing and returns false.
            if (checkCurrentModule()) return false;
            if (!checkLicenseKey()) return false;

            #region Kiểm tra chức năng bắt đầu có được thực hiện.
            if (RunAble(StartFunctionID))
            {
                this.ActiveFunction(StartFunctionID);
                return false;
            }
            #endregion

            // Fallback in list order. Each RunAble call repeats the license check and
            // InitStartFunction. For example, with functions A, B and C where only B passes, B is
            // activated.
            for (int i = 0; i < this.ListFunction.Count; i++)
            {
                if (RunAble(this.ListFunction[i].FunctionID))
                {
                    return ActiveFunction(this.ListFunction[i].FunctionID);
                }
            }
            // Reached only when the start function and every listed function are refused.
            throw new Exception(Constants.Not_ExitstFunction_Run_Able);
        }

        public AbsFunction getFunctionWithId(string functionID)
        {
            // Returns the first exact, case-sensitive match or null. ListFunction must not be
            // null.
            for (int i = 0; i < ListFunction.Count; i++)
            {
                if (ListFunction[i].FunctionID == functionID)
                {
                    return ListFunction[i];
                }
            }
            return null;
        }

        public virtual bool checkUser()
        {
            // Shows the login message and returns false when the main frame reports no user.
            if (Mainframe.getUser() == null)
            {
                ExMessageBox.Show("Hãy đăng nhập để có thể sử dụng ứng dụng!",
                            "Nha khoa số", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Kiểm tra việc sử dụng phần mềm có còn hạn không!
        /// </summary>
        public bool checkPermission()
        {
            // The user is checked first, so no license message appears when nobody is logged in.
            if (!checkUser()) return false;
            if (!checkLicenseKey()) return false;

            return true;
        }

        /// <summary>
        /// Kiểm tra chức năng bắt đầu của module có chạy được không
        /// </summary>
        /// <param name="functionID">mã số của chức năng, sử dụng xuyên suốt trong chương trình</param>
        public bool checkStartFunction(string functionID)
        {
            // Same as RunAble but without the license check, and it shows no message of its own.
            AbsFunction function = getFunctionWithId(functionID);
            if (function == null) return false;
            if (!function.InitStartFunction(functionID)) return false;

            return true;
        }

        public virtual bool checkLicenseKey()
        {
            try
            {
                // A plain false from the license check returns false without any message. Each of
                // the four caught license exceptions maps to its own message from Constants, while
                // any other exception propagates to the caller.
                if (!Permission.CheckLicenseKey(ModuleID))
                {
                    return false;
                }
            }
            catch (NotFoundLicenseKeyException)
            {
                ExMessageBox.Show(Constants.Not_Found_LicenseKey, "Nha khoa số",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (ExpiredDateException)
            {
                ExMessageBox.Show(Constants.Expired_date, "Nha khoa số",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (NotToUseDateException)
            {
                ExMessageBox.Show(Constants.Not_to_use_LicenseKey, "Nha khoa số",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (NotPermissionException)
            {
                ExMessageBox.Show(Constants.MissingLicenseKey, "Nha khoa số",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public virtual bool RunAble(string functionID)
        {
            // Apart from messages raised by the license check, this stays silent; it only reports
            // whether the function exists and agrees to start.
            if (!checkLicenseKey()) return false;

            AbsFunction function = getFunctionWithId(functionID);
            if (function == null) return false;
            if (!function.InitStartFunction(functionID)) return false;

            return true;
        }

        public bool activeWithFunction(string funcId)
        {
            // Unlike active, this does not check the user up front and does not skip a module that
            // is already current, so it can switch functions inside the active module.
            if (!checkLicenseKey()) return false;

            AbsFunction function = getFunctionWithId(funcId);
            if (function == null) return false;
            // On refusal, the message depends on whether anyone is logged in: a login prompt if
            // not, otherwise a permission message naming the function.
            if (!function.InitStartFunction(funcId))
            {
                if (Mainframe.getUser() == null)
                {
                    ExMessageBox.Show("Hãy đăng nhập để có thể sử dụng ứng dụng!",
                        "Nha khoa số", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    ExMessageBox.Show("Bạn không có quền thực hiện chức năng " + function.FunctionName + 
                        " này!", "Nha khoa số", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return ActiveFunction(funcId);
        }

        /// <summary>
        /// Hàm này nhận trực tiếp mã số chức năng để thực hiện
        /// </summary>
        /// <param name="functionID">mã số của chức năng, sử dụng xuyên suốt trong chương trình</param>
        public bool ActiveFunction(string functionID)
        {
            // Measures only the preparation time, up to just before RunFunction, in DateTime ticks
            // of 100 ns.
            long startticks = DateTime.Now.Ticks;

            if (FormSpaceHolder != null)
            {
                string current = mainframe.getCurrentModuleId();
                // Docking and caption changes happen only when the main frame reports another
                // module as current. A refusal from ActiveModule aborts with false.
                if (ModuleID != current)
                {
                    if (!ActiveModule()) return false;
                }
            }



            if (OnActiveModule != null)
            {
                EventArgs e = new EventArgs();
                OnActiveModule(this, e);
            }

            startticks = DateTime.Now.Ticks - startticks;

            // Appends to the static string shared by all modules without a separator, so it grows
            // with every activation of any module.
            time = time + "Preparing Time for module: " + GetType().Name + " " + startticks;

            RunFunction(functionID);

            // Returns true once preparation succeeds, whatever RunFunction then did.
            return true;
        }

        private bool ActiveModule()
        {
            // When the main frame refuses to make this module current, this returns false before
            // anything is docked or recoloured.
            if (!mainframe.setCurrentModule(this.ModuleID)) return false;
            Panel ctrl = mainframe.getModulePanel();

            if (ctrl != null)
            {
                // The container is docked hidden; _Show shows it when a form is displayed.
                this.FormSpaceHolder.Dock = DockStyle.Fill;
                this.FormSpaceHolder.Hide();
                ctrl.Controls.Add(this.FormSpaceHolder);
            }

            if (ListToolBarButton != null)
            {
                for (int i = 0; i < ListToolBarButton.Count; i++)
                {
                    ListToolBarButton[i].Pushed = true;
                    ListToolBarButton[i].BackColor = Mainframe.getToolBarActiveButtonColor();
                }
            }

            // The window caption becomes the module name.
            Mainframe.setCaptionWindow(ModuleName);

            if (OnActiveModule != null)
            {
                EventArgs e = new EventArgs();
                OnActiveModule(this, e);
            }

            return true;

        }


        /// <summary>
        /// Static, so one timing log is shared by every module instance.
        /// </summary>
        public static string time = "";

        public void LoadModule()
        {


            // Buttons are inserted disabled and hidden and then enabled and shown, so after this
            // call every button of the module is visible on the toolbar.
            insertModuleButtonToolBar();

            EnableToolBarButtonModule(true);


        }

        private void EnableMenuModule(bool enable)
        {
            // A null menu handle or a null ListMenu is skipped independently of each other.
            if (ModuleMenuHandle != null)
            {
                ModuleMenuHandle.Visible = enable;
                ModuleMenuHandle.Enabled = enable;
            }

            if (ListMenu != null)
            {
                for (int i = 0; i < ListMenu.Count; i++)
                {
                    ListMenu[i].Enabled = enable;
                    ListMenu[i].Visible = enable;
                }
            }
        }

        /// <summary>
        /// Hàm này dùng để Refresh Language cho Module
        /// </summary>
        /// <param name="languageID">ID của ngôn ngữ hiện tại</param>
        public virtual void refreshLanguage(string languageID)
        {
        }

        private void EnableToolBarButtonModule(bool enable)
        {
            if (ListToolBarButton != null)
            {
                for (int i = 0; i < ListToolBarButton.Count; i++)
                {
                    ListToolBarButton[i].Enabled = enable;
                    ListToolBarButton[i].Visible = enable;
                }
            }
        }
        private void insertModuleButtonToolBar()
        {
            // Each button is passed to the main frame by ref through a local variable typed as
            // Button, so a replacement made by the main frame would change only that local
            // variable and not the entry in ListToolBarButton.
            if (ListToolBarButton != null)
            {
                Button button = null;
                for (int i = 0; i < ListToolBarButton.Count; i++)
                {
                    button = ListToolBarButton[i];
                    button.Enabled = false;
                    button.Visible = false;
                    button.BackColor = Mainframe.getToolBarButtonColor();
                    Mainframe.addModuleButtonToolBar(ref button);
                }
            }
        }

        public bool paramRequestSaveData()
        {
            // Asks the current function to UnActive and reports whether it agreed. currentFunction
            // must already be set.
            if (currentFunction.UnActive()) return true;
            return false;
        }

        private bool unactivePrevFunction(IFormCommunication iform)
        {
            // Four cases: no form gives true with no change; no current function means the form's
            // function is adopted and OnActiveFunction is raised; the same FunctionID gives true
            // with no events; a different function must agree to UnActive first.
            if (iform == null) return true;

            if (currentFunction == null)
            {
                currentFunction = iform.Function;
                if (OnActiveFunction != null)
                {
                    OnActiveFunction(this.currentFunction, new EventArgs());
                }
                return true;
            }

            if (currentFunction.FunctionID == iform.FunctionID)
            {
                return true;
            }
            else
            {
                // On refusal, currentFunction stays unchanged and _Show keeps the previous form.
                if (!currentFunction.UnActive()) return false;

                if (OnUnActiveFunction != null)
                {
                    OnUnActiveFunction(this.currentFunction, new EventArgs());
                }
                currentFunction = iform.Function;
                if (OnActiveFunction != null)
                {
                    OnActiveFunction(this.currentFunction, new EventArgs());
                }
                return true;
            }
        }

        /// <summary>
        /// Hiển thị Form được nạp từ type vào FormSpaceHolder
        /// </summary>
        /// <param name="type"></param>
        public void Show(Type type)
        {
            // Passes null args, so _Show calls the parameterless constructor when it has to create
            // the form.
            Show(type, null);
        }

        /// <summary>
        /// Hiển thị Form được nạp từ type vào FormSpaceHolder và truyền vào form các tham số trong args
        /// </summary>
        /// <param name="type"></param>
        /// <param name="args"></param>
        public void Show(Type type, object[] args)
        {
            _Show(type, args);
        }

        public void _Show(Type type, object[] args)
        {

            IFormCommunication iform = null;

            // Reuse path. The main frame hides the other modules' containers, and this module's
            // container is shown before the search.
            if (FormSpaceHolder != null)
            {
                Mainframe.HideAllFormPlaceHolder(FormSpaceHolder.Handle);
                FormSpaceHolder.Show();

                // Returns early when the current form already has this exact type. The new args
                // are then ignored; for example, a second Show(X, args) on a visible X does not
                // refresh it.
                if (currentForm != null && currentForm.GetType() == type) return;

                // Matches only the exact runtime type, so a subclass instance in the container is
                // not reused for its base type.
                for (int i = 0; i < FormSpaceHolder.FormContainer.Count; i++)
                {
                    if (FormSpaceHolder.FormContainer[i].GetType() == type)
                    {
                        BaseForm newform = (BaseForm)FormSpaceHolder.FormContainer[i];

                        iform = newform;

                        if (!unactivePrevFunction(iform)) return;

                        if (currentForm != null) currentForm.Hide();

                        currentForm = newform;

                        // The existing form receives the args instead of being rebuilt, and is
                        // then told it is being shown again.
                        iform.RefreshWithParams(args);
                        iform.CreateOnReShowEvent();

                        currentForm.Show();
                        return;
                    }
                }


            }

            // Creation path, also taken on every call when there is no container.
            object obj = null;

            try
            {
                // Activator picks the constructor whose parameters match the args. Any exception
                // from construction is rethrown with the same message as a type that lacks
                // IFormCommunication.
                if (args != null) obj = Activator.CreateInstance(type, args);
                else obj = Activator.CreateInstance(type);

                iform = obj as IFormCommunication;
            }
            catch
            {
                throw new AppcationExceptions.CommonException(
                    "Chua cai dat Interface IFormCommunication cho " + type.Name,
                    "AbstractModule", "Show(Type type)");

            }

            if (iform == null)
            {
                throw new AppcationExceptions.CommonException(
                    "Chua cai dat Interface IFormCommunication cho " + type.Name,
                    "AbstractModule", "Show(Type type)");
            }

            // Module and Function are attached before the permission check, because the form's own
            // FunctionID selects the function.
            iform.Module = this;

            AbsFunction afunc = getFunctionWithId(iform.FunctionID);
            iform.Function = afunc;

            // A form whose FunctionID matches no function in this module is created and then
            // disposed without being shown.
            if (afunc == null) { if (obj is IDisposable) ((IDisposable)obj).Dispose(); return; }
            // On refusal, the message depends on whether a user is logged in, and the new form is
            // disposed without being shown.
            if (!afunc.InitStartFunction(iform.FunctionID))
            {
                if (Mainframe.getUser() == null)
                {
                    ExMessageBox.Show("Hãy đăng nhập để có thể sử dụng ứng dụng!",
                        "Nha khoa số", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else ExMessageBox.Show("Bạn không có quền thực hiện chức năng " + afunc.FunctionName + 
                    " này!", "Nha khoa số", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (obj is IDisposable) ((IDisposable)obj).Dispose();
                return;
            }

            // Read-only mode is decided per function id, and connectHandler runs only after
            // Module, Function and IsReadOnly are set.
            iform.IsReadOnly = afunc.IsReadOnly(iform.FunctionID);
            iform.connectHandler();

            if (obj is System.Windows.Forms.Form)
            {
                Form newform = (Form)obj;
                newform.BackColor = formBackColor;

                // A Form reaching this point must derive from BaseDialog, otherwise this cast
                // throws.
                BaseDialog dialog = (BaseDialog)newform;


                if (this.Mainframe.getCurrentModuleId() != ModuleID)
                {
                    // When another module is current, the main frame is asked to save its data
                    // first. If that is refused, the dialog is never shown but is still disposed
                    // below.
                    if (Mainframe.paramRequestSaveData())
                    {
                        iform.LoadData();
                        newform.ShowDialog();

                        // A dialog opened over another module refreshes the whole application,
                        // while one opened over its own module reloads only itself.
                        if (dialog.Dirty) // có ghi dữ liệu
                        {
                            Mainframe.refreshData();
                        }
                    }
                }
                else
                {
                    iform.LoadData();
                    newform.ShowDialog();

                    if (dialog.Dirty) // có ghi dữ liệu
                    {
                        dialog.ReLoadData();
                    }
                }
                // The modal dialog is disposed once it closes, so each Show of a dialog type
                // builds a new instance.
                newform.Dispose();
            }
            else
            {
                BaseForm newform = obj as BaseForm;
                // An object that is neither a Form nor a BaseForm is dropped here without being
                // shown.
                if (newform == null) return;

                // When the previous function refuses to let go, the new form is disposed before
                // LoadData runs.
                if (!unactivePrevFunction(iform)) { newform.Dispose(); return; }
                // Data loads before the previous form is hidden, so the old form stays on screen
                // while the new one fills.
                iform.LoadData();

                if (currentForm != null) currentForm.Hide();
                currentForm = newform;
                currentForm.Dock = DockStyle.Fill;
                if (FormSpaceHolder != null) FormSpaceHolder.addControl(currentForm);

                if (FormSpaceHolder != null) FormSpaceHolder.Show();

                currentForm.BackColor = formBackColor;
                currentForm.Show();
                // The new form is docked to fill the container and receives focus.
                currentForm.Focus();
            }
        }

        /// <summary>
        /// Runs on the finalizer thread, so it only drops references: the window controls are
        /// left to their owner's thread and no collection is forced there.
        /// </summary>
        ~AbstractModule()
        {
            FormSpaceHolder = null;

            if (ListFunction != null)
            {
                ListFunction.Clear();
                ListFunction = null;
            }

            currentForm = null;
            Mainframe = null;

            if (ListMenu != null)
            {
                ListMenu.Clear();
                ListMenu = null;
            }

            if (ListToolBarButton != null)
            {
                ListToolBarButton.Clear();
                ListToolBarButton = null;
            }

            moduleMenuHandle = null;
        }

        #endregion
    }
}
