/*
 * Declares two enums: a loop kind, Ordinary or Alternate, and a Start/End position.
 */
namespace AudioLoopMaker
{
	public enum Loop
	{
		Ordinary,
		Alternate,
	}

	enum Position
	{
		Start,
		End,
	}
}
