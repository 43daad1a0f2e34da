/*
 * Bindable wrapper for one clothing part config. Setting Config copies its IsBack flag, or false
 * for null; PuppetAnchor is set separately.
 */
using Slash.Math.Algebra.Vectors;
using Slash.Unity.DataBind.Core.Data;

namespace Belterex.Catalog.Core.Clothings.Contexts
{
    public class ClothingPartContext : Context
    {
        // Properties

        public Data.ClothingPart Config 
        {
            get { return this.config; }
            set
            {
                this.config = value;
                this.IsBack = this.config != null ? this.config.IsBack : false;
            }
        }

        public bool IsBack { get; set; }

        public Vector2F PuppetAnchor { get; set; }

        // Fields

        private Data.ClothingPart config;
    }
}
