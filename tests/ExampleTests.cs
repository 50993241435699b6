/*
 * Tests the example library through the Calc class. The tests cover running every example through
 * Console, resolving methods and keeping results, and converting text arguments. They also cover
 * rejecting malformed arrays, formatting arrays and signatures, generating client source, printing
 * 2D arrays, and the SupportClass helpers. Output is captured by swapping the standard writers for
 * a moment, and the culture test restores CurrentCulture in finally so later tests see the
 * original.
 */
using System.Collections;
using System.IO;
using System.Reflection;
using Xunit;

namespace PrireTec.Lib.Util.Example.Tests
{
	// One class, so that the tests that redirect System.Console never run at once.
	public class ExampleTests
	{
		/// <summary>
		/// Type spec for one int[][] parameter: the element type followed by its array dimension
		/// count.
		/// </summary>
		private static readonly System.String[] int2 = new System.String[] {"int", "2"};
		
		private static readonly System.String[] twoLongs = new System.String[] {"long", "0", "long", "0"};
		
		/// <summary>
		/// Lets jagged arrays be written inline as a list of rows.
		/// </summary>
		private static int[][] rows(params int[][] r)
		{
			return r;
		}
		
		/// <returns>What the action wrote to standard output and to standard error</returns>
		private static System.String[] printed(System.Action action)
		{
			// The previous writers are kept and restored in finally, so an action that throws does
			// not leave later output captured.
			TextWriter oldOut = System.Console.Out, oldError = System.Console.Error;
			StringWriter output = new StringWriter(), error = new StringWriter();
			System.Console.SetOut(output);
			System.Console.SetError(error);
			try
			{
				action();
			}
			finally
			{
				System.Console.SetOut(oldOut);
				System.Console.SetError(oldError);
			}
			return new System.String[] {output.ToString(), error.ToString()};
		}
		
		[Fact]
		public void consoleRunsEachExampleAndGoesOnAfterOneThatThrows()
		{
			System.String[] run = printed(() => new Console(new Calc()));
			// fail is the first example and throws; its trace reaches standard error while the
			// following examples still print to standard output.
			Assert.Contains("MethodInvoker.invokeMethod", run[1]);
			Assert.Contains("Example of mul\ncalling mul\n\nMethod: \nmul( System.Int64 a, System.Int64 b )\n\nQuestion:\nWhat is mul?\n\n" +
				"Parameters values:\na = 4\nb = 5\n\nAnswer: twenty: \n20\n\n----", run[0]);
			Assert.Contains("Answer: a greeting: \nhi bob\n", run[0]);
			Assert.Contains("Method: \ntranspose( System.Int32[][] m )\n", run[0]);
			Assert.Contains("m = {{1,2},{3,4}}\n\nAnswer: rows become columns: \n{{1 3} {2 4}}\n", run[0]);
		}
		
		[Fact]
		public void exampleFindsTheMethodAndKeepsItsResult()
		{
			Calc calc = new Calc();
			Example transpose = calc.example("transpose", int2, new System.String[] {"m"}, new System.String[] {"{{1,2,3}}"}, "");
			Assert.Equal(new System.Type[] {typeof(int[][])}, transpose.ParamTypes);
			// The one-row matrix {{1,2,3}} transposes to three rows of one.
			Assert.Equal(rows(new int[] {1}, new int[] {2}, new int[] {3}), transpose.Result);
			Example mul = calc.example("mul", twoLongs, new System.String[] {"a", "b"}, new System.String[] {"4", "5"}, "");
			Assert.Equal(20L, mul.Result);
			// Reading Result twice yields the same boxed object while mul ran once, so the call is
			// made a single time.
			Assert.Same(mul.Result, mul.Result);
			Assert.Equal(1, calc.calls);
			Assert.Equal(2, calc.example("count", new System.String[] {"char", "1", "char", "0"}, new System.String[] {"letters", "c"},
				new System.String[] {"{a,b,a}", "a"}, "").Result);
		}
		
		[Fact]
		public void invokeMethodConvertsEveryTypeFromText()
		{
			Calc calc = new Calc();
			// Covers one parameter of each simple type; 9000000000 exceeds int range and needs the
			// long parameter, and the bool prints as True.
			Assert.Equal("True 7 -3 12 2.5 9000000000 0.25 text", MethodInvoker.invokeMethod(calc, typeof(Calc).GetMethod("all"),
				new System.String[] {"true", "7", "-3", "12", "2.5", "9000000000", "0.25", "text"}));
			Assert.Equal(6L, MethodInvoker.invokeMethod(calc, typeof(Calc).GetMethod("sum"), new System.String[] {"{1,2,3}"}));
			Assert.Equal(0L, MethodInvoker.invokeMethod(calc, typeof(Calc).GetMethod("sum"), new System.String[] {"{}"}));
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			// Under de-DE the decimal separator is a comma, so these asserts show that array
			// elements are parsed independently of the current culture.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				Assert.Equal(new double[] {0.25}, MethodInvoker.initSimpleArray(typeof(double), "{0.25}"));
				Assert.Equal(new float[] {2.5f}, MethodInvoker.initSimpleArray(typeof(float), "{2.5}"));
			}
			finally
			{
				System.Globalization.CultureInfo.CurrentCulture = culture;
			}
			Assert.Equal(rows(new int[] {1, 3}, new int[] {2, 4}),
				MethodInvoker.invokeMethod(calc, typeof(Calc).GetMethod("transpose"), new System.String[] {"{{1,2},{3,4}}"}));
		}
		
