/// <summary>
/// Holds one mutable string, set by the constructor and read or replaced through Text.
/// </summary>
internal class TextHolder
{
	private string _text;

	public string Text
	{
		get
		{
			return _text;
		}

		set
		{
			_text = value;
		}
	}

	public TextHolder(string text)
	{
		_text = text;
	}
}
