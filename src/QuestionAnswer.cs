/*
 * Supplies the examples Console prints, plus a name and a statefulness flag.
 */
namespace PrireTec.Lib.Util.Example
{
	public interface QuestionAnswer
    {
		
		Example[] getExamples();
		
		string getName();
		
		bool isStateful();
	}
}
