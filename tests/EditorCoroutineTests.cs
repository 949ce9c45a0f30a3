using System.Collections;
using UnityEditor;
using VoxelBusters.Utility;
using Xunit;

public class EditorCoroutineTests
{
	int steps;

	IEnumerator Steps(int count)
	{
		for(int i = 0; i < count; i++)
		{
			steps++;
			yield return null;
		}
	}

	[Fact]
	public void CoroutineTakesItsStepsInTheEditorLoopUntilItEndsOrStops()
	{
		// Clearing the hook first lets the null checks show that the coroutine unhooked itself.
		EditorApplication.update = null;
		EditorCoroutine.StartCoroutine(Steps(3));
		// Three yields need a fourth frame, on which the coroutine finds its iterator finished and
		// unhooks.
		for(int frame = 0; frame < 4; frame++)
		{
			EditorApplication.update();
		}
		Assert.Equal(3, steps);
		Assert.Null(EditorApplication.update);

		EditorCoroutine stopped = EditorCoroutine.StartCoroutine(Steps(5));
		EditorApplication.update();
		stopped.StopCoroutine();
		Assert.Null(EditorApplication.update);
		Assert.Equal(4, steps);
	}
}
