// Stand-in for the TFS work item tracking client and server (Microsoft.TeamFoundation.*), which
// can't be had here: a store of work items read from an XML file such as workitems.xml, held in
// memory, with only the members that LANDANIX.WitSpellChecker calls and the host's way in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml.Linq;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.TestManagement.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
    public class WorkItemStore
    {
        private readonly List<WorkItem> _workItems;

        public WorkItemStore(string path)
        {
            TeamProjectCollection = new TfsTeamProjectCollection(this);
            _workItems = XElement.Load(path).Elements("workitem").Select(w => new WorkItem(this, w)).ToList();
        }

        public TfsTeamProjectCollection TeamProjectCollection { get; private set; }

        /// <summary>
        /// An unknown id throws ArgumentException in this stub, where TFS throws
        /// DeniedOrNotExistException.
        /// </summary>
        public WorkItem GetWorkItem(int id)
        {
            WorkItem workItem = _workItems.FirstOrDefault(w => w.Id == id);
            if (workItem == null)
                throw new ArgumentException("Work item " + id + " does not exist.");
            return workItem;
        }
    }

    public class WorkItem
    {
        internal WorkItem(WorkItemStore store, XElement workItem)
        {
            Store = store;
            Id = (int)workItem.Attribute("id");
            Project = (string)workItem.Attribute("project");
            Fields = new FieldCollection(workItem.Elements("field").Select(f => new Field(f)).ToList());
        }

        public int Id { get; private set; }

        public string Project { get; private set; }

        public WorkItemStore Store { get; private set; }

        public FieldCollection Fields { get; private set; }
    }

    public class FieldCollection : IEnumerable
    {
        private readonly List<Field> _fields;

        internal FieldCollection(List<Field> fields)
        {
            _fields = fields;
        }

        /// <summary>
        /// A reference name that is not present makes Single throw InvalidOperationException here,
        /// where TFS throws FieldDefinitionNotExistException.
        /// </summary>
        public Field this[string referenceName]
        {
            get { return _fields.Single(f => f.ReferenceName == referenceName); }
        }

        public bool Contains(string referenceName)
        {
            return _fields.Any(f => f.ReferenceName == referenceName);
        }

        public IEnumerator GetEnumerator()
        {
            return _fields.GetEnumerator();
        }
    }

    /// <summary>
    /// A field element's text is its value; its attributes say its type and the rules on it.
    /// </summary>
    public class Field
    {
        internal Field(XElement field)
        {
            Name = (string)field.Attribute("name");
            ReferenceName = (string)field.Attribute("ref");
            Value = field.Value;
            FieldDefinition = new FieldDefinition((FieldType)Enum.Parse(typeof(FieldType), (string)field.Attribute("type")));
            IsEditable = (bool?)field.Attribute("editable") ?? true;
            IsValid = (bool?)field.Attribute("valid") ?? true;
            IsLimitedToAllowedValues = (bool?)field.Attribute("limitedToAllowedValues") ?? false;
            HasAllowedValuesList = (bool?)field.Attribute("allowedValuesList") ?? false;
        }

        public string Name { get; private set; }

        public string ReferenceName { get; private set; }

        /// <summary>
        /// Setting Value checks nothing in this stub and leaves IsValid and the other flags as the
        /// file gave them, whereas TFS validates the field again against its rules.
        /// </summary>
        public object Value { get; set; }

        public bool IsEditable { get; private set; }

        public bool IsValid { get; private set; }

        public bool IsLimitedToAllowedValues { get; private set; }

        public bool HasAllowedValuesList { get; private set; }

        public FieldDefinition FieldDefinition { get; private set; }
    }

    public class FieldDefinition
    {
        internal FieldDefinition(FieldType fieldType)
        {
            FieldType = fieldType;
        }

        public FieldType FieldType { get; private set; }
    }

    /// <summary>
    /// TFS's FieldType has more values than these, such as TreePath and History.
    /// </summary>
    public enum FieldType
    {
        String,
        Integer,
        DateTime,
        PlainText,
        Html,
        Double,
        Boolean
    }
}

namespace Microsoft.TeamFoundation.Client
{
    public class TfsTeamProjectCollection
    {
        private readonly WorkItemStore _store;

        internal TfsTeamProjectCollection(WorkItemStore store)
        {
            _store = store;
        }

        /// <summary>
        /// Hands out the test management service; the stand-in has no other.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return serviceType == typeof(ITestManagementService) ? new TestManagementService(_store) : null;
        }
    }
}

namespace Microsoft.TeamFoundation.WorkItemTracking.Controls
{
    /// <summary>
    /// What a work item form calls on a custom control that its .wicc file names.
    /// </summary>
    public interface IWorkItemControl
    {
        event EventHandler BeforeUpdateDatasource;

        event EventHandler AfterUpdateDatasource;

        StringDictionary Properties { get; set; }

        bool ReadOnly { get; set; }

        object WorkItemDatasource { get; set; }

        string WorkItemFieldName { get; set; }

        void Clear();

        void FlushToDatasource();

        void InvalidateDatasource();

        void SetSite(IServiceProvider serviceProvider);
    }
}
