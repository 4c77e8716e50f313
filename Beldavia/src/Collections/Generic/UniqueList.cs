using System;
using System.Collections.ObjectModel;

namespace Beldavia.Collections.Generic
{
    /// <summary>
    /// A list that holds each value once: adding or inserting a value it already holds does
    /// nothing.
    /// </summary>
    [Serializable]
    public class UniqueList<T> : Collection<T>
    {
        protected override void InsertItem(int index, T item)
        {
            if (!Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }
}
