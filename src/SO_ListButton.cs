/// <summary>
/// List button of the GUITexture family; SO_BaseUILogic.checkIsListButton looks for it.
/// </summary>
public class SO_ListButton : SO_BaseButton {
}
