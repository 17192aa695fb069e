// Test helpers: every test starts from a fresh host, one test at a time.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
	protected Scene()
	{
		Host.Reset();
	}
}
