/*
 * Describes one callable example: a target object, a public method on it chosen by parameter type
 * names, string argument values, and display text. setMethod resolves the MethodInfo by reflection
 * on BusinessClassInstance, so that instance must be set first. Reading Result then converts the
 * strings and invokes the method through MethodInvoker, caching what it returns. codeSource
 * renders the same call as client source text, and box turns single strings into typed values for
 * the invoker.
 */
using System;
using System.Reflection;
using PrireTec.Lib.Util.Example;
	
namespace PrireTec.Lib.Util.Example
{
	public class Example
	{
		#region Instance Variables
		private string exampleDesc;
		
		private string call;
		
		/// <summary>
		/// Set only by setMethod; Result invokes it with paramValues.
		/// </summary>
		private MethodInfo method;
		
		private string methodName;
		
		private string question;
		
		private System.String[] paramNames;
		
		private System.Type[] paramTypes;
		
		private System.String[] paramValues;
		
		private System.String answer;
		
		/// <summary>
		/// Holds the value for Result; it stays null until a call returns something non-null.
		/// </summary>
		private System.Object result;
		
		private System.Object businessClassInstance;
		#endregion
		
		#region Properties
		public virtual System.Object BusinessClassInstance
		{
			get
			{
				return businessClassInstance;
			}
			
			set
			{
				businessClassInstance = value;
			}
			
		}
		
		public virtual System.String ExampleDesc
		{
			get
			{
				return exampleDesc;
			}
			
			set
			{
				exampleDesc = value;
			}
			
		}
		
		public virtual System.String MethodName
		{
			get
			{
				return methodName;
			}
			
		}
		
		public virtual System.String Call
		{
			get
			{
				return call;
			}
			
			
			set
			{
				call = value;
			}
			
		}
		
		public virtual System.String Question
		{
			get
			{
				return question;
			}
			
			
			set
			{
				question = value;
			}
			
		}
		
		public virtual System.String[] ParamNames
		{
			get
			{
				return paramNames;
			}
			
			
			set
			{
				paramNames = value;
			}
			
		}
		
		public virtual System.Type[] ParamTypes
		{
			get
			{
				return paramTypes;
			}
			
		}
		
		public virtual System.String[] ParamValues
		{
			get
			{
				return paramValues;
			}
			
			
			set
			{
				paramValues = value;
			}
			
		}
		
		public virtual System.Object Result
		{
			get
			{
				// A null return is not cached, so each read that gets null invokes the method
				// again.
				if (result == null)
					result = MethodInvoker.invokeMethod(businessClassInstance, method, paramValues);
				
				return result;
			}
			
			
		}
		
		public virtual System.String Answer
		{
			get
			{
				return answer;
			}
			
			
			set
			{
				answer = value;
			}
			
		}
		#endregion Properties
		
		/// <summary>
		/// Maps a primitive or String type name to its CLR type and wraps it in dimension array
		/// levels, e.g. ("int", 2) gives Int32[][]. Names outside this list leave element null.
		/// </summary>
		private static System.Type getClass(System.String typeName, int dimension)
		{
			System.Type element = null;
			if ("boolean".Equals(typeName))
				element = System.Type.GetType("System.Boolean");
			else if ("byte".Equals(typeName))
				element = System.Type.GetType("System.Byte");
			else if ("short".Equals(typeName))
				element = System.Type.GetType("System.Int16");
			else if ("int".Equals(typeName))
				element = System.Type.GetType("System.Int32");
			else if ("char".Equals(typeName))
				element = System.Type.GetType("System.Char");
			else if ("float".Equals(typeName))
				element = System.Type.GetType("System.Single");
			else if ("long".Equals(typeName))
				element = System.Type.GetType("System.Int64");
			else if ("double".Equals(typeName))
				element = System.Type.GetType("System.Double");
			else if ("String".Equals(typeName))
				element = typeof(System.String);
			
			// With dimension 0 the loop does not run and the element type is returned as is.
			for (int d = 0; d < dimension; d++)
				element = element.MakeArrayType();
			return element;
		}
		
