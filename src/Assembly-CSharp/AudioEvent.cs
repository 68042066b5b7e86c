//the game events that SoundManager plays a sound for
public enum AudioEvent {
	StarAquired,
	Spike,
	GravityEntity,
	Portal,
	EndPortalOpen,
	EndPortalEnter,
	WallHit,
	Collect,
	DrawPath,
	Launch,
	Click
}
