// Stand-in for the Unity engine (3.x-era API): the two script-runtime helpers (Boo, UnityScript) that the converted scripts call.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// null and false are false, numbers their non-zero test, an engine object its own truth, anything else true
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool b) return b;
			if (value is UnityEngine.Object o) return o;
			if (value is IConvertible c) {
				switch (c.GetTypeCode()) {
					case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
					case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
						return c.ToDecimal(CultureInfo.InvariantCulture) != 0m;
					case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
						return c.ToDouble(CultureInfo.InvariantCulture) != 0.0;
					case TypeCode.Char:
						return (char)value != '\0';
				}
			}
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
