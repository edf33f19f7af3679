/*
 * Names two quality levels: Mobile, value zero, and Standard, value one.
 */
using UnityEngine;

namespace AmplifyColor
{
	public enum Quality
	{
		Mobile,
		Standard
	}
}
