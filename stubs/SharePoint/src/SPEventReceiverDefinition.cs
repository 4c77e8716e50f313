// Stand-in for SharePoint: the event receivers registered on a list (kept with the list; the stand-in raises no events).
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public enum SPEventReceiverType
    {
        ItemAdding = 1,
        ItemUpdating = 2,
        ItemDeleting = 3,
        ItemAdded = 10001,
        ItemUpdated = 10002,
        ItemDeleted = 10003
    }

    [Serializable]
    public sealed class SPEventReceiverDefinitionCollection : IEnumerable<SPEventReceiverDefinition>
    {
        internal readonly List<SPEventReceiverDefinition> Items = new List<SPEventReceiverDefinition>();

        /// <summary>A new definition for this list; it is registered by its Update.</summary>
        public SPEventReceiverDefinition Add()
        {
            return new SPEventReceiverDefinition(this);
        }

        public IEnumerator<SPEventReceiverDefinition> GetEnumerator()
        {
            return ((IEnumerable<SPEventReceiverDefinition>)this.Items.ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    [Serializable]
    public sealed class SPEventReceiverDefinition
    {
        private readonly SPEventReceiverDefinitionCollection owner;

        internal SPEventReceiverDefinition(SPEventReceiverDefinitionCollection owner)
        {
            this.owner = owner;
        }

        public string Name { get; set; }

        public SPEventReceiverType Type { get; set; }

        public int SequenceNumber { get; set; }

        public string Assembly { get; set; }

        public string Class { get; set; }

        public void Update()
        {
            if (!this.owner.Items.Contains(this))
            {
                this.owner.Items.Add(this);
            }
            SPStore.Save();
        }

        public void Delete()
        {
            this.owner.Items.Remove(this);
            SPStore.Save();
        }
    }
}
