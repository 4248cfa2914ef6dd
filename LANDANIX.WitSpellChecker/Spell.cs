/*
 * Spell-checks one chosen field of the hosted work item through Word automation. A click on the
 * button lazily resolves the test management project, asks for a field with FieldSelect, starts
 * Word, and passes text through RunSpellCheck, which shows Word's own spelling dialog. Corrected
 * text goes back into the work item field; for test case steps it goes into each step's title and
 * expected result, and the test case is saved. The doc field is the shared state: Button1Click
 * assigns it for the current click before any RunSpellCheck call reads it.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.TestManagement.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;
using LANDANIX.WitSpellChecker.Properties;
using LANDANIX.WitSpellChecker.SpellChecker;
using Action = System.Action;
using Application = Microsoft.Office.Interop.Word.Application;

namespace LANDANIX.WitSpellChecker
{
    public partial class Spell : UserControl, IWorkItemControl
    {
        
        /// <summary>
        /// Filled by the WorkItemDatasource setter; Button1Click dereferences it without a null
        /// check.
        /// </summary>
        private WorkItem _workItem;
        private string _workItemFieldName;
        private IServiceProvider _serviceProvider;
        private StringDictionary _properties;
        private bool _readOnly;
        /// <summary>
        /// Resolved on the first click only and reused by every later click.
        /// </summary>
        private ITestManagementTeamProject _testproject;
        /// <summary>
        /// Word document of the current click, created in Button1Click and emptied and refilled by
        /// each RunSpellCheck call.
        /// </summary>
        private _Document doc;
        private IntPtr _hWnd;
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Passed by reference to Documents.Add, where Missing.Value makes Word use its defaults
        /// and visible is true.
        /// </summary>
        private object template = Missing.Value;
        private object newTemplate = Missing.Value;
        private object documentType = Missing.Value;
        private object visible = true;
        /// <summary>
        /// Passed for all twelve parameters of CheckSpelling, so each takes Word's default.
        /// </summary>
        private object optional = Missing.Value;

        public event EventHandler BeforeUpdateDatasource;

        public event EventHandler AfterUpdateDatasource;

        public Spell()
        {
            InitializeComponent();
        }

        void IWorkItemControl.Clear()
        {
        }

        void IWorkItemControl.FlushToDatasource()
        {
        }

        void IWorkItemControl.InvalidateDatasource()
        {
        }

        StringDictionary IWorkItemControl.Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        bool IWorkItemControl.ReadOnly
        {
            get { return _readOnly; }
            // The setter stores the flag and calls OnReadOnlyChanged, whose body is empty, so
            // nothing else in this control reacts to it.
            set
            {
                _readOnly = value;
                OnReadOnlyChanged();
            }
        }

        void IWorkItemControl.SetSite(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        // Work Item datasource object
        object IWorkItemControl.WorkItemDatasource
        {
            get { return _workItem; }
            // The as cast stores null when the host passes anything that is not a WorkItem.
            set { _workItem = value as WorkItem; }
        }

        // Physical name of the work item field
        string IWorkItemControl.WorkItemFieldName
        {
            get { return _workItemFieldName; }
            set { _workItemFieldName = value; }
        }

        /// <summary>
        /// True only when the control is not disposed, a work item and a non-empty field name are
        /// set, and the work item actually has that field.
        /// </summary>
        private bool IsInitialized()
        {
            return
                !IsDisposed &&
                (_workItem != null) &&
                !string.IsNullOrEmpty(_workItemFieldName) &&
                _workItem.Fields.Contains(_workItemFieldName);
        }

        private void OnReadOnlyChanged()
        {
        }

        /// <summary>
        /// Picks the WINWORD process with the latest StartTime; returns null when none is running.
        /// </summary>
        private Process GetWinWord()
        {
            var procs = Process.GetProcessesByName("WINWORD");
            var winWord =
                procs.OrderByDescending(p => p.StartTime).FirstOrDefault(); // get last process that Was opened
            return winWord;
        }

        /// <summary>
        /// The returned text is null when Word found no errors, otherwise the full document text
        /// after the user's corrections. The range ends at Characters.Count - 1 because Count
        /// includes the document's final paragraph mark; for "abc" Count is 4, so range 0..3 covers
        /// just "abc".
        /// </summary>
        private string RunSpellCheck(string text)
        {
            object storyBegin = 0;
            object storyEnd = doc.Characters.Count - 1;
            doc.Range(ref storyBegin, ref storyEnd).Text = string.Empty; // Clear word from last content
            doc.Words.First.InsertBefore(text);
            // The error count is read before the dialog runs, so it decides whether the text is
            // read back at all; zero means the caller keeps the original value.
            var ierrors = doc.SpellingErrors.Count;
            // Called with this control's handle before Word's modal dialog opens.
            SwitchToThisWindow(Handle, false);
            doc.CheckSpelling(ref optional, ref optional, ref optional, ref optional, ref optional, ref optional,
                ref optional, ref optional, ref optional, ref optional, ref optional, ref optional);
            if (ierrors == 0)
            {
                return null;
            }
            storyBegin = 0;
            storyEnd = doc.Characters.Count - 1;
            return doc.Range(ref storyBegin, ref storyEnd).Text;
        }

        /// <summary>
        /// Red for errors, black otherwise; every call in this control passes false.
        /// </summary>
        private void DisplayStatus(string text, bool error)
        {
            lblSpellStatus.ForeColor = error ? System.Drawing.Color.Red : System.Drawing.Color.Black;
            lblSpellStatus.Text = text;
        }

        private void Button1Click(object sender, EventArgs e)
        {
            DisplayStatus(string.Empty, false);
            if (_testproject == null)
            {
                var testManagementService =
                    (ITestManagementService) _workItem.Store.TeamProjectCollection.GetService(
                        typeof (ITestManagementService));
                _testproject = testManagementService.GetTeamProject(_workItem.Project);
            }
            
            // Only an OK result, which FieldSelect sets together with FieldName, lets the check go
            // on.
            var field = new FieldSelect(_workItem);

            if (field.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // A new hidden Word instance is started on each click and quit at the end without
            // saving, also when the check fails.
            var app = new Application();
            try
            {
                app.Visible = false;

                // An empty value skips creating a Word document and reports completion at once.
                var text = _workItem.Fields[field.FieldName].Value.ToString();
                if (text.Length > 0)
                {
                    doc = app.Documents.Add(ref template, ref newTemplate, ref documentType, ref visible);
                    // The Steps field is not checked as raw text; its steps are read from the test
                    // case object instead.
                    if (field.FieldName.Equals("Microsoft.VSTS.TCM.Steps"))
                    {
                        var tc = _testproject.TestCases.Find(_workItem.Id);
                        bool DidWeChange = false;
                        // Only actions that are ITestStep are checked; other action kinds in the
                        // test case are left as they are.
                        var steps =
                            tc.Actions.Where(step => step is ITestStep);
                        foreach (ITestStep step in steps)
                        {
                            // Title and expected result each get their own RunSpellCheck pass, and
                            // each pass first empties the document.
                            var res = RunSpellCheck(step.Title);
                            if (res != null)
                            {
                                step.Title = new ParameterizedString(res);
                                DidWeChange = true;
                            }

                            var expRes = RunSpellCheck(step.ExpectedResult);
                            if (expRes != null)
                            {
                                step.ExpectedResult = new ParameterizedString(expRes);
                                DidWeChange = true;
                            }

                        }
                        // The test case is saved and refreshed only when at least one title or
                        // expected result changed.
                        if (DidWeChange)
                        {
                            tc.Save();
                            tc.Refresh();
                            DisplayStatus("Refresh Test Case to see changes", false);
                        }
                        else
                        {
                            DisplayStatus(Resources.Spelling_Grammar_Complete, false);
                        }
                    }
                    else
                    {
                        // Other wit fields
                        var runRes = RunSpellCheck(text);
                        if (runRes == null)
                        {
                            DisplayStatus(Resources.Spelling_Grammar_Complete, false);
                        }
                        else
                        {
                            // The work item field is changed in memory only, and no status is
                            // shown in this branch.
                            _workItem.Fields[field.FieldName].Value = runRes;
                        }
                    }
                }
                else
                {
                    DisplayStatus(Resources.Spelling_Grammar_Complete, false);
                }
            }
            finally
            {
                // False is the do-not-save value Word's Quit takes, and the finally block runs it
                // even when the check throws.
                object doNotSaveChanges = false;
                object originalFormat = Missing.Value;
                object routeDocument = Missing.Value;
                app.Quit(ref doNotSaveChanges, ref originalFormat, ref routeDocument);
            }
        }
    }
}
