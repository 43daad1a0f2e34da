/*
 * Bindable state of one drawable piece of a look layer: its mesh, texture, sorting order and three
 * contours.
 */
using Belterex.Catalog.Data.Contours;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace Belterex.Catalog.Core.Looks.Contexts
{
	/// <summary>
	/// One part of a LookLayer.
	/// </summary>
	public class LookLayerPartContext : Context
	{
		#region Fields

		private readonly Property<ClothingContour> cageContourProperty = new Property<ClothingContour>();

		private readonly Property<Mesh> meshProperty = new Property<Mesh>();

		private readonly Property<ClothingContour> stretchContourProperty = new Property<ClothingContour>();

		private readonly Property<Texture> textureProperty = new Property<Texture>();

		#endregion

		/// <summary>
		/// Starts with every reference null and SortingOrder at zero.
		/// </summary>
		public LookLayerPartContext()
		{
		}

		#region Properties

		public ClothingContour CageContour
		{
			get { return this.cageContourProperty.Value; }
			set { this.cageContourProperty.Value = value; }
		}

		/// <summary>
		/// InitialContour and SortingOrder are plain auto-properties, so setting them raises no
		/// data-bind notification, unlike the Property-backed members that bound views observe.
		/// </summary>
		public ClothingContour InitialContour { get; set; }

		public Mesh Mesh
		{
			get { return this.meshProperty.Value; }
			set { this.meshProperty.Value = value; }
		}

		public int SortingOrder { get; set; }

		public ClothingContour StretchContour
		{
			get { return this.stretchContourProperty.Value; }
			set { this.stretchContourProperty.Value = value; }
		}

		public Texture Texture
		{
			get { return this.textureProperty.Value; }
			set { this.textureProperty.Value = value; }
		}

		#endregion
	}
}
