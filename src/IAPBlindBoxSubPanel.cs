/// <summary>
/// Adds no members to TabSubPanel, so all of its behavior is inherited.
/// </summary>
public class IAPBlindBoxSubPanel : TabSubPanel {
    
}
