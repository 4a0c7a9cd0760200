using UnityEngine;

/// <summary>
/// All of the different screens that user can encounter as she navigates the app.
/// </summary>
public enum ScreenType {
    /// <summary>
    /// Home is value 0, so an unassigned ScreenType field reads as Home.
    /// </summary>
    Home,
    Levels,
    Maps
}
