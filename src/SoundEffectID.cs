/// <summary>
/// Identifiers handed to the sound effect manager to pick a clip; None comes first, so it is zero
/// and the default value.
/// </summary>
public enum SoundEffectID
{
	None,
	CoinPickup,
	Gift,
	Pop,
	Assemble,
	Yay,
	Car,
	Legs,
	Jump,
	Helicopter,
	Sirene,
	Coin2,
	Coin3,
	ObstacleHit,
	LSTurnLeft,
	LSTurnRight,
	WreckingBallSmash,
	WreckingBallDestroy,
	LSMotorLoop,
	WreckingBallIdle,
	WreckingBallSwingLeft,
	WreckingBallSwingRight,
	BuildAssemble,
	BuildDragStart,
	BuildDragWrong,
	UnlockVehicle,
	ShakeCriminal,
	BuildRotate,
}
