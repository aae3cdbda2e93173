/// <summary>
/// Horizontal list button (the dodge picture of SO_WarplaneMove).
/// </summary>
public class SO_ListButtonAcross : SO_ListButton {
}
