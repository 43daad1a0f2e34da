/*
 * Holds the look editor's bindable state and turns selection requests into a SelectClothing event.
 * LookEditorMediator fills the look, highlight, selected clothing, IsOn flag and clothing trigger
 * from signals, and LookEditorView sets CanEdit. Requests made through DoSelectClothing or
 * DoClearClothing go back out through the event for the mediator to handle.
 */
using Slash.Unity.DataBind.Core.Data;
using System;
using UnityEngine;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks;

namespace Belterex.Catalog.Calsaza.LookEditor.Views
{
	public class LookEditorContext : Context
	{
		private readonly Property<bool> canEditProperty = new Property<bool>();

		/// <summary>
		/// Fired by the mediator whenever clothings change; it carries no value, only the moment of
		/// change.
		/// </summary>
		private readonly DataTrigger clothingChangedTrigger = new DataTrigger();

		private readonly Property<bool> isOnProperty = new Property<bool>();

		private readonly Property<LookContext> lookProperty = new Property<LookContext>();

		private readonly Property<ClothingContext> highlightClothingProperty = new Property<ClothingContext>();

		private readonly Property<ClothingContext> selectedClothingProperty = new Property<ClothingContext>();

		public bool CanEdit
		{
			get
			{
				return this.canEditProperty.Value;
			}
			set
			{
				this.canEditProperty.Value = value;
			}
		}

		public DataTrigger ClothingChangedTrigger
		{
			get { return this.clothingChangedTrigger; }
		}

		public ClothingContext HighlightClothing
		{
			get { return this.highlightClothingProperty.Value; }
			set { this.highlightClothingProperty.Value = value; }
		}

		public bool IsOn
		{
			get
			{
				return this.isOnProperty.Value;
			}
			set
			{
				this.isOnProperty.Value = value;
			}
		}

		public LookContext Look
		{
			get
			{
				return this.lookProperty.Value;
			}
			set
			{
				this.lookProperty.Value = value;
			}
		}

		public ClothingContext SelectedClothing
		{
			get { return this.selectedClothingProperty.Value; }
			set { this.selectedClothingProperty.Value = value; }
		}

		/// <summary>
		/// Clearing is a selection of null, which the mediator turns into index -1.
		/// </summary>
		public void DoClearClothing()
		{
			this.OnSelectClothing(null);
		}

		public void DoSelectClothing(ClothingContext clothing)
		{
			this.OnSelectClothing(clothing);
		}

		public event Action<ClothingContext> SelectClothing;

		private void OnSelectClothing(ClothingContext clothing)
		{
			// Reads the event once so the null check and the call use the same delegate list; with
			// no subscriber nothing happens.
			Action<ClothingContext> selectClothing = this.SelectClothing;
			if (selectClothing != null)
			{
				selectClothing(clothing);
			}
		}
	}
}
