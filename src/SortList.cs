using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Wassapp
{
    /// <summary>
    /// A bindable list that keeps its items in ascending order: Add puts each item in its place,
    /// Sort puts the list back in order after an item changed.
    /// </summary>
    public class SortList<T> : BindingList<T>
        where T : IComparable<T>
    {
        protected override void InsertItem(int index, T item)
        {
            index = 0;
            while (index < Count && this[index].CompareTo(item) <= 0)
                index++;

            base.InsertItem(index, item);
        }

        public void Sort()
        {
            List<T> items = new List<T>(this);
            items.Sort();

            RaiseListChangedEvents = false;
            for (int i = 0; i < items.Count; i++)
                SetItem(i, items[i]);
            RaiseListChangedEvents = true;

            ResetBindings();
        }
    }
}
