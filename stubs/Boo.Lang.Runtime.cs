// Stand-in for the Boo runtime that UnityScript-converted scripts call (string concatenation only).
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}
