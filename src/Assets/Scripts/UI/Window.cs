/// <summary>
/// The windows the UI tracks; UIManager's current and default windows take these values.
/// </summary>
public enum Window {
	None,
	MainMenu,
	GameScreen,
	PauseMenu,
	EndLevel,
	HighScores,
	Options,
	Tutorial,
	Help
}
