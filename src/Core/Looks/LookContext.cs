/*
 * Bindable model of one look: its clothings, the layers built from them, and stored metadata such
 * as id, name, asset, like count and saved and loading flags. The ordering constructor sorts the
 * clothings by layer number and chains one LookLayerContext per clothing, each pointing to the one
 * before it as parent. Load listeners are notified only when DoLoad is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks.Contexts;
using Belterex.Catalog.Core.Looks.Utils;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Core.Looks
{
	/// <summary>
	/// A look is a component of a puppet, consisting of a number
	/// of clothings. It is added to or modified in the look editing progress.
	/// </summary>
	public class LookContext : Context
	{
		#region Constructors and Destructors

		public LookContext()
		{
			// The default constructor starts with empty clothings and layers, so neither
			// collection is null.
			this.clothingsProperty.Value = new Collection<ClothingContext>();
			this.Layers = new Collection<LookLayerContext>();
		}

		public LookContext(IEnumerable<ClothingContext> lookClothings, bool isTuckEnabled)
		{
			// A null sequence gives an empty look. Clothings are sorted from highest layer number
			// to lowest, and OrderByDescending keeps the input order for equal numbers; for
			// example, layers 1, 3, 2 become 3, 2, 1.
			var clothings = lookClothings == null ? new Collection<ClothingContext>() : new Collection<ClothingContext>(lookClothings.OrderByDescending(clothing => clothing.GetClothingLayer(isTuckEnabled)));
			this.clothingsProperty.Value = clothings;

			this.Layers = new Collection<LookLayerContext>();
			LookLayerContext parentLayer = null;

			foreach (ClothingContext clothing in clothings)
			{
				int index = clothing.GetClothingLayer(isTuckEnabled);
				// Each layer's parent is the layer added just before it, so the first,
				// highest-numbered layer has no parent. For 3, 2, 1, layer 1's parent is 2 and
				// layer 2's parent is 3.
				var layer = new LookLayerContext(clothing, index) { ParentLayer = parentLayer };
				this.Layers.Add(layer);
				parentLayer = layer;
			}
		}

		#endregion

		#region Fields

		private readonly Property<string> assetProperty = new Property<string>();

		private readonly Property<Collection<ClothingContext>> clothingsProperty = new Property<Collection<ClothingContext>>();

		private readonly Property<int> idProperty = new Property<int>();

		private readonly Property<bool> isLoadingProperty = new Property<bool>();

		private readonly Property<bool> isSavedProperty = new Property<bool>();

		private readonly Property<Collection<LookLayerContext>> layersProperty = new Property<Collection<LookLayerContext>>();

		private readonly DataTrigger likedTrigger = new DataTrigger();

		private readonly Property<int> likesProperty = new Property<int>();

		private readonly Property<string> nameProperty = new Property<string>();

		#endregion

		#region Events

		public event Action<LookContext> Load;

		#endregion

		#region Properties

		public string Asset
		{
			get { return this.assetProperty.Value; }
			set { this.assetProperty.Value = value; }
		}

		public Collection<ClothingContext> Clothings
		{
			get { return this.clothingsProperty.Value; }
		}

		public int Id
		{
			get { return this.idProperty.Value; }
			set { this.idProperty.Value = value; }
		}

		public bool IsLoading
		{
			get { return this.isLoadingProperty.Value; }
			set { this.isLoadingProperty.Value = value; }
		}

		public bool IsSaved
		{
			get { return this.isSavedProperty.Value; }
			set { this.isSavedProperty.Value = value; }
		}

		public Collection<LookLayerContext> Layers
		{
			get { return this.layersProperty.Value; }
			set { this.layersProperty.Value = value; }
		}

		public DataTrigger LikedTrigger
		{
			get { return this.likedTrigger; }
		}

		public int Likes
		{
			get { return this.likesProperty.Value; }
			set { this.likesProperty.Value = value; }
		}

		public string Name
		{
			get { return this.nameProperty.Value; }
			set { this.nameProperty.Value = value; }
		}

		#endregion

		#region Public Methods and Operators

		public void DoLoad()
		{
			this.OnLoad();
		}

		#endregion

		#region Methods

		private void OnLoad()
		{
			// Copying the handler first means a listener removed between the null check and the
			// call cannot cause a null invocation.
			var handler = this.Load;
			if (handler != null)
			{
				handler(this);
			}
		}

		#endregion
	}
}
