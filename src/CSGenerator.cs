using System;
using System.Collections;

namespace PrireTec.Lib.Util.Example
{

	public class CSGenerator:Generator
	{

		/// <summary>
		/// Returns a string array containing the values of a two-dimensional array. Used to prepare an
		/// array so that it has a better format on display.
		/// </summary>
		/// <param name="arrayString">
		/// The array converted to string that will be separated into several strings.
		/// </param>
		/// <returns>
		/// An array of strings, each String containing a row (or part of a row) of the given array
		/// </returns>
		public static System.String[] beautify2DArray(System.String arrayString)
		{
			// Splitting on "}" drops empty tokens, so "{{1, 2}, {3, 4}}" yields "{{1, 2" and ",
			// {3, 4".
			System.String delimiter = "}";
			SupportClass.Tokenizer st = new SupportClass.Tokenizer(arrayString, delimiter);
			System.Collections.ArrayList tokenList = new System.Collections.ArrayList();

			while (st.HasMoreTokens())
				tokenList.Add(st.NextToken());

			System.String[] beautyStrings = new System.String[tokenList.Count];
			for (int i = 0; i < beautyStrings.Length; i++)
				beautyStrings[i] = ((System.String) tokenList[i]);

			return beautyStrings;
		}

		/// <summary>
		/// Displays a matrix. To be used when displaying an array, to make it easy to be read.
		/// </summary>
		/// <param name="indent">The indentation to be displayed before each row</param>
		/// <param name="array">The array to be matrixed</param>
		public static void  display2DArray(System.String indent, System.Object array)
		{
			// An empty outer array prints as "{}", which splits into the single one-character
			// token "{", hence the check that prints "{ }".
			System.String[] strs = beautify2DArray(MethodInvoker.arrayToString(array, ", "));
			// an inefficient comparison, but quick fix
			if (1 == strs.Length && 1 == strs[0].Length)
				System.Console.Out.WriteLine("{ }");
			else
				for (int i = 0; i < strs.Length; i++)
				{
					// Later tokens lose their leading ", "; the first keeps "{{" and gets one
					// indent character less so the inner braces line up, so indent must not be
					// empty.
					if (i != 0)
						System.Console.Out.Write(indent + strs[i].Substring(2));
					else
						System.Console.Out.Write(indent.Substring(1) + strs[i]);
					// Puts back the brace the split removed; the last row also closes the outer
					// array.
					if (i != strs.Length - 1)
						System.Console.Out.WriteLine("},");
					else
						System.Console.Out.WriteLine("}}");
				}
		}
	}
}
