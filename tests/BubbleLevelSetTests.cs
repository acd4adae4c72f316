/*
 * Drives each plug-in component in xUnit through the stub engine: a part is built, optionally put
 * on a mount rolled about z by OnGun, given its bubble objects through Turned, and sent one Update
 * or FixedUpdate, and the resulting bubble position or angle is compared with fixed expected
 * values. One fact checks that adding the plug-in registers its bundle file beside the built
 * assembly.
 */
using System.IO;
using RalvaRix.BubbleLevelSet;
using UnityEngine;
using Xunit;

public class BubbleLevelSetTests
{
    /// <summary>
    /// The stub setter wraps each angle into 0 to 360, so -1 would be stored as 359.
    /// </summary>
    static GameObject Turned(float x, float y, float z)
    {
        GameObject turned = new GameObject();
        turned.transform.eulerAngles = new Vector3(x, y, z);
        return turned;
    }

    static MetalPart OnGun(float roll)
    {
        MetalPart part = new GameObject().AddComponent<MetalPart>();
        part.curMount = Turned(0f, 0f, roll).AddComponent<AttachmentMount>();
        return part;
    }

    [Fact]
    public void StartRegistersTheBundleBesideTheDll()
    {
        new GameObject().AddComponent<BubbleLevelSetPlugin>();
        string bundle = Path.Combine(Path.GetDirectoryName(typeof(BubbleLevel).Assembly.Location), "fenrerio-bubblelevel");
        Assert.Contains(bundle, OtherLoader.OtherLoader.BundlePaths);
        // Fails unless the bundle file is copied next to the test assembly.
        Assert.True(File.Exists(bundle));
    }

    /// <summary>
    /// Unmounted, roll 1 expects the 0.1166 that a mounted part gets at roll 359.
    /// </summary>
    [Theory]
    [InlineData(true, 1f, -0.1334f)]
    [InlineData(true, 359f, 0.1166f)]
    [InlineData(true, 10f, -0.33f)]
    [InlineData(false, 1f, 0.1166f)]
    public void StraightBubbleSlidesWithTheRoll(bool mounted, float roll, float x)
    {
        MetalPart part = mounted ? OnGun(roll) : new GameObject().AddComponent<MetalPart>();
        BubbleLevel level = part.gameObject.AddComponent<BubbleLevel>();
        level.attachment = part;
        level.baseObject = Turned(0f, 0f, roll);
        level.level_bubble = new GameObject();
        part.gameObject.SendMessage("Update");
        Assert.Equal(x, level.level_bubble.transform.localPosition.x, 4);
    }

    [Theory]
    [InlineData(0f, 359.88f)]
    [InlineData(354f, 359.928f)]
    [InlineData(353f, 359.9948f)]
    public void CurvedBubbleTurnsAboutItsPivot(float bubbleAngle, float angle)
    {
        MetalPart part = OnGun(2f);
        BubbleLevelMount level = part.gameObject.AddComponent<BubbleLevelMount>();
        level.attachment = part;
        // Only y is set, so z starts at 0; 359.88 means a turn of -0.12 degrees.
        level.level_bubble = Turned(0f, bubbleAngle, 0f);
        level.customPivot = new GameObject().transform;
        part.gameObject.SendMessage("FixedUpdate");
        Assert.Equal(angle, level.level_bubble.transform.eulerAngles.z, 3);
    }

    [Theory]
    [InlineData(0.000215f, 2f, 180.16f)]
    [InlineData(0.000265f, 358f, 180.0512f)]
    public void TestBubbleTurnsAboutItsPivot(float x, float roll, float angle)
    {
        MetalPart part = OnGun(roll);
        BubbleLevelMountTest level = part.gameObject.AddComponent<BubbleLevelMountTest>();
        level.attachment = part;
        // Starts at z 180, so the expected angles sit just above 180.
        level.level_bubble = Turned(0f, 0f, 180f);
        level.level_bubble.transform.localPosition = new Vector3(x, 0f, 0f);
        level.customPivot = new GameObject().transform;
        part.gameObject.SendMessage("FixedUpdate");
        Assert.Equal(angle, level.level_bubble.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void CosineMountHoldsTheWheelUpright()
    {
        CosineMount mount = new GameObject().AddComponent<CosineMount>();
        mount.wheel = Turned(10f, 20f, 30f);
        mount.gameObject.SendMessage("FixedUpdate");
        Vector3 angles = mount.wheel.transform.eulerAngles;
        // Only x is expected to change, to 270; y and z keep 20 and 30.
        Assert.Equal((270f, 20f, 30f), (angles.x, angles.y, angles.z));
    }
}
