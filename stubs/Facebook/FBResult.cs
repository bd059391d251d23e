// Stand-in for the Facebook SDK's FBResult and FacebookDelegate: the answer handed to a callback.
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	internal FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}
}
