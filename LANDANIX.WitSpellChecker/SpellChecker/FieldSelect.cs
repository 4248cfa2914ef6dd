/*
 * Dialog that lists the work item's fields holding free text and lets the user pick one. Once the
 * form is shown, a background thread walks the fields and adds each candidate to the list through
 * Invoke. The start button stores the selected item's reference name in FieldName, sets
 * DialogResult to OK and closes; Spell reads both.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using LANDANIX.WitSpellChecker.Properties;

namespace LANDANIX.WitSpellChecker.SpellChecker
{
    public partial class FieldSelect : Form
    {
        /// <summary>
        /// Reference names never offered, whatever their type or value.
        /// </summary>
        private readonly List<string> _badFields = new List<string>
        {
            "Microsoft.VSTS.TCM.Parameters",
            "Microsoft.VSTS.TCM.LocalDataSource"
        };

        private WorkItem workItem;

        public FieldSelect(WorkItem workitem)
        {
            InitializeComponent();
            // Loading waits for Shown, so the list's handle already exists when the worker thread
            // calls Invoke.
            Shown += FieldSelectShown;
            workItem = workitem;
        }

        /// <summary>
        /// Set only by a successful selection; stays null when the dialog is closed otherwise.
        /// </summary>
        public string FieldName { get; set; }

        private void FieldSelectShown(object sender, EventArgs e)
        {
            var ts = new Thread(FindFields);
            ts.Start();
        }

        private void FindFields()
        {
            try
            {
                var fields = workItem.Fields;
                foreach (Field field in fields)
                {
                    // A field is listed only when it is editable, valid, not tied to allowed
                    // values, not excluded by name, not Boolean, PlainText, DateTime or Double,
                    // and holds a non-empty value.
                    if (field.IsEditable &&
                        field.IsValid &&
                        !field.IsLimitedToAllowedValues &&
                        !_badFields.Contains(field.ReferenceName) &&
                        !field.HasAllowedValuesList &&
                        field.FieldDefinition.FieldType != FieldType.Boolean &&
                        field.FieldDefinition.FieldType != FieldType.PlainText &&
                        field.FieldDefinition.FieldType != FieldType.DateTime &&
                        field.FieldDefinition.FieldType != FieldType.Double &&
                        !string.IsNullOrEmpty(Convert.ToString(field.Value)))
                        // empty fields
                    {
                        // Name carries the reference name that becomes FieldName; Text is the
                        // display name the user sees.
                        var fieldItem = new ListViewItem
                        {
                            Name = field.ReferenceName,
                            Text = field.Name
                        };
                        // FindFields runs on its own thread, so the add is marshalled to the UI
                        // thread whenever the list requires it.
                        if (field_listbox.InvokeRequired)
                        {
                            field_listbox.Invoke(new MethodInvoker(() => field_listbox.Items.Add(fieldItem)));
                        }
                        else
                        {
                            field_listbox.Items.Add(fieldItem);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception ends the scan; items added before it stay in the list.
                MessageBox.Show(exception.Message);
            }
        }

        private void BtnStartClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item can be selected.
            if (field_listbox.SelectedItems.Count > 0)
            {
                FieldName = field_listbox.SelectedItems[0].Name;
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("Please select Workitem Field for Spelling Check.", "Select Field",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }
    }
}
