// Stand-in for the EPiServer CMS: pages (one object per language version) and their properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EPiServer.Core
{
    /// <summary>One language version of a page.</summary>
    public class PageData : IContent, IResourceable
    {
        public PageData()
        {
            PageLink = PageReference.EmptyReference;
            ParentLink = PageReference.EmptyReference;
            ContentGuid = Guid.NewGuid();
            Status = VersionStatus.Published;
            Created = Changed = DateTime.Now;
            Property = new PropertyDataCollection();
        }

        public PageReference PageLink { get; set; }
        public PageReference ParentLink { get; set; }
        public ContentReference ContentLink { get { return PageLink; } }
        ContentReference IContent.ParentLink { get { return ParentLink; } }
        public Guid ContentGuid { get; set; }
        public Guid ContentAssetsID { get; set; }
        public string PageName { get; set; }
        public string Name { get { return PageName; } }
        public int PageTypeID { get; set; }
        public string LanguageBranch { get; set; }
        public string LanguageID { get { return LanguageBranch; } }
        public VersionStatus Status { get; set; }
        public bool PendingPublish { get; set; }
        public DateTime Created { get; set; }
        public string CreatedBy { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
        public PageShortcutType ShortcutType { get; set; }

        /// <summary>The classic link "template?id=N&amp;epslanguage=xx", or the target of an external shortcut.</summary>
        public string LinkURL { get; set; }

        public PropertyDataCollection Property { get; private set; }

        /// <summary>A built-in value by name, else the value of the property of that name (null if none).</summary>
        public object this[string name]
        {
            // The indexer has only a getter in this stub, unlike EPiServer's PageData, whose
            // indexer can also be set, which is how a value is written to a property of a writable
            // page.
            get
            {
                switch (name)
                {
                    case "PageTypeID": return PageTypeID;
                    case "PageName": return PageName;
                    case "PageShortcutType": return ShortcutType;
                }
                PropertyData property = Property[name];
                return property == null ? null : property.Value;
            }
        }
    }

    public class PageDataCollection : Collection<PageData>
    {
        public bool Exists(PageReference pageLink)
        {
            return this.Any(p => p.PageLink == pageLink);
        }
    }

    public enum PropertyDataType
    {
        Number,
        PageType,
        String,
        LongString
    }

    /// <summary>A typed value of a page, kept under a name.</summary>
    public abstract class PropertyData
    {
        private bool _isModified;
        private bool _isReadOnly;

        public string Name { get; set; }
        public abstract object Value { get; set; }
        public abstract PropertyDataType Type { get; }
        public abstract Type PropertyValueType { get; }

        public virtual bool IsNull
        {
            get { return Value == null; }
        }

        public virtual bool IsModified
        {
            get { return _isModified; }
            set
            {
                ThrowIfReadOnly();
                _isModified = value;
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
        }

        public void MakeReadOnly()
        {
            _isReadOnly = true;
        }

        protected abstract void SetDefaultValue();

        /// <summary>Sets the value from its stored string form.</summary>
        public abstract void ParseToSelf(string value);

        /// <summary>Creates a new property of this kind holding the value parsed from its stored string form.</summary>
        public abstract PropertyData ParseToObject(string value);

        /// <summary>The value as it is stored.</summary>
        public abstract object SaveData(PropertyDataCollection properties);

        public virtual void Clear()
        {
            ThrowIfReadOnly();
            SetDefaultValue();
            Modified();
        }

        protected void Modified()
        {
            _isModified = true;
        }

        protected void ThrowIfReadOnly()
        {
            if (_isReadOnly)
                throw new NotSupportedException("The property " + Name + " is read-only.");
        }

        /// <summary>Runs the setter on a writable property and marks it modified.</summary>
        protected void SetPropertyValue(object value, Action setValue)
        {
            ThrowIfReadOnly();
            setValue();
            Modified();
        }

        public virtual PropertyData CreateWritableClone()
        {
            PropertyData clone = (PropertyData)MemberwiseClone();
            clone._isReadOnly = false;
            return clone;
        }

        public virtual PropertyData Copy()
        {
            return (PropertyData)MemberwiseClone();
        }

        /// <summary>
        /// This stub always gives null, unlike EPiServer, which creates the control registered for
        /// the property's type.
        /// </summary>
        public virtual IPropertyControl CreatePropertyControl()
        {
            return null;
        }

        public override string ToString()
        {
            return IsNull ? string.Empty : Value.ToString();
        }
    }

    public class PropertyString : PropertyData
    {
        private string _value;

        public override object Value
        {
            get { return _value; }
            set { SetPropertyValue(value, delegate { _value = value as string; }); }
        }

        public override PropertyDataType Type { get { return PropertyDataType.String; } }
        public override Type PropertyValueType { get { return typeof(string); } }
        public override bool IsNull { get { return string.IsNullOrEmpty(_value); } }
        protected override void SetDefaultValue() { _value = null; }
        public override void ParseToSelf(string value) { Value = value; }
        public override PropertyData ParseToObject(string value) { return new PropertyString { Name = Name, Value = value }; }
        public override object SaveData(PropertyDataCollection properties) { return _value; }
    }

    public class PropertyLongString : PropertyString
    {
        public override PropertyDataType Type { get { return PropertyDataType.LongString; } }
        public override PropertyData ParseToObject(string value) { return new PropertyLongString { Name = Name, Value = value }; }
    }

    public class PropertyNumber : PropertyData
    {
        private int? _number;

        public int Number
        {
            get { return _number ?? 0; }
            set { Value = value; }
        }

        public override object Value
        {
            get { return _number; }
            set { SetPropertyValue(value, delegate { _number = value == null ? (int?)null : Convert.ToInt32(value); }); }
        }

        public override PropertyDataType Type { get { return PropertyDataType.Number; } }
        public override Type PropertyValueType { get { return typeof(int); } }
        protected override void SetDefaultValue() { _number = null; }
        public override void ParseToSelf(string value) { Value = string.IsNullOrEmpty(value) ? null : (object)int.Parse(value); }
        public override PropertyData ParseToObject(string value) { PropertyNumber p = new PropertyNumber { Name = Name }; p.ParseToSelf(value); return p; }
        public override object SaveData(PropertyDataCollection properties) { return _number; }
    }

    /// <summary>The properties of one page version, found by name.</summary>
    public class PropertyDataCollection : IEnumerable<PropertyData>
    {
        private readonly List<PropertyData> _items = new List<PropertyData>();

        /// <summary>The property of that name, or null; setting replaces it.</summary>
        public PropertyData this[string name]
        {
            get { return _items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
            set { _items[_items.IndexOf(this[name])] = value; }
        }

        public void Add(PropertyData property)
        {
            _items.Add(property);
        }

        public IEnumerator<PropertyData> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A control that shows or edits a property in a page.</summary>
    public interface IPropertyControl { }

    public interface IPageCriteriaQueryService
    {
        PageDataCollection FindPagesWithCriteria(PageReference pageLink, EPiServer.PropertyCriteriaCollection criterias);
    }
}
