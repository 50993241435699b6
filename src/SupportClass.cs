using System;
using System.IO;
using System.Collections;

/// <summary>
/// Contains conversion support elements such as classes, interfaces and static methods.
/// </summary>
public class SupportClass
{
	/// <param name="throwable">The exception to write out the stack trace for</param>
	/// <param name="stream">The stream where to write the stack trace
	/// </param>
	public static void  WriteStackTrace(System.Exception throwable, System.IO.TextWriter stream)
	{
		// Writes only the stack trace, not the exception's type or message.
		stream.Write(throwable.StackTrace);
		stream.Flush();
	}
	
	/// <summary>
	/// This class contains support methods to use with Vector and ArrayList
	/// </summary>
	public class VectorSupport
	{
		/// <summary>
		/// Checks if an specific arrayList contains all of the elements in the specified collection 
		/// </summary>
		/// <param name="collection">The collection containing the elements whose containment is in question</param>
		/// <returns>True if the arrayList contains all of the elements in the collection, false otherwise</returns>
		public static bool ContainsAll(System.Collections.ArrayList arrayList, System.Collections.ICollection collection)
		{
			bool result = true;
			System.Collections.IEnumerator e = collection.GetEnumerator();
			// Keeps scanning after a miss; an empty collection gives true.
			while (e.MoveNext())
				if (!arrayList.Contains(e.Current))
					result = false;
			return result;
		}
		
		/// <summary>
		/// Removes all of the elements in a collection from an arrayList
		/// </summary>
		/// <param name="collection">The collection containing the elements to remove</param>
		/// <returns>True if any elemment was removed, false otherwise</returns>
		public static bool RemoveAll(System.Collections.ArrayList arrayList, System.Collections.ICollection collection)
		{
			bool result = false;
			System.Collections.IEnumerator e = collection.GetEnumerator();
			while (e.MoveNext())
				while (arrayList.Contains(e.Current))
				{
					// ArrayList.Remove drops only the first match, so the loop repeats until no
					// copy is left: {1, 2, 2, 3} less {2, 9} is {1, 3}.
					arrayList.Remove(e.Current);
					result = true;
				}
			return result;
		}
		
		/// <summary>
		/// This class allows us to convert an entire arrayList into an array
		/// </summary>
		/// <param name="objects">an array to fill the elements of the arrayList</param>
		/// <returns>An array filled with the values of the arrayList</returns>
		public static System.Object[] ToArray(System.Collections.ArrayList arrayList, System.Object[] objects)
		{
			int index = 0;
			// A too-short array is replaced by a new one of the same element type; a longer one
			// keeps its slots past the list's end unchanged.
			if (objects.Length < arrayList.Count)
				objects = (System.Object[]) System.Array.CreateInstance(objects.GetType().GetElementType(), arrayList.Count);
			System.Collections.IEnumerator e;
			// The copy happens in the loop's increment; the body is empty.
			for (e = arrayList.GetEnumerator(); e.MoveNext(); objects[index++] = e.Current)
				;
			return objects;
		}
	}
	
	/// <summary>
	/// Any single character of delimiters splits, and empty tokens are dropped, so "a,,b,c" gives
	/// three tokens.
	/// </summary>
	public class Tokenizer
	{
		private System.Collections.ArrayList elements;
		private System.String source;
		private System.String delimiters = " \t\n\r";
		
		public Tokenizer(System.String source)
		{
			this.elements = new System.Collections.ArrayList();
			this.elements.AddRange(source.Split(delimiters.ToCharArray()));
			this.RemoveEmptyStrings();
			this.source = source;
		}
		
		public Tokenizer(System.String source, System.String delimiters)
		{
			this.elements = new System.Collections.ArrayList();
			this.delimiters = delimiters;
			this.elements.AddRange(source.Split(this.delimiters.ToCharArray()));
			this.RemoveEmptyStrings();
			this.source = source;
		}
		
		public int Count
		{
			get
			{
				return (this.elements.Count);
			}
		}
		
		public bool HasMoreTokens()
		{
			return this.elements.Count > 0;
		}
		
		/// <summary>
		/// Re-splits what is left of source on every call, so a delimiter change made by
		/// NextToken(string) applies; once source is empty, further calls throw.
		/// </summary>
		public System.String NextToken()
		{
			if (this.source == "")
				throw new System.Exception();
			
			this.elements = new System.Collections.ArrayList();
			this.elements.AddRange(this.source.Split(delimiters.ToCharArray()));
			this.RemoveEmptyStrings();
			
			System.String result = (System.String) this.elements[0];
			this.elements.RemoveAt(0);
			// Only delimiters can precede the first token and a token holds none, so IndexOf finds
			// the token itself.
			this.source = this.source.Remove(this.source.IndexOf(result), result.Length);
			this.source = this.source.TrimStart(delimiters.ToCharArray());
			return result;
		}
		
		public System.String NextToken(System.String delimiters)
		{
			this.delimiters = delimiters;
			return NextToken();
		}
		
		private void RemoveEmptyStrings()
		{
			for (int i = 0; i < this.elements.Count; i++)
				if ((System.String) elements[i] == "")
				{
					this.elements.RemoveAt(i);
					// Steps back so the element shifted into slot i is checked too.
					i--;
				}
		}
	}
    
    public SupportClass()
    {
    }
}
