// Stand-in for the Unity engine (3.x-era API): the two script-runtime helpers (Boo, UnityScript) that the converted scripts call.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// null and false are false, numbers their non-zero test, anything else true
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool b) return b;
			if (value is IConvertible c && c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Decimal)
				return c.ToDouble(CultureInfo.InvariantCulture) != 0.0;
			return true;
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// the whole number that the text holds (a FormatException when it holds none)
		public static int parseInt(string value) { return int.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture); }
	}
}
