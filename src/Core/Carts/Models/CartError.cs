namespace Belterex.Catalog.Core.Carts.Models {
	/// <summary>
	/// Why a cart could not be sent.
	/// </summary>
	public enum CartError {
		NoItems,

		MissingClientName,

		MissingClientMail,

		MissingInternetConnection
	}
}
