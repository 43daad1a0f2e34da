// Stand-in for the in-game debug console plugin's LunarConsolePlugin.LunarConsole (outside code,
// not in this repository): an in-memory registry of named actions, so that a host or a test can
// list them and invoke one by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LunarConsolePlugin {
	public static class LunarConsole {
		static readonly List<KeyValuePair<string, Action>> Actions = new List<KeyValuePair<string, Action>>();

		/// <summary>Names of the registered actions, in registration order.</summary>
		public static IList<string> ActionNames {
			get { return Actions.Select(pair => pair.Key).ToList(); }
		}

		public static void RegisterAction(string name, Action action) {
			if (action == null) {
				throw new ArgumentNullException(nameof(action));
			}
			Actions.Add(new KeyValuePair<string, Action>(name, action));
		}

		/// <summary>Removes every action whose delegate belongs to the given object.</summary>
		public static void UnregisterAllActions(object target) {
			Actions.RemoveAll(pair => ReferenceEquals(pair.Value.Target, target));
		}

		/// <summary>Runs the last action registered under the name; false when there is none.</summary>
		public static bool InvokeAction(string name) {
			for (int i = Actions.Count - 1; i >= 0; i--) {
				if (Actions[i].Key == name) {
					Actions[i].Value();
					return true;
				}
			}
			return false;
		}
	}
}
