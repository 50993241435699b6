/*
 * Defines a sample business class whose methods are described by examples, plus a program that
 * runs them through the library. Each example holds the instance to call, a method name and its
 * parameter type specs, names and values as text. Main hands the class to the library's Console,
 * which is why System.Console is written out in full. It then prints the generated client source
 * of the first example and the transposed matrix of the last.
 */
namespace PrireTec.Lib.Util.Example.Sample
{
	/// <summary>
	/// The caller: a business class that documents its methods with examples.
	/// </summary>
	public class MatrixTools : QuestionAnswer
	{
		public int add(int a, int b)
		{
			return a + b;
		}
		
		public System.String greet(System.String who)
		{
			return "Hello, " + who + "!";
		}
		
		public int max(int[] values)
		{
			// The loop starts from the first element, so an empty array throws
			// IndexOutOfRangeException instead of returning a value.
			int max = values[0];
			foreach (int value in values)
				if (value > max)
					max = value;
			return max;
		}
		
		public int[][] transpose(int[][] m)
		{
			// The result has one row per column of m, sized from the first row, so m must be
			// non-empty and rectangular; {{1,2,3},{4,5,6}} becomes {{1,4},{2,5},{3,6}}.
			int[][] t = new int[m[0].Length][];
			for (int i = 0; i < t.Length; i++)
			{
				t[i] = new int[m.Length];
				for (int j = 0; j < m.Length; j++)
					t[i][j] = m[j][i];
			}
			return t;
		}
		
		private Example example(System.String desc, System.String question, System.String answer, System.String method, System.String[] types, System.String[] names, System.String[] values)
		{
			Example e = new Example();
			e.BusinessClassInstance = this;
			e.ExampleDesc = desc;
			e.Call = "MatrixTools." + method;
			e.Question = question;
			e.Answer = answer;
			e.setMethod(method, types);
			e.ParamNames = names;
			e.ParamValues = values;
			return e;
		}
		
		public Example[] getExamples()
		{
			// A type spec lists pairs of element type name and array dimension count, so
			// {"int","1"} is int[] and {"int","2"} is int[][]; array values are written in braces.
			return new Example[] {
				example("Adding two numbers", "What is 2 + 3?", "five", "add",
					new System.String[] {"int", "0", "int", "0"}, new System.String[] {"a", "b"}, new System.String[] {"2", "3"}),
				example("Greeting somebody", "How do we greet Ada?", "a greeting", "greet",
					new System.String[] {"String", "0"}, new System.String[] {"who"}, new System.String[] {"Ada"}),
				example("The largest value", "Which is the largest of 4, 9 and 2?", "nine", "max",
					new System.String[] {"int", "1"}, new System.String[] {"values"}, new System.String[] {"{4,9,2}"}),
				example("Transposing a matrix", "What are the columns of {{1,2,3},{4,5,6}}?", "three rows of two", "transpose",
					new System.String[] {"int", "2"}, new System.String[] {"m"}, new System.String[] {"{{1,2,3},{4,5,6}}"})
			};
		}
		
		public System.String getName()
		{
			return "MatrixTools";
		}
		
		public bool isStateful()
		{
			return false;
		}
	}
	
	public class Program
	{
		public static void Main(System.String[] args)
		{
			MatrixTools tools = new MatrixTools();
			new Console(tools);
			Example[] examples = tools.getExamples();
			System.Console.Out.WriteLine(examples[0].codeSource());
			System.Console.Out.WriteLine("");
			CSGenerator.display2DArray("    ", examples[3].Result);
		}
	}
}
