/// <summary>
/// Names the eight control inputs a player can press, numbered from zero.
/// </summary>
public enum PressedKeyCode
{
	SpeedUpPressed,
	SpeedDownPressed,
	ForwardPressed,
	BackPressed,
	LeftPressed,
	RightPressed,
	TurnLeftPressed,
	TurnRightPressed
}
