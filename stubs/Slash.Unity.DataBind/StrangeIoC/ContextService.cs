// Stand-in for the data-binding library's Slash.Unity.DataBind.StrangeIoC context services (outside code, not in
// this repository): contexts stored by key, enumerated in the order their keys were first set.
namespace Slash.Unity.DataBind.StrangeIoC {
	using System.Collections.Generic;
	using System.Linq;

	public class ContextService<TContext, TKey> {
		private readonly Dictionary<TKey, TContext> contexts = new Dictionary<TKey, TContext>();

		private readonly List<TKey> keys = new List<TKey>();

		/// <summary>A snapshot of all contexts, in insertion order.</summary>
		public IEnumerable<TContext> Contexts {
			get { return this.keys.Select(key => this.contexts[key]).ToList(); }
		}

		/// <summary>The context set for the key, or null when there is none.</summary>
		public TContext GetContext(TKey key) {
			TContext context;
			return key != null && this.contexts.TryGetValue(key, out context) ? context : default(TContext);
		}

		/// <summary>Adds the context, or replaces the one set for the key (keeping its place).</summary>
		public void SetContext(TKey key, TContext context) {
			if (!this.contexts.ContainsKey(key)) {
				this.keys.Add(key);
			}
			this.contexts[key] = context;
		}
	}

	/// <summary>Contexts stored by an integer key.</summary>
	public class ContextService<TContext> : ContextService<TContext, int> {
	}
}
