/*
 * Exercises the spelling control that Spell.wicc names, built by the WorkItemForm example's
 * CreateControl, and its FieldSelect dialog, against work items read from workitems.xml. Each test
 * opens the control in a form or opens the dialog directly. Choose answers the modal dialog from a
 * timer that ticks on the same message loop the dialog runs. Parallel running is turned off for
 * the assembly: Application.OpenForms is shared by the whole process, so one test could pick up
 * another test's dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using LANDANIX.Examples.WorkItemForm;
using LANDANIX.WitSpellChecker.SpellChecker;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANDANIX.Tests
{
    /// <summary>
    /// Drives the control as a user does: clicks its button and, once the FieldSelect dialog's list
    /// has filled, selects a field and clicks start.
    /// </summary>
    public class SpellTests
    {
        private static readonly string WorkItemsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "workitems.xml");

        [Fact]
        public void FieldSelectListsOnlyFreeTextFieldsAndHandsBackTheChosenOne()
        {
            // Shows the dialog modally for work item 1; Choose selects Description once the list
            // settles, then clicks start.
            using (FieldSelect dialog = new FieldSelect(new WorkItemStore(WorkItemsFile).GetWorkItem(1)))
            {
                // Work item 1 is expected to offer only Title and Description, in that order.
                Assert.Equal(new[] { "System.Title", "System.Description" }, Choose("System.Description", () => dialog.ShowDialog()));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // Clicking start is expected to close the dialog with OK and leave the chosen
                // reference name in FieldName.
                Assert.Equal("System.Description", dialog.FieldName);
            }
        }

        [Fact]
        public void APlainFieldGetsTheCorrectedTextOrTheCompleteStatus()
        {
            WorkItem workItem = new WorkItemStore(WorkItemsFile).GetWorkItem(1);
            using (Form form = Open(workItem))
            {
                // Title gets its text corrected in place and an empty status, while Description
                // ends with the complete status and its corrected text; each assert reads the work
                // item's live field value.
                Assert.Equal("", Check(form, "System.Title"));
                Assert.Equal("Checker does not receive a separate field", workItem.Fields["System.Title"].Value);
                Assert.Equal("Spelling and grammar complete.", Check(form, "System.Description"));
                Assert.Equal("The list shows every text field of the work item.", workItem.Fields["System.Description"].Value);
            }
        }

        [Fact]
        public void ATestCaseGetsEachStepCheckedAndSaved()
        {
            WorkItem workItem = new WorkItemStore(WorkItemsFile).GetWorkItem(2);
            using (Form form = Open(workItem))
            {
                // For a test case's Steps field, the control is expected to say that the test case
                // must be refreshed; the form is disposed before the field is read.
                Assert.Equal("Refresh Test Case to see changes", Check(form, "Microsoft.VSTS.TCM.Steps"));
            }
            // The saved Steps XML keeps its order: the shared-steps compref still sits between the
            // two steps, with ref 7.
            XElement steps = XElement.Parse((string)workItem.Fields["Microsoft.VSTS.TCM.Steps"].Value);
            Assert.Equal(new[] { "step", "compref", "step" }, steps.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("7", (string)steps.Element("compref").Attribute("ref"));
            // Every action and expected result, in document order, is expected to hold its
            // corrected text.
            Assert.Equal(new[] { "Open the necessary test case", "The form is shown", "Click the button", "Errors that occurred are listed" },
                steps.Descendants("parameterizedString").Select(s => s.Value));
        }

        private static Form Open(WorkItem workItem)
        {
            Form form = new Form();
            form.Controls.Add(Program.CreateControl(workItem));
            // Show is not modal, so Open returns at once and the test can go on to click the
            // control's button.
            form.Show();
            return form;
        }

        /// <summary>
        /// Clicks the control's button, chooses the field and returns the status that the control shows.
        /// </summary>
        private static string Check(Form form, string referenceName)
        {
            // The form holds only the control, so it is the first child; its button and status
            // label are found by their control names.
            Control spell = form.Controls[0];
            Choose(referenceName, () => ((Button)spell.Controls["button1"]).PerformClick());
            return spell.Controls["lblSpellStatus"].Text;
        }

        /// <summary>
        /// While open runs, waits until the dialog's list has not changed for three ticks, then selects
        /// the field and clicks start, or closes the dialog when the field is not listed. Returns the
        /// listed reference names.
        /// </summary>
        private static List<string> Choose(string referenceName, Action open)
        {
            List<string> listed = null;
            // count starts at -1, which no list can have, so the first tick always resets
            // unchanged to 0. If the list holds 4 items at every tick, unchanged goes 0, 1, 2, 3,
            // and the fourth tick acts, about 400 ms after the dialog appears.
            int count = -1, unchanged = 0;
            // A Windows Forms timer ticks through the thread's message loop, which a modal
            // ShowDialog keeps pumping, so the handler runs while open is blocked.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    FieldSelect dialog = Application.OpenForms.OfType<FieldSelect>().FirstOrDefault();
                    // Until the dialog is open there is nothing to watch, and the counters are
                    // left as they were.
                    if (dialog == null)
                        return;
                    ListView list = (ListView)dialog.Controls["field_listbox"];
                    unchanged = list.Items.Count == count ? unchanged + 1 : 0;
                    count = list.Items.Count;
                    if (unchanged < 3)
                        return;
                    // Stopping first keeps later ticks from acting again while the click or Close
                    // runs.
                    timer.Stop();
                    listed = list.Items.Cast<ListViewItem>().Select(i => i.Name).ToList();
                    // Items are looked up by key, which is each item's Name, the same value that
                    // is collected as a reference name; a field that is not listed closes the
                    // dialog instead.
                    if (list.Items.ContainsKey(referenceName))
                    {
                        list.Items[referenceName].Selected = true;
                        ((Button)dialog.Controls["btn_start"]).PerformClick();
                    }
                    else
                        dialog.Close();
                };
                timer.Start();
                // open blocks until the dialog closes, and the timer is disposed only after that.
                open();
            }
            // Stays null if no dialog was seen to settle before open returned.
            return listed;
        }
    }
}
