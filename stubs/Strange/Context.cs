// Stand-in for namespaces of the IoC framework that src/ imports without using anything from them
// (outside code, not in this repository).
namespace strange.extensions.context.api {
	internal static class Placeholder {
	}
}

namespace strange.extensions.context.impl {
	internal static class Placeholder {
	}
}
