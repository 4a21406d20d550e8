// Stand-in for Unity's AOT.MonoPInvokeCallbackAttribute: marks a static method that native code calls back (no effect on .NET).
namespace AOT
{
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : System.Attribute
	{
		public MonoPInvokeCallbackAttribute(System.Type type)
		{
		}
	}
}
