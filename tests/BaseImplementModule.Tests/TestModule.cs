/*
 * Test modules, functions and forms with counters, so that ModuleTests can see which hooks the
 * module calls. FormFunction's start reaches TestForm through TestNavigator, DialogFunction's
 * start shows TestDialog, and DeniedFunction only counts. Each form's FunctionID ties it to the
 * function made current when it is shown.
 */
using System;

using BaseImplementModule.Commons.Forms;
using BaseImplementModule.Commons.Functions;
using BaseImplementModule.Commons.Module;
using BaseImplementModule.Navigators;
using Example;

namespace BaseImplementModule.Tests
{
    // The example's module, built on this assembly's functions (FunctionFactory scans it).
    public class TestModule : PatientModule
    {
    }

    public class BrokenModule : PatientModule
    {
        /// <summary>
        /// ModuleTests expects this exception to come back wrapped in a CommonException from the
        /// constructor.
        /// </summary>
        protected override void InitModule()
        {
            throw new InvalidOperationException();
        }
    }

    public class FormFunction : AbsFunction
    {
        public int Started;
        public override string FunctionName { get { return "Form function"; } }
        public override string Description { get { return ""; } }
        public override string FunctionID { get { return "F1"; } }
        public override void start()
        {
            // The count shows whether the permission and licence checks let start run.
            Started++;
            new TestNavigator(Module).ShowView(typeof(ITestView));
        }
    }

    public class DialogFunction : AbsFunction
    {
        public int Started;
        public override string FunctionName { get { return "Dialog function"; } }
        public override string Description { get { return ""; } }
        public override string FunctionID { get { return "F2"; } }
        public override void start()
        {
            Started++;
            // Show runs a BaseDialog modally, so a ModalAnswer must already be polling when this
            // runs.
            Module.Show(typeof(TestDialog));
        }
    }

    // Never granted to the user.
    public class DeniedFunction : AbsFunction
    {
        public int Started;
        public override string FunctionName { get { return "Denied function"; } }
        public override string Description { get { return ""; } }
        public override string FunctionID { get { return "F3"; } }
        public override void start()
        {
            // This only counts, and the tests expect the count to stay at 0.
            Started++;
        }
    }

    public interface ITestView
    {
    }

    public class TestNavigator : ViewNavigator
    {
        public TestNavigator(AbstractModule module) : base(module)
        {
        }

        public override void InitMapping()
        {
            // The key is the interface's simple name, so ShowView of any other type finds no form.
            Mapping.Add(typeof(ITestView).Name, typeof(TestForm));
        }
    }

    public class TestForm : BaseForm, ITestView
    {
        public int Loaded, ReLoaded, ReShown;
        public object[] Params;
        public override string FunctionID { get { return "F1"; } }
        public override void LoadData() { Loaded++; }
        public override void ReLoadData() { ReLoaded++; }
        public override void RefreshWithParams(object[] args) { Params = args; }
        /// <summary>
        /// AssertHandedBack relies on this handler no longer firing once the form is disposed.
        /// </summary>
        public override void connectHandler() { OnReShowEvent += delegate { ReShown++; }; }
    }

    public class OtherForm : BaseForm
    {
        /// <summary>
        /// F2 is the function that showing this form makes current.
        /// </summary>
        public override string FunctionID { get { return "F2"; } }
    }

    public class TestDialog : BaseDialog
    {
        public int ReLoaded;
        public override string FunctionID { get { return "F2"; } }
        public override void ReLoadData() { ReLoaded++; }
    }
}
