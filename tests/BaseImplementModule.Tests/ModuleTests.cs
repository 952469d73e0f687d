/*
 * Each test gets a fresh host window, with a module joined to it, because xUnit builds a new
 * instance of the class for every test and disposes it afterwards. Parallel runs are turned off
 * for the assembly. This leaves one test at a time with open forms for ModalAnswer to scan and
 * with the static permission grants in force. The tests drive the module through its public calls.
 * They check the result through the host, the placeholder's controls, the toolbar buttons and the
 * counters kept by the test functions and forms.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using AccessPermissionManager;
using AppcationExceptions;
using BaseImplementModule.Commons.Forms;
using BaseImplementModule.Commons.ModuleMenuItem;
using BaseImplementModule.Commons.ToolBarButton;
using Communication.Function;
using Entities;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BaseImplementModule.Tests
{
    /// <summary>
    /// The module jobs, run with the example's main window as the host. The licence check always
    /// refuses, so what lies behind it starts at ActiveFunction and Show.
    /// </summary>
    public class ModuleTests : IDisposable
    {
        /// <summary>
        /// This is the text of the box the licence check shows, and tests compare recorded box
        /// texts against it.
        /// </summary>
        private const string NoLicence = "Hãy đăng ký license key để sử dụng ứng dụng!";
        private readonly MainForm host;
        private readonly TestModule module;

        public ModuleTests()
        {
            //dang nhap: F1 ghi duoc, F2 chi doc, F3 khong co quyen
            Permission.GrantFunction("F1", false);
            // F3 gets no grant at all. The flag given here comes back as the forms' IsReadOnly:
            // false for F1's TestForm, true for F2's OtherForm and TestDialog.
            Permission.GrantFunction("F2", true);
            host = new MainForm(new UserEntity());
            // The host is shown before the module joins. A control's Visible reads false while its
            // parent window is hidden, so the button checks depend on this.
            host.Show();
            module = Join(host);
        }

        public void Dispose()
        {
            // Only the host is disposed here. Controls the module docked into it or put on its
            // toolbar go with it as its children.
            host.Dispose();
        }

        /// <summary>
        /// Mainframe is assigned before AddModule and LoadModule. The tests expect LoadModule to
        /// have put the buttons on this host's toolbar.
        /// </summary>
        private static TestModule Join(MainForm mainframe)
        {
            TestModule joined = new TestModule();
            joined.Mainframe = mainframe;
            mainframe.AddModule(joined);
            joined.LoadModule();
            return joined;
        }

        /// <summary>
        /// The lookup uses "as", so a wrong id or type yields null. The test then fails with a
        /// NullReferenceException at the first member access, not with a cast error.
        /// </summary>
        private T Function<T>(string id) where T : class
        {
            return module.getFunctionWithId(id) as T;
        }

        /// <summary>
        /// This returns the first control of type T in the placeholder's container, or null if
        /// there is none. Tests use null to mean that the form was never created.
        /// </summary>
        private T Shown<T>() where T : Control
        {
            foreach (Control control in module.FormSpaceHolder.FormContainer)
            {
                if (control is T) return (T)control;
            }
            return null;
        }

        [Fact]
        public void BuildingAModuleFindsItsFunctionsRunsInitModuleAndBindsThePlaceholder()
        {
            string[] ids = module.getListFunctionInfos().ConvertAll(f => f.Id).ToArray();
            // The ids are sorted so that the check does not depend on the order in which the
            // functions were found.
            Array.Sort(ids);
            Assert.Equal(new[] { "F1", "F2", "F3" }, ids);
            Assert.Same(module, Function<FormFunction>("F1").Module);
            // There is one button per function, F3 included, even though F3 is never granted.
            Assert.Equal(3, module.ListToolBarButton.Count);
            Assert.Same(module, module.FormSpaceHolder.Module);

            // BrokenModule throws InvalidOperationException from InitModule. Getting a
            // CommonException from the constructor shows that InitModule runs during construction
            // and that its failure is wrapped.
            CommonException error = Assert.Throws<CommonException>(() => new BrokenModule());
            Assert.Equal("Lỗi không thể tạo được module Bệnh nhân", error.Message);
        }

        [Fact]
        public void LoadModulePutsEnabledButtonsOnTheHostToolBar()
        {
            foreach (ModuleToolBarButton button in module.ListToolBarButton)
            {
                Assert.NotNull(button.Parent);
                Assert.Same(host, button.Parent.Parent);
                Assert.Equal(host.getToolBarButtonColor(), button.BackColor);
                Assert.True(button.Enabled && button.Visible);
            }
        }

        [Fact]
        public void ActiveAsksForSignInThenRefusesWithoutLicence()
        {
            // A host with no user makes active() ask for sign-in before anything else. Each
            // ModalAnswer records only the boxes shown while its using block is open.
            using (MainForm noUser = new MainForm(null))
            using (ModalAnswer box = new ModalAnswer(DialogResult.OK))
            {
                noUser.Show();
                Assert.False(Join(noUser).active());
                Assert.Equal(new[] { "Hãy đăng nhập để có thể sử dụng ứng dụng!" }, box.Texts);
            }
            using (ModalAnswer box = new ModalAnswer(DialogResult.OK))
            {
                Assert.False(module.active());
                Assert.False(module.activeWithFunction("F1"));
                // active() and activeWithFunction each show the licence box once, and neither
                // starts a function nor makes the module current.
                Assert.Equal(new[] { NoLicence, NoLicence }, box.Texts);
            }
            Assert.Equal(0, Function<FormFunction>("F1").Started);
            Assert.Null(host.getCurrentModuleId());
        }

        [Fact]
        public void ActiveFunctionDocksThePlaceholderHighlightsButtonsAndStartsTheFunction()
        {
            // ActiveFunction does not go through the licence check, so it succeeds here.
            Assert.True(module.ActiveFunction("F1"));

            Assert.Same(host.getModulePanel(), module.FormSpaceHolder.Parent);
            Assert.True(module.FormSpaceHolder.Visible);
            // Every button is pushed, including F3's, whose function the user cannot run.
            foreach (ModuleToolBarButton button in module.ListToolBarButton)
            {
                Assert.True(button.Pushed);
                Assert.Equal(host.getToolBarActiveButtonColor(), button.BackColor);
            }
            Assert.Equal(module.ModuleName, host.Text);
            Assert.Equal(module.ModuleID, host.getCurrentModuleId());
            Assert.Equal(1, Function<FormFunction>("F1").Started);
            // The function title is the module name and the function name joined by " - ".
            Assert.Equal("Bệnh nhân - Form function",
                module.FormSpaceHolder.Controls.Find("lb_FunctionTitle", true)[0].Text);

            using (ModalAnswer box = new ModalAnswer(DialogResult.OK))
            {
                // F3 has no grant, so the no-rights box names the function and start is never
                // called.
                module.ActiveFunction("F3");
                Assert.Equal(new[] { "Bạn không có quền thực hiện chức năng Denied function này!" }, box.Texts);
            }
            Assert.Equal(0, Function<DeniedFunction>("F3").Started);
        }

        [Fact]
        public void ShowCreatesBindsLoadsAndDocksAFormThenReusesIt()
        {
            module.ActiveFunction("F1");
            TestForm form = Shown<TestForm>();
            Assert.Same(Function<FormFunction>("F1"), form.Function);
            Assert.Same(module, form.Module);
            Assert.False(form.IsReadOnly);
            Assert.Equal(1, form.Loaded);
            Assert.Equal(DockStyle.Fill, form.Dock);
            Assert.True(form.Visible);

            // Showing another form hides the first one without removing it from the container.
            module.Show(typeof(OtherForm));
            Assert.True(Shown<OtherForm>().IsReadOnly);
            Assert.False(form.Visible);

            // Showing an existing type reuses its instance. RefreshWithParams receives the very
            // same array, OnReShowEvent fires once, and LoadData is not called again.
            object[] args = { "BN007" };
            module.Show(typeof(TestForm), args);
            Assert.Same(form, Shown<TestForm>());
            Assert.Same(args, form.Params);
            Assert.Equal(1, form.ReShown);
            Assert.Equal(1, form.Loaded);
            Assert.True(form.Visible);

            // Label does not implement IFormCommunication, so Show refuses it with a
            // CommonException.
            CommonException error = Assert.Throws<CommonException>(() => module.Show(typeof(Label)));
            Assert.Equal("Chua cai dat Interface IFormCommunication cho Label", error.Message);
        }

        [Fact]
        public void ShowRunsADialogModallyAndReloadsWhenItWroteData()
        {
            // The answer marks the dialog as having written data and then closes it, and dialog
            // keeps the last box answered.
            TestDialog dialog = null;
            Action<Form> write = delegate(Form form)
            {
                dialog = (TestDialog)form;
                dialog.Dirty = true;
                dialog.Close();
            };

            //module chua duoc chon: host cho phep roi load lai du lieu cua tat ca module
            new TestNavigator(module).ShowView(typeof(ITestView));
            // The dialog is shown while the module is not the current one. The dialog itself is
            // not reloaded, but the TestForm already shown by the navigator is.
            using (new ModalAnswer(write))
            {
                module.Show(typeof(TestDialog));
            }
            // F2 was granted read-only, and TestDialog's FunctionID is F2.
            Assert.True(dialog.IsReadOnly);
            Assert.Equal(0, dialog.ReLoaded);
            Assert.Equal(1, Shown<TestForm>().ReLoaded);

            // DialogFunction.start shows a dialog again, this time with the module current, and
            // the dialog that wrote data reloads itself once.
            using (new ModalAnswer(write))
            {
                module.ActiveFunction("F2");
            }
            Assert.Equal(1, dialog.ReLoaded);
            Assert.Equal(1, Function<DialogFunction>("F2").Started);
        }

        [Fact]
        public void SwitchingAwayFromUnsavedDataAsksFirst()
        {
            List<string> events = new List<string>();
            // The handlers record every switch in order, so the final list shows exactly which
            // functions became active or inactive.
            module.OnActiveFunction += delegate(object sender, EventArgs e) { events.Add("active " + ((IFunction)sender).FunctionName); };
            module.OnUnActiveFunction += delegate(object sender, EventArgs e) { events.Add("unactive " + ((IFunction)sender).FunctionName); };
            module.ActiveFunction("F1");
            FormFunction editing = Function<FormFunction>("F1");
            int resets = 0;
            editing.OnResetData += delegate { resets++; };
            // startEdit marks F1's data as changed, and isEditing then returns that function.
            editing.startEdit();
            Assert.Same(editing, module.isEditing());

            // Answering No to the unsaved-data question cancels the switch: F1 stays current and
            // OtherForm is never created.
            using (ModalAnswer box = new ModalAnswer(DialogResult.No))
            {
                module.Show(typeof(OtherForm));
                Assert.Contains("Dữ liệu đã bị thay đổi", box.Texts[0]);
            }
            Assert.Same(editing, module.getCurrentFunction());
            Assert.Null(Shown<OtherForm>());
            Assert.True(Shown<TestForm>().Visible);

            // Answering Yes discards the changes. F1 gets one OnResetData and loses DataIsChanged.
            // OtherForm's FunctionID is F2, so showing it makes DialogFunction current.
            using (new ModalAnswer(DialogResult.Yes))
            {
                module.Show(typeof(OtherForm));
            }
            Assert.Same(Function<DialogFunction>("F2"), module.getCurrentFunction());
            Assert.True(Shown<OtherForm>().Visible);
            Assert.Equal(1, resets);
            Assert.False(editing.DataIsChanged);
            Assert.Equal(new[] { "active Form function", "unactive Form function", "active Dialog function" }, events);

            bool reset = false;
            Function<DialogFunction>("F2").OnResetData += delegate { reset = true; };
            // endEdit resets the data of the function that is current now, which is F2, not F1.
            module.endEdit();
            Assert.True(reset);
        }

        [Fact]
        public void RefreshDataReloadsTheFormsAndNotifyDataAsksTheHost()
        {
            module.ActiveFunction("F1");
            TestForm form = Shown<TestForm>();
            // Three routes each call ReLoadData once: the module's refreshData, the form's
            // NontifyData and the placeholder's RefreshData. The count goes 1, 2, 3.
            module.refreshData();
            Assert.Equal(1, form.ReLoaded);
            form.NontifyData();
            Assert.Equal(2, form.ReLoaded);
            module.FormSpaceHolder.RefreshData();
            Assert.Equal(3, form.ReLoaded);
        }

        /// <summary>
        /// This is the state the tests expect after unactive or exit. Buttons are unpushed and in
        /// the normal colour, the form is disposed, the placeholder is emptied and hidden, and the
        /// module menu is hidden.
        /// </summary>
        private void AssertHandedBack(TestForm form)
        {
            foreach (ModuleToolBarButton button in module.ListToolBarButton)
            {
                Assert.False(button.Pushed);
                Assert.Equal(host.getToolBarButtonColor(), button.BackColor);
            }
            Assert.True(form.IsDisposed);
            int reShown = form.ReShown;
            // Raising the re-show event after disposal must not reach the handler that
            // connectHandler added.
            form.CreateOnReShowEvent();
            Assert.Equal(reShown, form.ReShown);
            Assert.Empty(module.FormSpaceHolder.FormContainer);
            Assert.False(module.FormSpaceHolder.Visible);
            Assert.False(module.ModuleMenuHandle.Visible);
        }

        [Fact]
        public void UnactiveAndExitHandTheModuleBack()
        {
            module.ActiveFunction("F1");
            TestForm form = Shown<TestForm>();
            Function<FormFunction>("F1").startEdit();
            // Answering No keeps the unsaved edit, so unactive returns false. Buttons stay pushed
            // and Dirty stays false.
            using (new ModalAnswer(DialogResult.No))
            {
                Assert.False(module.unactive());
            }
            Assert.True(module.ListToolBarButton[0].Pushed);
            Assert.False(module.Dirty);

            // LastAccess is set to MinValue so the later check proves that a successful unactive
            // stamps it.
            module.LastAccess = DateTime.MinValue;
            using (new ModalAnswer(DialogResult.Yes))
            {
                Assert.True(module.unactive());
            }
            AssertHandedBack(form);
            // After a successful unactive, Dirty is true and AccessCount is 1.
            Assert.True(module.Dirty);
            Assert.Equal(1, module.AccessCount);
            Assert.NotEqual(DateTime.MinValue, module.LastAccess);

            module.ActiveFunction("F1");
            form = Shown<TestForm>();
            Function<FormFunction>("F1").startEdit();
            // exit does not ask about the unsaved edit. No box is shown, and the module is still
            // handed back.
            using (ModalAnswer box = new ModalAnswer(DialogResult.No))
            {
                Assert.True(module.exit());
                Assert.Empty(box.Texts);
            }
            AssertHandedBack(form);
        }

        [Fact]
        public void ADroppedModuleLeavesItsControlsToTheWindowThread()
        {
            int windowThread = Thread.CurrentThread.ManagedThreadId;
            bool disposedElsewhere = false;
            WeakReference dropped = null;
            // The module and its child are built on a thread that ends, and only a weak reference
            // escapes, so nothing keeps the module alive afterwards.
            Thread maker = new Thread(delegate()
            {
                TestModule unused = new TestModule();
                UserControl child = new UserControl();
                child.Disposed += delegate { disposedElsewhere = Thread.CurrentThread.ManagedThreadId != windowThread; };
                unused.FormSpaceHolder.addControl(child);
                dropped = new WeakReference(unused);
            });
            maker.Start();
            maker.Join();

            // WaitForPendingFinalizers lets any finalizer finish before the checks. Finalizers run
            // on their own thread, so a Dispose called from one would set disposedElsewhere.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(dropped.IsAlive);
            Assert.False(disposedElsewhere);
        }

        [Fact]
        public void EnableFunctionShowsAndEnablesWhileVisiableFunctionOnlyShows()
        {
            // The tests use F1's button and menu item, and F2's button serves as a control that
            // must stay unchanged.
            ModuleToolBarButton button = module.ListToolBarButton.Find(b => b.CodeFunction == "F1");
            ModuleToolBarButton other = module.ListToolBarButton.Find(b => b.CodeFunction == "F2");
            ModuleMenuItem item = null;
            foreach (ModuleMenuItem menu in module.ModuleMenuHandle.MenuItems)
            {
                if (menu.CodeFunction == "F1") item = menu;
            }

            // Disabling both hides and disables the button and the menu item, while F2 is left
            // alone.
            module.enableFunction("F1", false);
            Assert.False(button.Enabled || button.Visible || item.Enabled || item.Visible);
            Assert.True(other.Enabled && other.Visible);

            // visiableFunction only shows them and leaves them disabled until enableFunction turns
            // them back on.
            module.visiableFunction("F1", true);
            Assert.True(button.Visible && item.Visible);
            Assert.False(button.Enabled || item.Enabled);

            module.enableFunction("F1", true);
            Assert.True(button.Enabled && item.Enabled);
        }

        [Fact]
        public void ShowViewShowsTheMappedFormOnly()
        {
            TestNavigator navigator = new TestNavigator(module);
            // IDisposable has no entry in the navigator's mapping, so nothing is shown; only
            // ITestView brings up TestForm.
            navigator.ShowView(typeof(IDisposable));
            Assert.Null(Shown<TestForm>());
            navigator.ShowView(typeof(ITestView));
            Assert.NotNull(Shown<TestForm>());
        }

        [Fact]
        public void HideFormPlaceHolderAndSetHideAllHideThePlaceholder()
        {
            module.ActiveFunction("F1");
            BaseFormSpaceHolder holder = module.FormSpaceHolder;
            // Passing the placeholder's own handle leaves it visible; any other handle,
            // IntPtr.Zero here, hides it.
            module.HideFormPlaceHolder(holder.Handle);
            Assert.True(holder.Visible);
            module.HideFormPlaceHolder(IntPtr.Zero);
            Assert.False(holder.Visible);

            holder.Show();
            // SetHideAll hides the docked forms as well as the placeholder, so showing the
            // placeholder again leaves TestForm hidden.
            module.SetHideAll();
            Assert.False(holder.Visible);
            holder.Show();
            Assert.False(Shown<TestForm>().Visible);
        }

        [Fact]
        public void TrialFiguresComeFromTheSettings()
        {
            // The expected figures are 30 patients, 60 examinations and 3 employees in trial mode.
            Assert.Equal(30, module.PatientRecordMaxInTrial());
            Assert.Equal(60, module.ExaminationRecordMaxInTrial());
            Assert.Equal(3, module.EmployeeRecordMaxInTrial());
        }
    }
}
