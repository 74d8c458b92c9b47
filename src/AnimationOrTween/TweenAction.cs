using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Deterimines how the tween should be animated -- forward, reverse, toggle, or none.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward have opposite signs, and Toggle is zero.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do if the target game object happens to be disabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is the zero value, so it is the default for this field.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// What to do with the target game object when the animation finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values share their signs with Direction, -1 for reverse and 1 for forward, and 0
		/// means never disable.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	};

	/// <summary>
	/// What kind of state trigger will cause the tween to animate.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// The True and False variants fire on only one edge of the state, while the plain ones
		/// fire on both.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
