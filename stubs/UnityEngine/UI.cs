// Stand-in for the engine's UI (UnityEngine.UI): the Text and Image that the scripts switch and write.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour { }
}
