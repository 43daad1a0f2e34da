// Stand-in for the IoC framework's [Inject] attribute (outside code, not in this repository): marks a
// property to be filled by the injector; the optional name selects a named binding (ToName).
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class InjectAttribute : Attribute {
	public InjectAttribute() {
	}

	public InjectAttribute(object name) {
		this.Name = name;
	}

	public object Name { get; private set; }
}