		/// <param name="v">An array of pair { clsName, dimension(0 for simple types)}
		/// </param>
		public virtual void  setMethod(System.String methodName, System.String[] v)
		{
			this.methodName = methodName;
			// v holds name/dimension pairs, so it yields n / 2 types; e.g.
			// {"int","0","String","1"} gives Int32 and String[].
			int n = v.Length;
			System.Type[] paramTs = new System.Type[n / 2];
			int i;
			System.String clsName;
			int dimension;
			for (i = 0; i < n ; i += 2)
			{
				clsName = v[i];
				// The dimension text must parse as an integer or Int32.Parse throws.
				dimension = System.Int32.Parse(v[1 + i]);
				paramTs[i / 2] = getClass(clsName, dimension);
			}
			
			System.Type objClass = businessClassInstance.GetType();
			// Matching is exact on the parameter types; GetMethod returns null when no public
			// method has this name and signature.
			method = objClass.GetMethod(methodName, paramTs);
			
			// ParamTypes is filled from the resolved method's own parameters, which Console uses
			// for the signature line.
			System.Reflection.ParameterInfo[] methodParams = method.GetParameters();
			System.Type[] paramTypes = new System.Type[methodParams.Length];
			i = 0;
			while (i < methodParams.Length)
				paramTypes[i] = methodParams[i++].ParameterType;
			this.paramTypes = paramTypes;
		}
		
		/// <summary>
		/// This function returns a String containing Java code that will correctly
		/// use the web-service. The code will do the exact same call as in this Example.
		/// </summary>
		/// <returns>
		/// A string containing Java code that shows how to use this web-service.
		/// </returns>
		public System.String codeSource()
		{
			// Type.Name carries no namespace; when it has no dot, LastIndexOf gives -1 and
			// Substring(0) keeps the whole name.
			System.String name = businessClassInstance.GetType().Name.Substring(1 + businessClassInstance.GetType().Name.LastIndexOf('.'));
			System.String code = "";
			// The import line uses the CLR namespace of the instance's type.
			code = code + "import " + businessClassInstance.GetType().Namespace + ";\n";
			code = code + "public class " + name + "Client {\n"; 
			code += "   public static void main( String[] args ) throws Exception {\n";
			code += "      " + name + " component = new " + name + "();\n";
			
			// write out call to this method	    
			System.String methodNameCall = "      result = component." + methodName + "( ";
			code += methodNameCall;
			// With no parameters the call closes at once; otherwise the first value goes on the
			// same line, followed by its parameter name as a trailing comment.
			if (paramNames.Length == 0)
				code += ");\n";
			else
				code = code + paramValues[0] + (paramNames.Length == 1 ? " );" : ",") + " // " + paramNames[0] + "\n";
			// Later values are padded with as many spaces as methodNameCall has characters, so
			// they line up under the first. E.g. method add with names {a,b} and values {1,2}
			// emits "      result = component.add( 1, // a", then the padding and "2 ); // b".
			// Values are indexed up to paramNames' length.
			for (int i = 1; i < paramNames.Length; i++)
			{
				for (int j = 0, n = methodNameCall.Length; j < n; j++)
					code += " ";
				code += paramValues[i];
				if (i == paramNames.Length - 1)
					code = code + " ); // " + paramNames[i] + "\n";
				else
					code = code + ", // " + paramNames[i] + "\n";
			}
			code += "      // process method result here\n";
			code += "   }\n";
			code += "}";
			return code;
		}
		/// <summary>
		/// True only for the eight lower-case primitive names; "String" returns false.
		/// </summary>
		internal static bool isPrimitiveType(System.String clsName)
		{
			if ("int".Equals(clsName))
				return true;
			else if ("long".Equals(clsName))
				return true;
			else if ("short".Equals(clsName))
				return true;
			else if ("float".Equals(clsName))
				return true;
			else if ("double".Equals(clsName))
				return true;
			else if ("char".Equals(clsName))
				return true;
			else if ("byte".Equals(clsName))
				return true;
			else if ("boolean".Equals(clsName))
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Parses value into a boxed instance of cls. Integer types parse with the current culture,
		/// while Single and Double use the invariant culture, so "1.5" is read with a dot as the
		/// separator.
		/// </summary>
		internal static System.Object box(System.Type cls, System.String value)
		{
			if (value == null)
				throw new System.NullReferenceException("");
			// Char takes the first character and throws on an empty string. Boolean is true only
			// for exactly "true", so "True" or "1" give false. Types not listed return null.
			if (System.Type.GetType("System.Int32").Equals(cls))
				return System.Int32.Parse(value);
			else if (System.Type.GetType("System.Int64").Equals(cls))
				return System.Int64.Parse(value);
			else if (System.Type.GetType("System.Int16").Equals(cls))
				return System.Int16.Parse(value);
			else if (System.Type.GetType("System.Single").Equals(cls))
				return System.Single.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
			else if (System.Type.GetType("System.Double").Equals(cls))
				return System.Double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
			else if (System.Type.GetType("System.Char").Equals(cls))
				return value[0];
			else if (System.Type.GetType("System.Byte").Equals(cls))
				return System.Byte.Parse(value);
			else if (System.Type.GetType("System.Boolean").Equals(cls))
				if (value.Equals("true"))
					return true;
				else
					return false;
			else if (typeof(System.String).Equals(cls))
				return value;
			else
				return null;
		}
	}
}
