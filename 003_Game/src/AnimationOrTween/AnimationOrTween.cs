namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tween should play (forward of reverse).
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle (0) flips the current direction instead of picking one.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Determines when the tween gets disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction: -1 disables after playing in reverse, 1 after playing
		/// forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Whenever this component decides to enable a tweened game object, it will first check to see if something
	/// needs to be done before tweens are triggered.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// If the tween is currently disabled while the rest of the game objects are enabled, nothing will be done.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// If the tween is currently disabled, it will be enabled and reset to the beginning.
		/// Use this option if the tween doesn't loop or plays in reverse, and it didn't finish.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// The state of the tween will be completely ignored.
		/// </summary>

		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// What triggers will activate the tween.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Order defines the stored integer values, so new triggers go at the end.
		/// </summary>
		OnClick,			// Mouse and touch
		OnHover,			// Mouse only
		OnPress,			// Mouse and touch
		OnHoverTrue,		// Mouse only
		OnHoverFalse,		// Mouse only
		OnPressTrue,		// Mouse and touch
		OnPressFalse,		// Mouse and touch
		OnActivate,			// Mouse and touch, with toggle
		OnActivateTrue,		// Mouse and touch, with toggle
		OnActivateFalse,	// Mouse and touch, with toggle
		OnDoubleClick,		// Mouse and touch
		OnSelect,			// Mouse only required to be inside the collider (so that it works with scroll views)
		OnSelectTrue,		// Mouse only required to be inside the collider (so that it works with scroll views)
		OnSelectFalse,		// Mouse only required to be inside the collider (so that it works with scroll views)
	}
}
