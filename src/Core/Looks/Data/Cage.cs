using System;
using System.Collections.Generic;
using Belterex.Catalog.Data.Contours;

namespace Belterex.Catalog.Core.Looks.Data
{
	/// <summary>
	/// A "cage" in which all inner parts of a clothing sit.
	/// 
	/// A cage consists of multiple cycles, which all lie within the max extends of the contour.
	/// </summary>
	[Serializable]
	public class Cage
	{
		#region Nested Types

		/// <summary>
		/// A closed ring of contour points. Vertices may be null; ToString reports null as zero.
		/// </summary>
		public class Cycle
		{
			#region Fields

			public List<ContourPoint> Vertices;

			#endregion

			#region Methods

			public override string ToString()
			{
				return string.Format("Vertices: {0}", this.Vertices == null ? 0 : this.Vertices.Count);
			}

			#endregion
		}

		#endregion

		public Cage()
		{
			// Both lists start empty, but being public fields they can still be set to null, so
			// ToString guards for that.
			this.Cycles = new List<Cycle>();
			this.Holes = new List<Cycle>();
		}

		#region Fields

		public List<Cycle> Cycles;

		/// <summary>
		/// Cycles cut out of the cage, kept apart from the outer Cycles.
		/// </summary>
		public List<Cycle> Holes;

		#endregion

		#region Methods

		public override string ToString()
		{
			return string.Format("Cycles: {0}, Holes: {1}", this.Cycles == null ? 0 : this.Cycles.Count, this.Holes == null ? 0 : this.Holes.Count);
		}

		#endregion
	}
}
