using UnityEngine;
using Xunit;

// A first-commit script runs on the engine stand-in through frames.
public class FrameLoopTest
{
	[Fact]
	public void RotateItselfTurnsItsTransformEachFrame()
	{
		EngineLoop.Reset();
		GameObject go = new GameObject("propeller");
		go.AddComponent<RotateItself>();
		EngineLoop.Run(1f);
		float z = go.transform.localEulerAngles.z;
		Assert.InRange(z, 59f, 71f);
		EngineLoop.Run(0.5f);
		Assert.Equal(z * 1.5f, go.transform.localEulerAngles.z, 1);
	}
}
