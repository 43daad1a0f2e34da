/*
 * Collects the selection events of a bindable collection of gallery image button contexts into one
 * Select event. A collection observer hooks OnSelect to each button's Select when the button is
 * registered and unhooks it when the button is unregistered, so buttons added or removed later
 * need no manual wiring.
 */
using Slash.Unity.DataBind.Core.Data;
using System;
using UnityEngine;
using Slash.Unity.DataBind.Foundation.Utils;

namespace Belterex.Catalog.Calsaza.ClothingDetails.Views
{
	public class ClothingGalleryImageSelectionContext : Context
	{
		/// <summary>
		/// This property has no setter, so callers change the buttons by editing the returned
		/// collection, which the observer watches.
		/// </summary>
		public Collection<ClothingGalleryImageButtonContext> ImageButtons { get { return this.imageButtonsProperty.Value; } }
		public event Action<ClothingGalleryImageButtonContext> Select;

		private readonly CollectionObserver<ClothingGalleryImageButtonContext> imageButtonsObserver = new CollectionObserver<ClothingGalleryImageButtonContext>();

		private readonly Property<Collection<ClothingGalleryImageButtonContext>> imageButtonsProperty = new Property<Collection<ClothingGalleryImageButtonContext>>(new Collection<ClothingGalleryImageButtonContext>());


		public ClothingGalleryImageSelectionContext()
		{
			this.imageButtonsObserver.RegisterItem += button => button.Select += this.OnSelect;
			this.imageButtonsObserver.UnregisterItem += button => button.Select -= this.OnSelect;

			this.imageButtonsObserver.Init(this.imageButtonsProperty.Value);
		}

		private void OnSelect(ClothingGalleryImageButtonContext button)
		{
			// Raising is skipped when nobody has subscribed.
			if (this.Select != null) this.Select(button);
		}
	}
}
