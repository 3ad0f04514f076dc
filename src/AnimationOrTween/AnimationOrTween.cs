/*
 * Declares enums for enabling, disabling and play direction, where reverse is -1 and forward is 1.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum Direction
	{
		Reverse = -1,
		/// <summary>
		/// Zero sits between the two directions.
		/// </summary>
		Toggle = 0,
		Forward = 1,
	}
}
