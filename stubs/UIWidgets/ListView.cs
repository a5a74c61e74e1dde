// Stand-in for UIWidgets' ListView: a list of strings with one selected item; selecting raises OnSelect.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UIWidgets
{
    public class ListView : MonoBehaviour
    {
        public List<string> DataSource = new List<string>();
        /// <summary>Raised with the index and the text of the item selected.</summary>
        public UnityEvent<int, string> OnSelect = new UnityEvent<int, string>();

        public int SelectedIndex { get; private set; } = -1;

        public int Add(string item) { DataSource.Add(item); return DataSource.Count - 1; }

        public void Clear() { DataSource.Clear(); SelectedIndex = -1; }

        /// <summary>Redraws the items (nothing is drawn here).</summary>
        public void UpdateItems() { }

        public void Select(int index)
        {
            if (index < 0 || index >= DataSource.Count) return;
            SelectedIndex = index;
            OnSelect.Invoke(index, DataSource[index]);
        }
    }
}
