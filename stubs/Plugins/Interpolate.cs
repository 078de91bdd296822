// Stand-in for the Interpolate easing library (linear easing only).
public static class Interpolate {
	public enum EaseType { Linear }

	public delegate float Function(float start, float distance, float elapsedTime, float duration);

	public static Function Ease(EaseType type) {
		return Linear;
	}

	static float Linear(float start, float distance, float elapsedTime, float duration) {
		if (elapsedTime >= duration) return start + distance;
		return start + distance * elapsedTime / duration;
	}
}
