/*
 * Mounts one part on a gun object carrying all three bubble levels and a CosineMount, then for
 * each roll (command-line numbers, else 2, -3 and 10) sets the gun's z angle, sends one Update and
 * 50 FixedUpdates to the part and prints the readings.
 */
using System;
using System.Linq;
using RalvaRix.BubbleLevelSet;
using UnityEngine;

new GameObject().AddComponent<BubbleLevelSetPlugin>();
foreach (string path in OtherLoader.OtherLoader.BundlePaths)
    Console.WriteLine(path);

GameObject gun = new GameObject();
MetalPart part = new GameObject().AddComponent<MetalPart>();
// The loop turns this gun object, so the part's mount carries the roll.
part.curMount = gun.AddComponent<AttachmentMount>();
GameObject item = part.gameObject;
BubbleLevel straight = item.AddComponent<BubbleLevel>();
straight.attachment = part;
straight.level_bubble = new GameObject();
BubbleLevelMount curved = item.AddComponent<BubbleLevelMount>();
curved.attachment = part;
curved.level_bubble = new GameObject();
curved.customPivot = Pivot();
BubbleLevelMountTest test = item.AddComponent<BubbleLevelMountTest>();
test.attachment = part;
test.level_bubble = new GameObject();
test.level_bubble.transform.eulerAngles = new Vector3(0f, 0f, 180f);
test.customPivot = Pivot();
CosineMount cosine = item.AddComponent<CosineMount>();
cosine.wheel = new GameObject();

foreach (float roll in (args.Length > 0 ? args : new[] { "2", "-3", "10" }).Select(float.Parse))
{
    gun.transform.eulerAngles = new Vector3(0f, 0f, roll);
    item.SendMessage("Update");
    // At the stub's fixed 0.02-second step, 50 steps are one simulated second.
    for (int step = 0; step < 50; step++)
        item.SendMessage("FixedUpdate");
    Console.WriteLine($"roll {roll}: straight x {straight.level_bubble.transform.localPosition.x}, curved z {curved.level_bubble.transform.eulerAngles.z}, test z {test.level_bubble.transform.eulerAngles.z}, wheel x {cosine.wheel.transform.eulerAngles.x}");
}

// Pivot placed 0.1 below the origin.
static Transform Pivot()
{
    Transform pivot = new GameObject().transform;
    pivot.position = new Vector3(0f, -0.1f, 0f);
    return pivot;
}
