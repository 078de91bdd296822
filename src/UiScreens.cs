[System.Serializable]
public class UiScreens {
	public CanvasAlpha initialScreen;
	public CanvasAlpha levelSelectScreen;
	public CanvasAlpha gamePlayScreen;
	public CanvasAlpha pauseScreen;
	public CanvasAlpha wonScreen;
	public CanvasAlpha gameOverScreen;
	public CanvasAlpha sniperControlView;
	public CanvasAlpha carControlView;
	public CanvasAlpha zoomView;
}
