// Stand-in for the module system's coroutine runner (Slash.Unity.StrangeIoC.Coroutines, outside code,
// not in this repository): lets services that are no components start coroutines; the root context view
// provides it.
using System.Collections;
using UnityEngine;

namespace Slash.Unity.StrangeIoC.Coroutines {

	public interface ICoroutineRunner {
		Coroutine StartCoroutine(IEnumerator routine);
	}
}
