namespace AnimationOrTween
{
	/// <summary>
	/// Determines whether the animation will play forward, backwards, or use the saved toggle value.
	/// </summary>

	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

	/// <summary>
	/// What to do with the enabled state of an object if the animation is animating (if it's not playing at all, it's always active).
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Don't doanything and just animte like there is no isEnabled check.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable the object before playing the animation.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Animate even if the GameObject is currently inactive.
		/// This should be used when the sound or animation needs to play for a short time, then automatically disable itself.
		/// </summary>

		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// What to do with the enabled state of the object after the animation is done playing (if it's not playing at all, it's always active).
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Don't do anything.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the game object once the animation finishes going in reverse.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Disable the game object once the animation finishes going forward.
		/// </summary>

		DisableAfterForward = 1,
	}
}
