// Stand-in for TFS test management (Microsoft.TeamFoundation.TestManagement.Client), which can't be
// had here: a test case is a view of its work item's Steps field in TFS's steps XML, where a step is
// an ITestStep and a compref (shared steps) an ITestAction that is not one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace Microsoft.TeamFoundation.TestManagement.Client
{
    public interface ITestManagementService
    {
        ITestManagementTeamProject GetTeamProject(string projectName);
    }

    public interface ITestManagementTeamProject
    {
        ITestCaseHelper TestCases { get; }
    }

    public interface ITestCaseHelper
    {
        ITestCase Find(int id);
    }

    public interface ITestCase
    {
        IList<ITestAction> Actions { get; }

        void Save();

        void Refresh();
    }

    public interface ITestAction
    {
    }

    public interface ITestStep : ITestAction
    {
        ParameterizedString Title { get; set; }

        ParameterizedString ExpectedResult { get; set; }
    }

    public class ParameterizedString
    {
        private readonly string _text;

        public ParameterizedString(string text)
        {
            _text = text;
        }

        public static implicit operator string(ParameterizedString value)
        {
            return value._text;
        }

        public override string ToString()
        {
            return _text;
        }
    }

    internal class TestManagementService : ITestManagementService
    {
        private readonly WorkItemStore _store;

        internal TestManagementService(WorkItemStore store)
        {
            _store = store;
        }

        public ITestManagementTeamProject GetTeamProject(string projectName)
        {
            return new TestProject(_store, projectName);
        }
    }

    internal class TestProject : ITestManagementTeamProject, ITestCaseHelper
    {
        private readonly WorkItemStore _store;
        private readonly string _name;

        internal TestProject(WorkItemStore store, string name)
        {
            _store = store;
            _name = name;
        }

        public ITestCaseHelper TestCases
        {
            get { return this; }
        }

        /// <summary>
        /// Null when the work item is not in this project.
        /// </summary>
        public ITestCase Find(int id)
        {
            WorkItem workItem = _store.GetWorkItem(id);
            return workItem.Project == _name ? new TestCase(workItem) : null;
        }
    }

    internal class TestCase : ITestCase
    {
        private const string StepsField = "Microsoft.VSTS.TCM.Steps";
        private readonly WorkItem _workItem;
        private XElement _steps;

        internal TestCase(WorkItem workItem)
        {
            _workItem = workItem;
            Refresh();
        }

        public IList<ITestAction> Actions { get; private set; }

        /// <summary>
        /// Writes the steps, as changed through Actions, back into the work item's Steps field.
        /// </summary>
        public void Save()
        {
            _workItem.Fields[StepsField].Value = _steps.ToString(SaveOptions.DisableFormatting);
        }

        public void Refresh()
        {
            _steps = XElement.Parse(Convert.ToString(_workItem.Fields[StepsField].Value));
            Actions = _steps.Elements()
                .Select(e => e.Name == "step" ? new TestStep(e) : (ITestAction)new SharedStepReference())
                .ToList();
        }
    }

    internal class SharedStepReference : ITestAction
    {
    }

    /// <summary>
    /// The step's first parameterizedString is its action, the second its expected result.
    /// </summary>
    internal class TestStep : ITestStep
    {
        private readonly XElement[] _strings;

        internal TestStep(XElement step)
        {
            _strings = step.Elements("parameterizedString").ToArray();
        }

        public ParameterizedString Title
        {
            get { return new ParameterizedString(_strings[0].Value); }
            set { _strings[0].Value = value; }
        }

        public ParameterizedString ExpectedResult
        {
            get { return new ParameterizedString(_strings[1].Value); }
            set { _strings[1].Value = value; }
        }
    }
}
