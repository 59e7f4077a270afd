// Stands in for the Unity engine outside Unity. The real engine runs each script in the web page
// that holds the player; this one writes it to standard output, one call after another.
namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Writes the script that the page would run to standard output.
		/// </summary>
		public static void ExternalEval(string script)
		{
			System.Console.WriteLine(script);
		}
	}
}
