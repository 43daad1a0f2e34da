using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace Belterex.Catalog.Core.ClothingCategories.Views
{
    /// <summary>
    /// Supports information about an item selection.
    /// </summary>
    /// <typeparam name="TContext">Type of item context.</typeparam>
    public class ContextSelection<TContext> : Slash.Unity.DataBind.Core.Data.Context
        where TContext : class
    {
        /// <summary>
        /// Collection of items.
        /// </summary>
        private readonly Collection<TContext> collection;

        /// <summary>
        /// True if currently selected item has a successor, false otherwise.
        /// </summary>
        private readonly Property<bool> hasNextItemProperty = new Property<bool>();

        /// <summary>
        /// True if currently selected item has a predecessor, false otherwise.
        /// </summary>
        private readonly Property<bool> hasPrevItemProperty = new Property<bool>();

        /// <summary>
        /// Current items selection.
        /// </summary>
        private readonly Property<TContext> selectionProperty;

        /// <summary>
        /// The collection and property are shared with the owner, so changes made through this
        /// object show up there too.
        /// </summary>
        public ContextSelection(Collection<TContext> collection, Property<TContext> selectionProperty)
        {
            this.collection = collection;
            this.selectionProperty = selectionProperty;
            // Has-prev and has-next are only refreshed when the selection changes, never when the
            // collection changes, and stay false until the first change.
            this.selectionProperty.ValueChanged += this.OnSelectionChanged;
        }

        public bool HasNextItem
        {
            get { return this.hasNextItemProperty.Value; }
            set { this.hasNextItemProperty.Value = value; }
        }

        public bool HasPrevItem
        {
            get { return this.hasPrevItemProperty.Value; }
            set { this.hasPrevItemProperty.Value = value; }
        }

        public TContext SelectedItem
        {
            get { return this.selectionProperty.Value; }
            set { this.selectionProperty.Value = value; }
        }

        public int SelectionIndex
        {
            // Returns -1 when the selected item is null or not in the collection.
            get { return this.collection.IndexOf(this.SelectedItem); }
        }

        /// <summary>
        /// When true, stepping past either end wraps to the other end; otherwise the index is
        /// clamped.
        /// </summary>
        public bool UseRoundRobin { get; set; }

        /// <summary>
        /// Select next element from collection.
        /// </summary>
        public void DoSelectNext()
        {
            this.ChangeSelectionIndex(1);
        }

        /// <summary>
        /// Select previous element from collection.
        /// </summary>
        public void DoSelectPrev()
        {
            this.ChangeSelectionIndex(-1);
        }

        private void ChangeSelectionIndex(int delta)
        {
            // With an empty collection the clamped index below would be -1 and indexing would
            // throw.
            if (this.collection.Count == 0)
            {
                return;
            }

            // Change index
            var index = this.SelectionIndex;
            // If nothing is selected the index is -1, so next gives 0 and prev gives -2, which
            // maps to the last or the first item.
            var nextIndex = index + delta;

            if (nextIndex < 0)
            {
                if (this.UseRoundRobin)
                {
                    nextIndex = this.collection.Count - 1;
                }
                else
                {
                    nextIndex = 0;
                }
            }
            else if (nextIndex >= this.collection.Count)
            {
                if (this.UseRoundRobin)
                {
                    nextIndex = 0;
                }
                else
                {
                    nextIndex = this.collection.Count - 1;
                }
            }

            // Skips the assignment at a clamped end so no change event fires.
            if (nextIndex != index)
            {
                this.SelectedItem = this.collection[nextIndex];
            }
        }

        private void OnSelectionChanged()
        {
            // Update prev item property
            this.HasPrevItem = this.collection.Count > 0 && this.SelectedItem != this.collection[0];

            // Update next item property
            this.HasNextItem = this.collection.Count > 0 && this.SelectedItem != this.collection[this.collection.Count - 1];
        }
    }
}
