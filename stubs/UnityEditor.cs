// Stands in for Unity's editor (UnityEditor): the editor's update loop, which the editor calls
// once an editor frame; example/ plays the editor's part.
namespace UnityEditor
{
	public static class EditorApplication
	{
		public delegate void CallbackFunction();

		public static CallbackFunction update;
	}
}
