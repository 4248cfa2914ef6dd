using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;

namespace LANDANIX.Examples.WorkItemForm
{
    /// <summary>
    /// Does a work item form's part for the custom control that Spell.wicc names: opens the work
    /// item, creates and binds the control, shows it in a window, and prints the work item's fields
    /// when the window closes. Arguments: work items file, id.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            WorkItem workItem = new WorkItemStore(args[0]).GetWorkItem(int.Parse(args[1]));
            Form form = new Form();
            form.Text = "Work Item " + workItem.Id;
            form.Controls.Add(CreateControl(workItem));
            Application.Run(form);
            foreach (Field field in workItem.Fields)
                Console.WriteLine(field.ReferenceName + ": " + field.Value);
        }

        /// <summary>
        /// Creates the control from the assembly and class that Spell.wicc names, and binds it to
        /// the work item's System.Title field as a form does.
        /// </summary>
        public static Control CreateControl(WorkItem workItem)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            XElement wicc = XElement.Load(Path.Combine(folder, "Spell.wicc"));
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, (string)wicc.Element("Assembly")));
            IWorkItemControl control = (IWorkItemControl)assembly.CreateInstance((string)wicc.Element("FullClassName"));
            control.SetSite(null);
            control.Properties = new StringDictionary();
            control.WorkItemFieldName = "System.Title";
            control.ReadOnly = false;
            control.WorkItemDatasource = workItem;
            return (Control)control;
        }
    }
}
