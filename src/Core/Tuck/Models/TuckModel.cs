namespace Belterex.Catalog.Core.Tuck.Models
{
    /// <summary>
    /// Shared state related to tucking.
    /// </summary>
    public class TuckModel
    {
        /// <summary>
        /// Tucking starts enabled; availability starts false until a command sets it.
        /// </summary>
        public TuckModel()
        {
            this.IsTuckEnabled = true;
        }

        /// <summary>
        /// Whether the tucking mode is enabled.
        /// </summary>
        public bool IsTuckEnabled { get; set; }

        /// <summary>
        /// Whether tucking is allowed for the current look.
        /// </summary>
        public bool IsAvailable { get; set; }
    }
}
