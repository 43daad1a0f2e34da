namespace LanroTra.Mirror.DataBind.Foundation.Utils {

	/// <summary>
	/// The data-binding library's collection observer under this project's namespace: reports every
	/// item entering (RegisterItem) or leaving (UnregisterItem) the collection, including the items
	/// present at Init.
	/// </summary>
	public class CollectionObserver<T> : Slash.Unity.DataBind.Foundation.Utils.CollectionObserver<T> {
	}

}
