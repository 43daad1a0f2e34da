/*
 * Holds the bindable state of one clothing layer in a look: the clothing and its layer index, a
 * link to a parent layer, its contours, cages, stretch and transition data, loading flags and the
 * mesh parts that draw it. Most values sit in data-bind Property objects, so setting them through
 * the wrappers notifies bound views. Clothing, Index and ClothingVisualization are plain
 * properties and raise no change. Sleeve permission is computed on demand by walking the parent
 * chain, so it follows any later change of ParentLayer.
 */
using Belterex.Catalog.Core.ClothingCombination.Data;
using Belterex.Catalog.Core.ClothingCombination.Logic;
using Belterex.Catalog.Core.ClothingCombination.Utils;
using Belterex.Catalog.Core.ClothingStretch.Logic;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Models;
using Belterex.Catalog.Core.Looks.Data;
using Belterex.Catalog.Data.Contours;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Core.Looks.Contexts
{
	/// <summary>
	/// One layer of a Look.
	/// 
	/// Warning: A layer is only meaningful in the context of a Look. It references its parent layer,
	/// which can be changed later, which will invalidate any layer calculations,
	/// </summary>
	public class LookLayerContext : Context
	{
		#region Fields

		private readonly Property<Cage> baseCageProperty = new Property<Cage>();

		private readonly Property<Cage> cageProperty = new Property<Cage>();

		private readonly Property<ClothingContour> contourProperty = new Property<ClothingContour>();

		private readonly Property<ClothingContour> contourTorsoProperty = new Property<ClothingContour>();
		
		private readonly Property<bool> hasLoadingFailedProperty = new Property<bool>();

		private readonly Property<bool> isHiddenProperty = new Property<bool>();

		private readonly Property<bool> isLoadingProperty = new Property<bool>();

		private readonly Property<LookLayerContext> parentLayerProperty = new Property<LookLayerContext>();

		/// <summary>
		/// The parts collection is created once here and its property has no setter, so callers
		/// change the parts by editing this collection.
		/// </summary>
		private readonly Property<Collection<LookLayerPartContext>> partsProperty = new Property<Collection<LookLayerPartContext>>(new Collection<LookLayerPartContext>());

		private readonly Property<ClothingStretch.Logic.ClothingStretch> stretchProperty = new Property<ClothingStretch.Logic.ClothingStretch>();

		private readonly Property<ClothingTransition> transitionProperty = new Property<ClothingTransition>();

		#endregion

		/// <summary>
		/// Index is the layer number taken from the clothing's category (see GetClothingLayer); it
		/// is stored as given and can be reassigned later.
		/// </summary>
		public LookLayerContext(ClothingContext clothing, int index)
		{
			this.Clothing = clothing;
			this.Index = index;
		}

		#region Properties

		public bool AllowSleeves
		{
			get
			{
				// Sleeves are allowed only if this clothing and every ancestor allow them. For
				// example, in a chain A <- B <- C where B forbids sleeves, C returns false even if
				// C's clothing allows them. The walk stops at a layer with no parent; Clothing
				// must not be null.
				return this.Clothing.AllowSleeves && (this.ParentLayer == null || this.ParentLayer.AllowSleeves);
			}
		}

		public Cage BaseCage
		{
			get { return this.baseCageProperty.Value; }
			set { this.baseCageProperty.Value = value; }
		}

		public Cage Cage
		{
			get { return this.cageProperty.Value; }
			set { this.cageProperty.Value = value; }
		}

		public ClothingContext Clothing { get; private set; }

		public ClothingVisualization ClothingVisualization { get; set; }

		public ClothingContour Contour
		{
			get { return this.contourProperty.Value; }
			set { this.contourProperty.Value = value; }
		}

		public ClothingContour ContourTorso
		{
			get { return this.contourTorsoProperty.Value; }
			set { this.contourTorsoProperty.Value = value; }
		}

		public bool HasLoadingFailed
		{
			get { return this.hasLoadingFailedProperty.Value; }
			set { this.hasLoadingFailedProperty.Value = value; }
		}

		public int Index { get; set; }

		public bool IsHidden
		{
			get { return this.isHiddenProperty.Value; }
			set { this.isHiddenProperty.Value = value; }
		}

		public bool IsLoading
		{
			get { return this.isLoadingProperty.Value; }
			set { this.isLoadingProperty.Value = value; }
		}

		/// <summary>
		/// Exposes the loading flag's Property itself so callers can subscribe to its changes, not
		/// just read the value.
		/// </summary>
		public Property<bool> IsLoadingProperty
		{
			get { return this.isLoadingProperty; }
		}

		public LookLayerContext ParentLayer
		{
			get { return this.parentLayerProperty.Value; }
			set { this.parentLayerProperty.Value = value; }
		}

		public Collection<LookLayerPartContext> Parts
		{
			get { return this.partsProperty.Value; }
		}

		public ClothingStretch.Logic.ClothingStretch Stretch
		{
			get { return this.stretchProperty.Value; }
			set { this.stretchProperty.Value = value; }
		}

		public ClothingTransition Transition
		{
			get { return this.transitionProperty.Value; }
			set { this.transitionProperty.Value = value; }
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			return string.Format("Clothing: {0}, Index: {1}", this.Clothing, this.Index);
		}

		#endregion
	}
}
