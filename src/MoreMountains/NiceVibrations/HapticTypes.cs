/*
 * Names the seven haptic feedback kinds, from selection ticks to heavy impacts.
 */
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
	public enum HapticTypes { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact }
}
