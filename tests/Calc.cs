/*
 * Provides the business class the tests run through the library, with methods picked to exercise
 * it: a counted multiply, a method that always throws, array and jagged-array parameters, and one
 * parameter of each simple type. getExamples builds four examples through the public example
 * helper. The failing one comes first, so the tests can check that later examples still run.
 */
namespace PrireTec.Lib.Util.Example.Tests
{
	/// <summary>
	/// A caller's business class: the examples that the tests run through the library.
	/// </summary>
	public class Calc : QuestionAnswer
	{
		/// <summary>
		/// Only mul increments this, so tests can count how often the library really invoked it.
		/// </summary>
		public int calls;
		
		public long mul(long a, long b)
		{
			calls++;
			return a * b;
		}
		
		public System.String greet(System.String who)
		{
			return "hi " + who;
		}
		
		public long sum(long[] values)
		{
			long total = 0;
			foreach (long value in values)
				total += value;
			return total;
		}
		
		public int[][] transpose(int[][] m)
		{
			int[][] t = new int[m[0].Length][];
			for (int i = 0; i < t.Length; i++)
			{
				t[i] = new int[m.Length];
				for (int j = 0; j < m.Length; j++)
					t[i][j] = m[j][i];
			}
			return t;
		}
		
		public int count(char[] letters, char c)
		{
			// Counts the elements equal to c; {a,b,a} with 'a' gives 2.
			return System.Array.FindAll(letters, letter => letter == c).Length;
		}
		
		public System.String all(bool z, byte b, short s, int i, float f, long l, double d, System.String str)
		{
			return z + " " + b + " " + s + " " + i + " " + f + " " + l + " " + d + " " + str;
		}
		
		public int fail(int x)
		{
			throw new System.InvalidOperationException("no " + x);
		}
		
		public Example example(System.String method, System.String[] types, System.String[] names, System.String[] values, System.String answer)
		{
			Example e = new Example();
			e.BusinessClassInstance = this;
			e.ExampleDesc = "Example of " + method;
			e.Call = "calling " + method;
			e.Question = "What is " + method + "?";
			e.Answer = answer;
			// The types array pairs each element type name with its dimension count; the tests
			// show this resolves ParamTypes and that Result then holds the call's return value.
			e.setMethod(method, types);
			e.ParamNames = names;
			e.ParamValues = values;
			return e;
		}
		
		public Example[] getExamples()
		{
			return new Example[] {
				example("fail", new System.String[] {"int", "0"}, new System.String[] {"x"}, new System.String[] {"1"}, "never"),
				example("mul", new System.String[] {"long", "0", "long", "0"}, new System.String[] {"a", "b"}, new System.String[] {"4", "5"}, "twenty"),
				example("greet", new System.String[] {"String", "0"}, new System.String[] {"who"}, new System.String[] {"bob"}, "a greeting"),
				example("transpose", new System.String[] {"int", "2"}, new System.String[] {"m"}, new System.String[] {"{{1,2},{3,4}}"}, "rows become columns")
			};
		}
		
		public System.String getName()
		{
			return "Calc";
		}
		
		public bool isStateful()
		{
			return false;
		}
	}
}
