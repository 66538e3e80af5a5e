// ScenePlayCastle's shop, ruby shop, weapon, mission, monster book, setting and help popups.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Builds the popups under the castle scene's canvas and hands them to the UI.</summary>
    static void CastlePopups(UiScenePlayNormal ui, Transform canvas)
    {
    }
}
