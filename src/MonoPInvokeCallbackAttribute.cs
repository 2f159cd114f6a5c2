/// <summary>
/// Marker attribute that takes a delegate type and stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
	public MonoPInvokeCallbackAttribute(System.Type type) {
	}
}
