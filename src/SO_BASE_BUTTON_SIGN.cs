/// <summary>
/// Signs of the GUITexture plane-move buttons; the values are UI_Sign.PLANE_MOVE_AVOID and PLANE_MOVE_SPEED_UP.
/// </summary>
public enum SO_BASE_BUTTON_SIGN {
	nguiDodgeButton = 10,
	nguiSpeedUpButton = 11
}
