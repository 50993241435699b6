/*
 * Prints each example from a QuestionAnswer source to standard output as a labelled report, and
 * invokes each example's method by reading its Result property; an exception in one example has
 * its stack trace written to standard error, and the loop moves on to the next example.
 */
using System;
using PrireTec.Lib.Util.Example;

namespace PrireTec.Lib.Util.Example
{

	public class Console
	{
		/// <summary>
		/// Constructing the object runs the whole report immediately; no further call is needed.
		/// </summary>
		public Console(QuestionAnswer qa)
		{
			run(qa);
		}

		private static void  run(QuestionAnswer qa)
		{
			Example[] qAs = qa.getExamples();
			for (int i = 0; i < qAs.Length; i++)
			{
				try
				{
					System.Console.Out.WriteLine(qAs[i].ExampleDesc);
					System.Console.Out.WriteLine(qAs[i].Call);
					System.Console.Out.WriteLine("");
					System.Console.Out.WriteLine("Method: ");
					string[] names = qAs[i].ParamNames;
					System.Console.Out.WriteLine(MethodInvoker.methodString(qAs[i].MethodName, qAs[i].ParamTypes, qAs[i].ParamNames));
					System.Console.Out.WriteLine("");
					System.Console.Out.WriteLine("Question:");
					System.Console.Out.WriteLine(qAs[i].Question);
					System.Console.Out.WriteLine("");
					System.Console.Out.WriteLine("Parameters values:");
					string[] values = qAs[i].ParamValues;
					// Names are indexed by the values' positions, so ParamNames must be at least
					// as long as ParamValues.
					for (int j = 0; j < values.Length; j++)
						System.Console.Out.WriteLine(names[j] + " = " + values[j]);
					System.Console.Out.WriteLine("");
					System.Console.Out.Write("Answer: ");
					System.Console.Out.WriteLine(qAs[i].Answer + ": ");
					// Reading Result is what calls the method, so errors from the invocation
					// surface here and land in the catch below.
					object result = qAs[i].Result;
					// Arrays go through arrayToString with a space delimiter and are written
					// without a line break; the blank WriteLine after it ends the line.
					if (result.GetType().IsArray)
						System.Console.Out.Write(MethodInvoker.arrayToString(result, " "));
					else
						System.Console.Out.WriteLine("" + result);
					System.Console.Out.WriteLine("");
					System.Console.Out.WriteLine("---------------------------------------------------------------");
				}
				catch (System.Exception e)
				{
					SupportClass.WriteStackTrace(e, System.Console.Error);
				}
			}
		}
	}
}
