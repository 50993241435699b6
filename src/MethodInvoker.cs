/*
 * Turns string arguments into typed values, invokes a method by reflection, and formats arrays and
 * signatures as text. invokeMethod reads the method's parameter types and sends array parameters
 * through initArray, which parses brace syntax such as "{{1,2},{3}}" recursively down to
 * initSimpleArray. Other parameters go to Example.box. arrayToString writes arrays back in the
 * same brace form, and the methodString overloads render types with [] suffixes for display.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using PrireTec.Lib.Util.Example;

namespace PrireTec.Lib.Util.Example
{
	public class MethodInvoker
	{
		#region Methods

		/// <summary>
		/// Invokes a method on an instance with some parameters values, that can
		/// be both of primitive or compound type.
		/// <br>
		/// Type checking only done in runtime, as well as simple input validation.
		/// I.e. only integer inputs for int types, Double inputs for Double types,
		/// but for compound types like arrays there are no particular checks.
		/// </summary>
		/// <param name="instance">instance on which method should be invoked</param>
		/// <param name="method">Method to be invoked</param>
		/// <param name="values">Values</param>
		/// <returns>The resulting object</returns>
		public static System.Object invokeMethod(System.Object instance, MethodInfo method, System.String[] values)
		{
			// get the parameters of the method so we know what paramater
			// types to use later on
			ParameterInfo[] methodArgs = method.GetParameters();
			System.Type[] methodArgTypes = new System.Type[methodArgs.Length];
			
			int i = 0;
			while (i < methodArgs.Length)
				methodArgTypes[i] = methodArgs[i++].ParameterType;
			
			// One string is needed per parameter; a count mismatch throws ArgumentException before
			// anything is parsed.
			if (values.Length != methodArgTypes.Length)
				throw new System.ArgumentException("the values array must have the length equal to the method args number");
			
			System.Object[] newValues = new System.Object[methodArgTypes.Length];
			for (int j = 0; j < methodArgTypes.Length; j++)
			{
				// initArray receives the element type, e.g. Int32[] for an Int32[][] parameter,
				// since it builds one array level per brace level.
				if (methodArgTypes[j].IsArray)
				{
					try
					{
						newValues[j] = initArray(methodArgTypes[j].GetElementType(), values[j]);
					}
					catch (System.Exception)
					{
						// Any failure while parsing an array argument, including a number format
						// error, is reported as IndexOutOfRangeException, and the original
						// exception is not passed on.
						throw new System.IndexOutOfRangeException();
					}
				}
				else
					newValues[j] = Example.box(methodArgTypes[j], values[j]);
			}
			// ok, let's invoke the method now
			return method.Invoke(instance, newValues);
		}
		
		/// <summary>
		/// Converts a string to Double, Int32 or Boolean, with numbers parsed in the current
		/// culture; other types give null.
		/// </summary>
		private static System.Object validate(System.Type cls, System.String value)
		{
			if (value == null)
				throw new System.NullReferenceException("");
			if (cls.Equals(System.Type.GetType("System.Double")))
				return System.Double.Parse(value);
			else if (cls.Equals(System.Type.GetType("System.Int32")))
				return System.Int32.Parse(value);
			else if (cls.Equals(System.Type.GetType("System.Boolean")))
				if (value.Equals("true"))
					return true;
				else
					return false;
			else
				return null;
		}
		
		/// <param name="cls">Class</param>
		/// <param name="s">String</param>
		public static System.Object initArray(System.Type cls, System.String s)
		{
			// s must be wrapped in one pair of braces; e.g. "1,2" throws.
			if (s[- 1 + s.Length] != '}' || s[0] != '{')
				throw new System.Exception();
			System.String ss = s.Substring(1, s.Length - 2);
			// With no inner braces this level is flat, so the whole of s, braces included, goes to
			// initSimpleArray.
			if (- 1 == ss.IndexOf('{') && - 1 == ss.IndexOf('}'))
				return initSimpleArray(cls, s);
			else
			{
				// A nested level must consist of brace groups only, so the inner text has to open
				// with '{' and close with '}'.
				if (ss[0] != '{' || ss[ss.Length - 1] != '}')
					throw new System.Exception();
				System.Collections.ArrayList chunks = new System.Collections.ArrayList(10);
				
				int length = ss.Length;
				int braceDepth = 0;
				int i = 0;
				// This first pass checks syntax only. No comma may follow '{', and after '}' only
				// another '}' or a comma followed by '{' is allowed; e.g. "{{1}{2}}" throws.
				while (i < length)
				{
					char ch = ss[i];
					switch (ch)
					{
						case '{': 
							braceDepth++;
							if (i < length - 1)
							{
								char ch1 = ss[i + 1];
								if (ch1 == ',')
									throw new System.Exception();
							}
							
							i++;
							
							break;
						
						case '}': 
							braceDepth--;
							if (i < length - 1)
							{
								char ch1 = ss[i + 1];
								switch (ch1)
								{
									
									case '}': 
									case ',': 
										if (ch1 == ',' && '{' != ss[i + 2])
											throw new System.Exception();
										break;
									
									default: 
										throw new System.Exception();
									
								}
							}
							
							i++;
							
							break;
						
						default: 
							i++;
							break;
						
					}
				}
				
				// Braces that do not balance across the inner text throw.
				if (braceDepth != 0)
					// the original string is wrong
					throw new System.Exception();
				
				
				// The second pass cuts the inner text into top-level groups. From the first '{' it
				// scans until depth returns to zero, takes that group, then drops it along with
				// the comma after it; e.g. "{1,2},{3}" yields "{1,2}" and "{3}".
				while (true)
				{
					int ibrace = ss.IndexOf('{');
					
					int pos = ibrace;
					braceDepth = 0;
					
					char ch;
					do
					{
						ch = ss[pos];
						switch (ch)
						{
							
							case '{': 
								braceDepth++;
								break;
							
							case '}': 
								braceDepth--;
								break;
							}
						
						pos++;
					}
					while (braceDepth != 0);
					
					chunks.Add(ss.Substring(ibrace, pos - ibrace));
					// When the group reaches the end of the text, pos + 1 lies past the end and
					// the loop stops.
					if (pos + 1 < ss.Length)
						ss = ss.Substring(pos + 1);
					else
					{
						// move on
						
						break;
					}
				}
				
				
				length = chunks.Count;
				
				
				// CreateInstance with element type cls builds this level, e.g. an array of Int32[]
				// for an Int32[][] result. Each group is then parsed one level down with
				// cls.GetElementType().
				System.Object array = System.Array.CreateInstance(cls, length);
				
				i = 0;
				while (i < length)
					((System.Array) array).SetValue(initArray(cls.GetElementType(), (System.String) chunks[i]), i++);
				
				return array;
			}
		}
		
		/// <param name="cls">Class</param>
		/// <param name="s">String</param>
		public static System.Object initSimpleArray(System.Type cls, System.String s)
		{
			
			// Takes a flat "{a,b,c}" string; a leading or trailing comma inside the braces throws.
			if (s[- 1 + s.Length] != '}' || s[0] != '{')
				// the original string is wrong
				throw new System.Exception();
			
			System.String ss = s.Substring(1, s.Length - 2);
			
			if (ss.EndsWith(",") || ss.StartsWith(","))
				// the original string is wrong
				throw new System.Exception();
			
			System.Collections.ArrayList chunks = new System.Collections.ArrayList(10);
			
			// The tokenizer drops empty tokens, so "{}" gives a zero-length array and "{1,,2}"
			// gives two elements. Tokens keep any spaces around them, and box receives them
			// unchanged.
			SupportClass.Tokenizer st = new SupportClass.Tokenizer(ss, ",");
			while (st.HasMoreTokens())
				chunks.Add(Example.box(cls, st.NextToken()));
			
			System.Object array = System.Array.CreateInstance(cls, chunks.Count);
			for (int i = 0; i < chunks.Count; i++)
				((System.Array) array).SetValue(chunks[i], i);
			
			return array;
		}
		
		// helper methods
		/// <param name="a">Object a</param>
		/// <param name="delim">String</param>
		public static System.String arrayToString(System.Object a, System.String delim)
		{
			// Non-arrays use ToString. Arrays are written recursively in braces with delim between
			// items, e.g. an Int32[][] {{1,2},{3}} with ", " gives "{{1, 2}, {3}}".
			if (!a.GetType().IsArray)
				return a.ToString();
			else
			{
				System.Text.StringBuilder receiver = new System.Text.StringBuilder();
				receiver.Append('{');
				int length = ((System.Array) a).Length;
				for (int i = 0; i < length; i++)
				{
					receiver.Append(arrayToString(((System.Array) a).GetValue(i), delim));
					if (i < length - 1)
						receiver.Append(delim);
				}
				receiver.Append('}');
				return receiver.ToString();
			}
		}
		
		/// <summary>
		/// Builds "name( Type name, ... )" for display; names is indexed over clss, so it needs at
		/// least as many entries.
		/// </summary>
		public static System.String methodString(System.String methodName, System.Type[] clss, System.String[] names)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(methodName);
			sb.Append("( ");
			for (int i = 0; i < clss.Length; i++)
			{
				System.String fName = clss[i].FullName;
				// An array FullName such as "System.Int32[][]" is cut at the first '[' and gets
				// one "[]" per bracket pair. There pos is 12 and lastpos is 14, so (14 - 12) / 2 +
				// 1 = 2 pairs. A non-array type is appended as the Type itself, whose ToString
				// gives its full name.
				int pos = fName.IndexOf('[');
				int lastpos = fName.LastIndexOf('[');
				if (- 1 != pos)
				{
					sb.Append(fName.Substring(0, pos));
					for (int j = 0; j <= (lastpos - pos) / 2; j++)
						sb.Append("[]");
				}
				else
					sb.Append(clss[i]);
				sb.Append(" " + names[i]);
				if (i != clss.Length - 1)
					sb.Append(", ");
			}
			sb.Append(" )");
			return sb.ToString();
		}
		
		/// <summary>
		/// Renders a single type the same way as the overload above.
		/// </summary>
		public static System.String methodString(System.Type cls)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.String fName = cls.FullName;
			int pos = fName.IndexOf('[');
			int lastpos = fName.LastIndexOf('[');
			if (- 1 != pos)
			{
				sb.Append(fName.Substring(0, pos));
				for (int j = 0; j <= (lastpos - pos) / 2; j++)
					sb.Append("[]");
			}
			else
				sb.Append(cls);
			return sb.ToString();
		}
		
		/// <param name="al">Link list (the old Vector!)
		/// </param>
		public static System.Object toArray(System.Collections.ArrayList al)
		{
			// The new array's element type is the first item's runtime type, so every later item
			// must fit that type for SetValue to succeed.
			object[] objects = al.ToArray();
			System.Array array = System.Array.CreateInstance(objects[0].GetType(), objects.Length);
			for (int i = 0; i < objects.Length; i++)
				array.SetValue(objects[i], i);
			return array;
		}
		
		#endregion
	}
}
