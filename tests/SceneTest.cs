using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test lays out its scene on an empty engine and runs it frame by frame, at 60 frames a second.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
    }

    protected static void Run(float seconds, float horizontal = 0, float vertical = 0)
    {
        Input.SetAxisRaw("Horizontal", horizontal);
        Input.SetAxisRaw("Vertical", vertical);
        for (int frame = 0; frame < seconds * 60 - .5f; frame++)
        {
            Engine.Step(1f / 60);
        }
    }
}
