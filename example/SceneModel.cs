// The host's part of the scene: Model objects and their blank placeholder prefabs, built in code.
using UnityEngine;

public static partial class Scene
{
}