		[Fact]
		public void invokeMethodRejectsWrongLengthAndMalformedArrays()
		{
			MethodInfo sum = typeof(Calc).GetMethod("sum");
			MethodInfo transpose = typeof(Calc).GetMethod("transpose");
			// Two values for a one-parameter method throw ArgumentException, while an unclosed
			// brace or a missing comma between rows fails with IndexOutOfRangeException.
			Assert.Throws<System.ArgumentException>(() => MethodInvoker.invokeMethod(new Calc(), sum, new System.String[] {"{1}", "{2}"}));
			Assert.Throws<System.IndexOutOfRangeException>(() => MethodInvoker.invokeMethod(new Calc(), sum, new System.String[] {"{1,2"}));
			Assert.Throws<System.IndexOutOfRangeException>(() => MethodInvoker.invokeMethod(new Calc(), transpose, new System.String[] {"{{1,2}{3,4}}"}));
			// Assert.Throws matches the exact type, so initSimpleArray throws a plain
			// System.Exception here.
			Assert.Throws<System.Exception>(() => MethodInvoker.initSimpleArray(typeof(int), "{1,23"));
		}
		
		[Fact]
		public void formatsArraysSignaturesAndLists()
		{
			// An empty inner array formats as {} and the separator goes between elements at every
			// level.
			Assert.Equal("{{1; 2}; {}; {3}}", MethodInvoker.arrayToString(rows(new int[] {1, 2}, new int[0], new int[] {3}), "; "));
			Assert.Equal("System.Int32[][]", MethodInvoker.methodString(typeof(int[][])));
			Assert.Equal("f( System.String[] s, System.Int64 n )",
				MethodInvoker.methodString("f", new System.Type[] {typeof(System.String[]), typeof(long)}, new System.String[] {"s", "n"}));
			Assert.Equal(new int[] {1, 2}, (int[]) MethodInvoker.toArray(new ArrayList {1, 2}));
		}
		
		[Fact]
		public void codeSourceShowsTheJavaCall()
		{
			Example mul = new Calc().example("mul", twoLongs, new System.String[] {"a", "b"}, new System.String[] {"4", "5"}, "");
			// The generated class is CalcClient, and each argument sits on its own line with its
			// parameter name as a trailing comment.
			Assert.Equal(
				"import PrireTec.Lib.Util.Example.Tests;\n" +
				"public class CalcClient {\n" +
				"   public static void main( String[] args ) throws Exception {\n" +
				"      Calc component = new Calc();\n" +
				"      result = component.mul( 4, // a\n" +
				"                              5 ); // b\n" +
				"      // process method result here\n" +
				"   }\n" +
				"}", mul.codeSource());
			Assert.Contains("      result = component.getName( );\n      // process",
				new Calc().example("getName", new System.String[0], new System.String[0], new System.String[0], "").codeSource());
		}
		
		[Fact]
		public void display2DArrayPrintsOneRowPerLine()
		{
			System.String[] run = printed(() =>
			{
				CSGenerator.display2DArray("    ", rows(new int[] {1, 2}, new int[] {3, 4}, new int[] {5, 6}));
				CSGenerator.display2DArray("    ", new int[0][]);
			});
			// The first row gives one indent character to the opening brace so the rows line up,
			// and an empty array prints as { }.
			Assert.Equal("   {{1, 2},\n    {3, 4},\n    {5, 6}}\n{ }\n", run[0]);
		}
		
		[Fact]
		public void supportClassTokenizesComparesListsAndWritesStackTraces()
		{
			// Empty fields between consecutive delimiters are skipped, so a,,b,c gives three
			// tokens, and Count is read before any are consumed.
			SupportClass.Tokenizer st = new SupportClass.Tokenizer("a,,b,c", ",");
			Assert.Equal(3, st.Count);
			Assert.Equal("a", st.NextToken());
			Assert.Equal("b", st.NextToken());
			Assert.Equal("c", st.NextToken());
			Assert.False(st.HasMoreTokens());
			ArrayList list = new ArrayList {1, 2, 2, 3};
			Assert.True(SupportClass.VectorSupport.ContainsAll(list, new int[] {3, 1}));
			Assert.False(SupportClass.VectorSupport.ContainsAll(list, new int[] {1, 4}));
			// Removes every occurrence of 2, leaving 1 and 3, and returns true although 9 is
			// absent.
			Assert.True(SupportClass.VectorSupport.RemoveAll(list, new int[] {2, 9}));
			Assert.Equal(new object[] {1, 3}, SupportClass.VectorSupport.ToArray(list, new object[0]));
			StringWriter trace = new StringWriter();
			try
			{
				new Calc().fail(1);
			}
			catch (System.Exception e)
			{
				SupportClass.WriteStackTrace(e, trace);
			}
			Assert.Contains("Calc.fail", trace.ToString());
		}
	}
}
