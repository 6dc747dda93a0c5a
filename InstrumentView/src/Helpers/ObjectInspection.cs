/*
 * Lists an object's values as "Name : value" strings by calling its public parameterless instance
 * methods named with a get or isvalid prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace InstrumentView.Helpers
{
	class ObjectInspection
	{
		public static string[] GettersToString( object target )
		{
			List<string> result = new List<string>();
			Type typeObj = target.GetType();
			MethodInfo[] methods = typeObj.GetMethods(BindingFlags.Instance | BindingFlags.Public);
			foreach (var method in methods)
			{
				try
				{
					string methodName = method.Name.ToLower();
					// The match ignores case, so property accessors like get_Name and inherited
					// GetType and GetHashCode are listed too.
					if (methodName.StartsWith("get") || methodName.StartsWith("isvalid"))
					{
						if (method.GetParameters().Length == 0)
						{
							// A method that throws, or returns null, is skipped by the empty
							// catch.
							string methodValue = typeObj.InvokeMember(method.Name, BindingFlags.InvokeMethod, null, target, null).ToString();
							result.Add(method.Name + " : " + methodValue);
						}
					}
				}
				catch { }
			}
			return result.ToArray();
		}
	}
}
