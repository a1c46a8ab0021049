// Stand-in for the UnityScript and Boo runtimes (UnityScript.Lang, Boo.Lang, Boo.Lang.Runtime):
// the helpers that scripts converted from UnityScript call.
using System;
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat(int v) => v;
		public static float parseFloat(float v) => v;
		public static float parseFloat(string v) => float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN;
	}
}

namespace Boo.Lang
{
	public static class Builtins { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static string Str(object o) => Convert.ToString(o, CultureInfo.InvariantCulture);
		public static string op_Addition(string a, string b) => a + b;
		public static string op_Addition(object a, string b) => Str(a) + b;
		public static string op_Addition(string a, object b) => a + Str(b);
		public static bool op_Equality(object a, object b)
		{
			if (a == null || b == null) return a == null && b == null;
			if (a is Array x && b is Array y)
			{
				if (x.Length != y.Length) return false;
				for (int i = 0; i < x.Length; i++) if (!op_Equality(x.GetValue(i), y.GetValue(i))) return false;
				return true;
			}
			return a.Equals(b);
		}
	}
}
